/*
 * Upgrade view for the current car, found lazily through UiMgr and cached in self. Each enable
 * refreshes the details for Data.self.curCarI and runs a staggered reveal that keeps canClick
 * false until the back button appears. Left and right wrap the index, save, refresh and ask
 * PanelCarport to swap the model. Back hands control to PanelSelectPlane with the remembered
 * showSelectChapter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelPlaneUpdate:PanelBase
{
	public const string panelName = "PanelUpLVCar";
	public static PanelPlaneUpdate self;
	public PropertyDetials propertyDetials;
	public SelectPoint selectPoints;
	public RoleBtnContrl roleBtnContrl;
	public SlideEventTrigger slideEventTrigger;
	public GameObject btnBack,btnLeft,btnRight,btnUnLock,btnUpLv,btnMaxLevel,btnExchange;

	bool showSelectChapter=false;
	
	public PanelPlaneUpdate()
	{
	}

	public static bool bePanelActive()
	{
		if(self==null || !self.gameObject.activeSelf)
		{
			return false;
		}

		return true;
	}
	
	public static void OpenPanel(bool showSelectChapter)
	{
		// The lookup runs only until self is set; later calls reuse the cached panel.
		if(self==null)
		{
		    Transform pTF=UiMgr.self.GetPanel(panelName);
			if(pTF)
			{
				self=pTF.GetComponent<PanelPlaneUpdate>();
			}
		}
		self.openPanel(showSelectChapter);
	}
	
	void Awake()
	{
		AddEventListener(btnBack,btnLeft,btnRight,btnUnLock,btnUpLv,btnMaxLevel,btnExchange);
		slideEventTrigger.setMoveAction(BtnLeft,BtnRight,BtnClickRole);
	}
	
	void OnEnable()
	{
		showDetials(false);
		initPanelAni();
	}

	void OnDisable()
	{
		UiMgr.self.panelShowTips.HideAll();
	}

	void openPanel(bool showSelectChapter)
	{
		// Stored before activation so the value is already in place when OnEnable runs.
		this.showSelectChapter=showSelectChapter;
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the parts that the coroutine reveals, so the sequence starts from a blank panel on
	/// every enable.
	/// </summary>
	void initPanel()
	{
		propertyDetials.gameObject.SetActive(false);
		roleBtnContrl.gameObject.SetActive(false);
		btnBack.SetActive(false);
	}

	void initPanelAni()
	{
		canClick=false;

		initPanel();
		StartCoroutine(showInitPanelAni());
	}

	/// <summary>
	/// Property details appear at 0 s, the button group at 0.3 s, and the back button together with
	/// input at 0.5 s.
	/// </summary>
	IEnumerator showInitPanelAni()
	{
		propertyDetials.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);

		roleBtnContrl.gameObject.SetActive(true);
		roleBtnContrl.showInitAni();
		yield return new WaitForSeconds(0.2f);

		btnBack.SetActive(true);
		canClick=true;
	}

	protected override void OnButtonClick(GameObject go)
	{
		if(go==btnBack)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			BtnBack();
		}
		else
		{
			// Back always works; every other button is ignored while the vehicle swap animation
			// runs.
			if(PanelCarport.self.beChangeVehicleAni)
				return;
			else
				SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

			if(go==btnLeft)
			{
				BtnLeft();
			}
			else if(go==btnRight)
			{
				BtnRight();
			}
			else if(go==btnUnLock)
			{
				roleBtnContrl.BtnUnLock();
			}
			else if(go==btnUpLv)
			{
				roleBtnContrl.BtnUpdateLV();
			}
			else if(go==btnMaxLevel)
			{
				roleBtnContrl.BtnMaxLv();
			}
			else if(go==btnExchange)
			{
				roleBtnContrl.BtnExchange();
			}
		}
	}

	public override void BtnBack()
	{
        AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "载具选择界面");

		this.gameObject.SetActive(false);
		PanelCarport.self.gameObject.SetActive(true);

		PanelCarport.self.SetShowUpdate(false,false);
				
		// Reopens selection with this panel's showSelectChapter, so its back button returns to the
		// same place.
		PanelSelectPlane.OpenPanel(showSelectChapter,true,false);
	}

	public void BtnUpdate()
	{
	}

	public void BtnLeft()
	{
		int lastI=Data.self.curCarI;
		
		Data.self.curCarI--;
		// Wraps from 0 to MaxCar-1, for example 4 when MaxCar is 5; BtnRight wraps MaxCar-1 back
		// to 0.
		if(Data.self.curCarI<0)
		{
			Data.self.curCarI=(Data.MaxCar-1);
		}

		changeRoleShow(false,lastI);
	}
	
	public void BtnRight()
	{
		int lastI=Data.self.curCarI;
		
		Data.self.curCarI++;
		if(Data.self.curCarI>=Data.MaxCar)
		{
			Data.self.curCarI=0;
		}

		changeRoleShow(true,lastI);
	}

	public void BtnClickRole()
	{
		if(PanelCarport.self.beChangeVehicleAni)
			return;

		PanelCarport.self.SetShowSpeicalAnima(false);
	}

	public void showDetials(bool change)
	{
		roleBtnContrl.showBtn(RoleType.T_Car,Data.self.curCarI,true);
		selectPoints.init(Data.self.curCarI,Data.MaxCar);
		propertyDetials.showDetials(RoleType.T_Car,Data.self.curCarI,change);
	}

	void changeRoleShow(bool right,int lastIndex)
	{
		canClick=false;
		
		// Progress is saved before the refresh and the model swap.
		Data.self.SetSaveData();
		GameDataSave.SaveRoleProperty();
		
		showDetials(false);
        PanelCarport.self.SetChangeVehicle();
    }
}
