/*
 * Base for UI panels kept in a stack. Enabling registers the panel's depth with UiDepth and pushes
 * a BtnBack callback onto UiMgr.self.PanelAction, and disabling pops the last entry. This pairing
 * only matches when panels close in the reverse order of opening.
 */
using UnityEngine;

public class FormBase : MonoBehaviour {
    public bool BeDestroyClose;

    void OnEnable() {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        // The lambda calls BtnBack virtually, so a subclass override is what runs.
        UiMgr.self.PanelAction.Add(() => BtnBack());
    }

    void OnDisable() {
        UiDepth.self.RemovePanelDepthOrder();
        // Removes whichever entry is last, not necessarily this panel's.
        if (UiMgr.self.PanelAction.Count >= 1) {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public virtual void BtnBack()
    {
    }

    /// <summary>
    /// Destroys the object and returns true when BeDestroyClose is set; otherwise it does nothing
    /// and returns false.
    /// </summary>
    public bool DestroyClose()
    {
        if(BeDestroyClose)
        {
            DestroyObject(gameObject);
            return true;
        }
        return false;
    }
}
