/*
 * Sets the sorting order of this object's Canvas and/or Renderer, then copies that order to every
 * child renderer, inactive ones included. beSet applies layerIndex directly. beBaseInObj applies
 * the base canvas's order plus layerIndex, and since that step runs second it wins when both are
 * on. The order is applied once in Awake, and the Canvas overload swaps the base canvas and
 * applies it again.
 */
using UnityEngine;

public class SetOrderLayer : MonoBehaviour
{
    Canvas mCanvas;
    Renderer mRenderer;

    [CNName("直接设置层级", false)]
    public bool beSet;

    [CNName("根据特定对象设置层级", false)]
    public bool beBaseInObj;
    [KV.VisibilityWithBool("beBaseInObj", true)]
    public GameObject baseInObj;
    Canvas baseCanvas;
    public int layerIndex;
    private void Awake()
    {
        mCanvas = GetComponent<Canvas>();
        mRenderer = GetComponent<Renderer>();

        // The base canvas is cached only when baseInObj is assigned. If it has no Canvas, the
        // relative mode stays inactive.
        if (baseInObj)
        {
            baseCanvas = baseInObj.GetComponent<Canvas>();
        }

        SetOrderInLayer();
    }


    private void OnEnable()
    {

    }

    public void SetOrderInLayer()
    {
        if (beSet)
        {
            if (mCanvas)
            {
                mCanvas.sortingOrder = layerIndex;
            }

            if (mRenderer)
            {
                mRenderer.sortingOrder = layerIndex;
            }
        }

        // Example: base canvas order 5 and layerIndex 2 give 7.
        if (beBaseInObj && baseCanvas)
        {
            if (mCanvas)
            {
                mCanvas.sortingOrder = baseCanvas.sortingOrder + layerIndex;
            }
            if (mRenderer)
            {
                mRenderer.sortingOrder = baseCanvas.sortingOrder + layerIndex;
            }
        }

        // The search includes this object's own renderer. Children take the Canvas order when a
        // Canvas exists, else the Renderer order, and are left unchanged when neither exists.
        Renderer[] childRenderers = transform.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < childRenderers.Length; i++)
        {
            if (mCanvas)
            {
                childRenderers[i].sortingOrder = mCanvas.sortingOrder;
            }
            else if (mRenderer)
            {
                childRenderers[i].sortingOrder = mRenderer.sortingOrder;
            }
        }
    }

    public void SetOrderInLayer(Canvas _canvas)
    {
        // The argument replaces the cached base canvas. Passing null turns the relative step off
        // for this call.
        baseCanvas = _canvas;
        if (beSet)
        {
            if (mCanvas)
            {
                mCanvas.sortingOrder = layerIndex;
            }

            if (mRenderer)
            {
                mRenderer.sortingOrder = layerIndex;
            }
        }

        if (beBaseInObj && baseCanvas)
        {
            if (mCanvas)
            {
                mCanvas.sortingOrder = baseCanvas.sortingOrder + layerIndex;
            }
            if (mRenderer)
            {
                mRenderer.sortingOrder = baseCanvas.sortingOrder + layerIndex;
            }
        }

        Renderer[] childRenderers = transform.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < childRenderers.Length; i++)
        {
            if (mCanvas)
            {
                childRenderers[i].sortingOrder = mCanvas.sortingOrder;
            }
            else if (mRenderer)
            {
                childRenderers[i].sortingOrder = mRenderer.sortingOrder;
            }
        }
    }

}
