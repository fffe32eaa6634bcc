using UnityEngine;

// Draw order of the panels as they open: each panel shown goes above those shown before it (its
// canvas at 2n, its renderers at 2n+1), and the last one shown is the first taken off.
public class UiDepth
{
    public static UiDepth self = new UiDepth();

    int panelNum;

    public void SetPanelDepthOrder(GameObject panel)
    {
        panelNum++;
        Canvas canvas = panel.GetComponent<Canvas>();
        if (canvas)
        {
            canvas.sortingOrder = 2 * panelNum;
        }
        Renderer[] renderers = panel.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder = 2 * panelNum + 1;
        }
    }

    public void RemovePanelDepthOrder()
    {
        panelNum--;
    }
}
