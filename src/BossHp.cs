/*
 * Draws a boss health bar as stacked layers of maxHpItem HP each. SetBossHpInit binds the boss and
 * its totals and draws once. Update then polls the boss's curHp every frame and redraws through
 * showBossHp only when it changes. It hides the bar once HP reaches zero or the boss is gone or
 * inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class BossHp : MonoBehaviour {
	public Image bossName;
	public Text hpB;
	public Image hpTop;
	public Image hpBottom;
	public RectTransform hpNum;
	public SpriteNumber hpLanNums;
	public Sprite[] hpImgs;
	public Sprite[] nameImg;
	ChapterBossEnum bossEnum;
	bool showHp = false;
	int lastHp = 0;
	int curHp = 0;
	int bossMaxHp = 0;
	int maxHpItem  = 0;
	Biont enemyBoss = null;
	int disHp = 0;
	int _lannums = 0;
	int rat = 0;

	void OnEnable()
	{
		hpBottom.fillAmount = 1f;
		hpTop.fillAmount = 1f;
	}

	// Update is called once per frame
	void Update () 
	{
		if (curHp <= 0) 
		{
			gameObject.SetActive (false);
		}
		if(enemyBoss == null ||!enemyBoss.gameObject.activeSelf)
		{
			gameObject.SetActive (false);
		}
		if(curHp!=enemyBoss.curHp)
		{
			curHp = enemyBoss.curHp;
			showBossHp (curHp);
		}

	}

	public void SetBossHpInit(Biont enemy,int maxHp,int allMaxHp,ChapterBossEnum bossEnum)
	{
		curHp = allMaxHp;
		bossMaxHp = allMaxHp;
		enemyBoss = enemy;
		maxHpItem = maxHp;
		this.bossEnum = bossEnum;
		bossName.sprite = nameImg[(int)bossEnum];
		gameObject.SetActive (true);
		showBossHp (curHp);

	}

	void showBossHp(int hp)
	{
		// Layer count is hp / maxHpItem + 1, and rat is the percent left in the top layer, so
		// maxHpItem must be non-zero. With maxHpItem 100, bossMaxHp 500 and hp 250, nums is 3, rat
		// is 50 and the text reads 50%.
		int nums = hp / maxHpItem+1;
		if(nums<1)
			nums=1;
		// Pulses the layer number only when the count changes.
		if(_lannums!=nums){
			hpNum.DOScale(1.2f,0.2f).OnComplete(()=>{
				hpNum.DOScale(1f,0.2f);
			});
		}
		_lannums=nums;
		gameObject.SetActive(true);
		rat = hp % maxHpItem*100 / maxHpItem;

		if (rat <= 0)
			rat = 0;

		int rat1 = (int)((hp *1f/ bossMaxHp)*100);

		hpB.text = rat1 + "%";
		// At full HP the shown count drops by one: hp 500 gives nums 6, rat 0 and rat1 100, so 5
		// is shown.
		hpLanNums.setNumber( nums==1?1:(rat1==100&&rat==0)?nums-1:nums);

		if(nums==1)
		{
			hpBottom.fillAmount = 1f*rat/100;
			hpTop.gameObject.SetActive(false);
		}
		else{
			hpTop.gameObject.SetActive(true);
			hpTop.fillAmount = 1f * rat / 100;
			hpBottom.fillAmount = 1f;
			hpTop.sprite = getHpSprite (nums);
			hpBottom.sprite = getHpSprite (nums - 1);

		}

	}

	Sprite getHpSprite(int nums)
	{
		nums--;
		// Layers 1 to 4 use sprites 0 to 3, then layers 5, 6 and 7 use 4, 5 and 3, and the cycle
		// repeats.
		return hpImgs[nums>3?nums%3+3:nums];
	}
}
