/*
 * Options panel fetched on demand through UiMgr, showing the music on/off state and a more-games
 * button only when Payment reports one. Every enable re-reads the audio state. Disabling destroys
 * the panel object and clears self, so the next OpenPanel obtains a fresh instance from
 * UiMgr.GetPanel. The Btn methods are button handlers that play the back sound and then toggle
 * sound or open the help, about or more-games views.
 */
using UnityEngine;

public class PanelGameOption : PanelBase
{
    public const string panelName = "PanelGameOption";

    public static PanelGameOption self;

    public Transform panelOptoin;

    public PanelGameAbout panelAbout;
    public PanelGameHelp panelHelp;

    public Transform btnMore;

    public Transform musicOn;
    public Transform musicOff;

    /// <summary>
    /// False both when no instance exists yet and when one exists but is hidden.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        // self is cleared on every disable, so it is looked up again here before the panel is
        // shown.
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelGameOption>();
            }
        }
        self.openPanel();
    }

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        // Music counts as on when the background audio source's volume is nonzero; the two icons
        // are always set to opposite states.
        musicOn.gameObject.SetActive((SoundEffectMgr.self.bgAS.volume == 0f ? false : true));
        musicOff.gameObject.SetActive((SoundEffectMgr.self.bgAS.volume != 0f ? false : true));

        btnMore.gameObject.SetActive((!Payment.GetInstance.HaveMoreGame() ? false : true));

    }

    void OnDisable()
    {
        // Closing the panel destroys it, so each opening works on a newly obtained instance and
        // the static reference is reset with it.
        Destroy(this.gameObject);
        self = null;
    }
    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }


    public void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        exitPanel();
    }
    public void BtnMusic()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // Chooses the branch from beAllSoundPlay, restarts the menu music when sound is turned
        // back on, then refreshes both icons from the updated flag rather than from the volume.
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetAllSoundStop();
           
        }
        else
        {
            SoundEffectMgr.self.SetAllSoundPlay();
            SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        }
        musicOn.gameObject.SetActive(SoundEffectMgr.self.beAllSoundPlay);
        musicOff.gameObject.SetActive(!SoundEffectMgr.self.beAllSoundPlay);
    }

    public void BtnHelp()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        panelHelp.openPanel();
    }

    public void BtnAbout()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        panelAbout.openPanel();
    }

    public void BtnMore()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        Payment.GetInstance.ShowMoreGame();
    }
}
