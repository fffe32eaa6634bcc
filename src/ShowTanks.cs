/*
 * Shows one tank per player index. The matching UI tank object is activated, and a tank model
 * plays its car-to-robot transform; the model is instantiated once from Data.self.UiRole_Tank and
 * parented under tanksItem. Awake prebuilds the current player's tank.
 */
using UnityEngine;

public class ShowTanks : MonoBehaviour
{
    public Transform[] uiTanks;
    Transform[] tanks = new Transform[Data.MaxPlayer];
    public Transform[] tanksItem;

    private void Awake()
    {
        ShowRole(Data.self.curPlayerI);
    }
    private void ShowRole(int playerI)
    {
        // Copies are cached per index, so repeated calls reuse the same tank.
        if (tanks[playerI] == null)
        {
            tanks[playerI] = Instantiate(Data.self.UiRole_Tank[playerI]);
            tanks[playerI].SetParent(tanksItem[playerI], false);
        }
    }

    public void showTanks(int roleI)
    {
        // Hides every UI tank first, so only roleI's stays active.
        hideTanks();
        uiTanks[roleI].gameObject.SetActive(true);

        ShowRole(roleI);
        tanks[roleI].GetComponent<UiRole>().ShowTransformCarToRobot();
    }

    void hideTanks()
    {
        for (int i = 0; i < uiTanks.Length; i++)
        {
            uiTanks[i].gameObject.SetActive(false);
        }
    }
}
