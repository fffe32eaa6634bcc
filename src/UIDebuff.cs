/*
 * Floating status labels shown above creatures and taken from Data.self.uiPool through the static
 * SetUIDebuff. SetShowDebuff activates the entry that matches the status type and writes its
 * number. Update then keeps the label 10 units above the target plus an offset, mapped into the UI
 * camera, and deactivates it when the target is gone or its Biont is dead.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDebuff : MonoBehaviour {

    public DebuffUiShow[] debuffUiList;

    private Transform myTF;

    private DebuffType debuffType;

    private Transform worldPosTF;

    private Biont worldBiont;

    private float distanceX;

    private bool isStarted;

    private Vector3 offestPosV3;

    private static float showCoinTime = 0;

    private void Awake()
    {
        myTF = transform;
    }

    private void OnDisable()
    {
        // Cleared so that a pooled instance does not follow its previous target after reuse.
        worldPosTF = null;
        worldBiont = null;
    }

    [System.Serializable]
    public enum DebuffType
    {
        治疗,
        灼烧,
        吸血,
        金币,
        冰冻,
        减速,
        眩晕,
        击飞,
        击倒,
        大金币,
    }

    [System.Serializable]
    public class DebuffUiShow
    {
        public DebuffType debuffType;

        public GameObject debuffObj;

        public SpriteNumber debuffNum;
    }

	public void SetShowDebuff(DebuffType _debuffType,int num,Transform _worldPosTF, Vector3 _offestPosV3)
	{
		Hide();
        worldPosTF = _worldPosTF;
        debuffType = _debuffType;
        offestPosV3 = _offestPosV3;
        // Only the first entry of the matching type is activated. With no match, nothing is shown,
        // but the label is still positioned.
        for (int i=0;i< debuffUiList.Length; i++)
		{
			if(debuffType == debuffUiList[i].debuffType)
			{
                debuffUiList[i].debuffObj.SetActive(true);
			    if (debuffUiList[i].debuffNum)
			    {
				    debuffUiList[i].debuffNum.setNumber(num);
			    }
				break;
			}
		}
        // worldPosTF must be non-null here. worldBiont stays null for targets without a Biont, and
        // Update then skips the death check.
        worldBiont = worldPosTF.GetComponent<Biont>();
        myTF.position = Tool.GetUICameraPos(worldPosTF.position + new Vector3(0, 10f, 0) + offestPosV3);
    }
	private void Update()
	{
		if (!worldPosTF)
		{
			gameObject.SetActive(false);
			return;
		}
		myTF.position = Tool.GetUICameraPos(worldPosTF.position + new Vector3(0, 10f, 0) + offestPosV3);
		if (worldBiont && worldBiont.isDead)
		{
			gameObject.SetActive(false);
		}
	}

    private void Hide()
	{
		for (int i = 0; i < debuffUiList.Length; i++)
		{
			debuffUiList[i].debuffObj.SetActive(false);
		}
	}

	public static void SetUIDebuff(Transform worldPosTF, DebuffType debuffType, int num, float delayIntervalTM=0)
	{
		SetUIDebuff(worldPosTF, debuffType, num, Vector3.zero, delayIntervalTM);
	}

	public static void SetUIDebuff(Transform worldPosTF, DebuffType debuffType, int num,Vector3 offestV3, float delayIntervalTM = 0f)
	{
        // Coin labels with a nonzero interval are throttled through the shared static
        // showCoinTime. With a 0.5 second interval and the last coin shown at 10.0, a call at 10.3
        // is dropped and a call at 10.6 is shown.
        if (debuffType == DebuffType.金币 && delayIntervalTM!=0)
        {
            if (Time.realtimeSinceStartup - showCoinTime < delayIntervalTM)
            {
                return;
            }
            showCoinTime = Time.realtimeSinceStartup;
        }
        GameObject tempGo = Data.self.uiPool.SetSpawn(UiMgr.self.uiDebuff, Vector3.zero, Quaternion.identity, null, true);
		tempGo.GetComponent<UIDebuff>().SetShowDebuff(debuffType, num, worldPosTF, offestV3);
	}

}
