/*
 * Regenerates the item under item_PhysicalID over real time, one unit per REVECT_TIME seconds, up
 * to MAX_NUM. The start time and a running flag are saved to PlayerPrefs and reloaded in Start, so
 * time that passed while the game was closed still counts. Update ticks once per second: it adds
 * whole elapsed periods, moves the start time forward by them and computes subTime, the seconds
 * until the next unit, which getSubTime formats. updateEnargy and AddEnargy start the timer when
 * the count drops below the cap, and AddEnargy stops it at the cap.
 */
using LSDK;
using System;
using UnityEngine;
using UnityEngine.UI;

public class EnargyMgr : MonoBehaviour
{
    public static EnargyMgr self;
    public int MAX_NUM;
    public int REVECT_TIME;
    [NonSerialized]
    public int subTime;

    private int item_PhysicalID;
    private float updateTm = 0f;
    private string startEnargyTime;
    private bool beEnaryTime = false;
    private readonly float updateCD = 1f;

    void Awake()
    {
        item_PhysicalID = 3;
        self = this;
        DontDestroyOnLoad(gameObject);
        // On the first launch the count is zeroed and then set to exactly MAX_NUM.
        if(PlayerPrefs.GetInt("beFirst", 0) == 0)
        {
            LItemManager.Instance.GetItem(item_PhysicalID).Count = 0;
            LItemManager.Instance.AddItem(item_PhysicalID, MAX_NUM);
            PlayerPrefs.SetInt("beFirst", 1);
        }
    }

    // Use this for initialization
    void Start()
    {
        getEnargyData();
    }

    // Update is called once per frame
    void Update()
    {
        if (Tool.time >= updateTm)
        {
            updateTm = Tool.time + updateCD;
            updateEnargyTime();
        }
    }

    public void updateEnargyTime()
    {
        // At or above MAX_NUM nothing regenerates and subTime keeps its last value.
        if(LItemManager.Instance.GetItem(item_PhysicalID).Count >= MAX_NUM)
        {
            return;
        }

        // A saved time that no longer parses (the device's region changed) starts the timer again.
        if (!beEnaryTime || !DateTime.TryParse(startEnargyTime, out _))
        {
            beEnaryTime = true;
            startEnargyTime = System.DateTime.Now.ToString();
            saveEnargyData();
        }
        
        System.TimeSpan ts = System.DateTime.Now - DateTime.Parse(startEnargyTime);
        int totaSec = (int)ts.TotalSeconds;

        // Example: with REVECT_TIME 300 and 700 seconds elapsed, i is 2, 100 seconds carry over,
        // and subTime becomes 300 - 100 = 200.
        int i = totaSec / REVECT_TIME;
        if(i > 0)
        {
            LItemManager.Instance.AddItem(item_PhysicalID, i);
            if (LItemManager.Instance.GetItem(item_PhysicalID).Count >= MAX_NUM)
            {
                // Reaching the cap sets the count to exactly MAX_NUM, dropping any surplus, and
                // stops the timer.
                LItemManager.Instance.GetItem(item_PhysicalID).Count = 0;
                LItemManager.Instance.AddItem(item_PhysicalID, MAX_NUM);
                beEnaryTime = false;
            }
            else
            {
                // The start time advances only by whole periods, so the leftover seconds keep
                // counting toward the next unit.
                startEnargyTime = DateTime.Parse(startEnargyTime).AddSeconds(i*REVECT_TIME).ToString();
            }
            saveEnargyData();
        }
        subTime = REVECT_TIME - (totaSec - (REVECT_TIME * i));
    }

    public string getSubTime()
    {
        // Produces zero-padded minutes and seconds, e.g. 125 seconds gives 02:05. Minutes are not
        // split into hours.
        int s = subTime % 60;
        int m = subTime / 60;
        string curTimeStr = string.Empty;
        if( m > 9)
        {
            curTimeStr += m;
        }
        else
        {
            curTimeStr += "0" + m;
        }
        curTimeStr += ":";
        if (s > 9)
        {
            curTimeStr += s;
        }
        else
        {
            curTimeStr += ("0" + s);
        }
        return curTimeStr;
    }

    /// <summary>
    /// When UseItem fails, the method returns false and leaves the timer untouched. A successful
    /// spend starts the timer if it was idle and saves.
    /// </summary>
    public bool updateEnargy(int num)
    {
        if(LItemManager.Instance.UseItem(item_PhysicalID, num, LogData.Get(LPayReason.courseLevel, 3, 1, -1)))
        {
            if(!beEnaryTime)
            {
                beEnaryTime = true;
                startEnargyTime = System.DateTime.Now.ToString();
            }
            saveEnargyData();
            return true;
        }
        return false;
    }

    public void AddEnargy(int num)
    {
        LItemManager.Instance.AddItem(item_PhysicalID, num);
        if(LItemManager.Instance.GetItem(item_PhysicalID).Count < MAX_NUM)
        {
            if (!beEnaryTime)
            {
                beEnaryTime = true;
                startEnargyTime = System.DateTime.Now.ToString();
            }
        }
        else
        {
            beEnaryTime = false;
            subTime = 0;
        }
        saveEnargyData();
    }

    public static void saveEnargyData()
    {
        PlayerPrefs.SetString("startEnargyTime", self.startEnargyTime);
        PlayerPrefs.SetString("beEnaryTime", self.beEnaryTime ? "1" : "0");
    }

    public static void getEnargyData()
    {
        self.startEnargyTime = PlayerPrefs.GetString("startEnargyTime");
        self.beEnaryTime = PlayerPrefs.GetString("beEnaryTime").Equals("1") ? true : false;
    }
}
