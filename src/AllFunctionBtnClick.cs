/*
 * Handles the button clicks of the sign-in, top-up, token shop, about/help, achievement and
 * ranking panels that this component sits under. Most handlers take the clicked button and walk up
 * its parents to find or destroy the panel root. They share persistent player state through
 * PlayerStoreData.Instance and scene-wide handlers through GameData. In the SelectHero scene they
 * turn hero rotation back on when a panel closes. Many handlers run only when exactly one touch is
 * active.
 */
using GameSpace;
using UnityEngine;
using System;

public class AllFunctionBtnClick : MonoBehaviour
{
	
	ShowBuyTokenPanel itemAllInfo;
	public GameObject TokenView;
	
	public UILabel loginStr;
	public GameObject starStar;
	
	//first page
	public GameObject EveryDayGain;
	public GameObject FirstChongZhiPanel;
	
	public GameObject btnHelpButton;
	public GameObject btnGoAboutButton;
	public GameObject AboutUsPanel;

	/// <summary>
	/// The sign panel title is set only when this object's parent has the clone name shown. The
	/// panel opens with the help button visible and the about button hidden.
	/// </summary>
	private void Start()
	{	
		if(gameObject.transform.parent.gameObject.name == "MasterSignPanel_0(Clone)")
		{
			loginStr.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("SignPanelTitle");
		}
		
		if (btnGoAboutButton != null)
		{
            GameObjectUtil.hide(btnGoAboutButton);
		}

        if (btnHelpButton != null)
        {
            GameObjectUtil.show(btnHelpButton);
        }
	}


    /// <summary>
    /// Help and about swap which button is visible. Whichever page is showing, the button for the
    /// other page is the one offered.
    /// </summary>
    void HelpClick()
    {
        if (btnGoAboutButton != null)
        {
            GameObjectUtil.show(btnGoAboutButton);
        }

        if (btnHelpButton != null)
        {
            GameObjectUtil.hide(btnHelpButton);
        }

        AboutClickFunctionEvent("help");

    }
	void GoAboutClick()
	{
        
		if (btnGoAboutButton != null)
		{
			GameObjectUtil.hide(btnGoAboutButton);
		}
		
		if (btnHelpButton != null)
		{
			GameObjectUtil.show(btnHelpButton);
		}
		
		AboutClickFunctionEvent("about");
	}



	/// <summary>
	/// Fills the shared about/help panel from a fixed text. Any kind other than "about" or "help"
	/// leaves the panel unchanged.
	/// </summary>
	public void AboutClickFunctionEvent(string kind)
	{
        string context = string.Empty;
		if(kind == "about")
		{
            context += "       本游戏的版权归示例数码科技有限公司所有，";
            context += "游戏中的文字、图片等内容均为游戏版权所有者的";
            context += "个人态度或立场，示例发行公司对此不承担任何法律责任。\n\n";
            context += "游戏名称：盟军敢死队3D\n";
            context += "游戏类型：动作射击\n";
            context += "游戏版本：V1.8.8\n";
            context += "公司名称：示例数码科技有限公司\n";
            context += "客服电话：010-55501000\n";
            context += "客服邮箱：support@studio.example";

            ShowAboutUsPanel("AbutouUS", "关于我们", context, "免责声明");
		}
		else if(kind == "help")
		{
            // Section headers are wrapped in NGUI color markup so that they are drawn in a
            // highlight color.
            context += "[e5ec32]操作方式：[-]\n";
            context += "左边的摇杆负责角色移动\n";
            context += "右边的摇杆负责角色射击\n\n\n";
            context += "[e5ec32]射击方式调整：[-]\n";
            context += "战斗前勾上<自动瞄准>按钮可以实现自动射击，相反勾掉变成非自动射击需要用户自主选择攻击对象。\n\n";
            context += "[e5ec32]无尽模式：[-]\n";
            context += "想体验一直击杀僵尸的快感么，进入无尽模式没有错，这里有数不尽的僵尸，还可以在排行榜上显示你的大名。\n\n";
            // Help passes an empty content title, which clears any disclaimer heading left from
            // the about page.
            ShowAboutUsPanel("Help", "帮助", context, string.Empty);
		}
	}
	
	/// <summary>
	/// Looks up labels by child name under AboutUsPanel. Labels with other names keep their text,
	/// and a missing label is simply not set.
	/// </summary>
	void ShowAboutUsPanel(string str,string title,string content,string contentTitle)
	{
		UILabel[] itemLabels = AboutUsPanel.GetComponentsInChildren<UILabel>();

		foreach(UILabel item in itemLabels)
		{
			if(item.name.Equals("AboutUsStr_Title"))
			{
				item.text = title;
			}
			else if(item.name.Equals("Contents"))
			{
				item.text = content;
			}
			else if(item.name.Equals("ContentsTitle"))
			{
				item.text = contentTitle; 
			}			
		}
	}
	//充值界面向左
	public void BuyTokenClickLift ()
	{
		// A click with no active touch, or a multi-touch, does nothing.
		if(Input.touchCount!=1)
		{
			return;
		}
		
		TokenView.GetComponent <UIDraggablePanel>().Scroll(5.0f);
	}
	
	//充值界面向右
	void BuyTokenClickRight ()
	{
		if(Input.touchCount!=1)
		{
			return;
		}
		TokenView.GetComponent <UIDraggablePanel>().Scroll(-5.0f);
	}
	
	
	/// <summary>
	/// The id comes from the TokenItemAllInfo on the clicked button's parent. Ids 1 to 4 map to
	/// diamond indices 0 to 3, for example id 2 buys diamond 1. Higher ids map to gold indices
	/// id-5, so id 5 is gold item 0.
	/// </summary>
	void ClickBuyTokenItem(GameObject obj)
	{
		if(Input.touchCount!=1)
		{
			return;
		}
		
		//扩展使用，在这个脚本上设置每个按钮的ID。管理相应的操作。还是比较灵活的。
		itemAllInfo = GameObject.Find("BuyTokenPrefab").GetComponent <ShowBuyTokenPanel>();
		int id = obj.transform.parent.gameObject.GetComponent <TokenItemAllInfo>().Id;
		//0, 1, 2, 3钻石的ID
		if(id-1 <= 3)
		{
			itemAllInfo.AttemptBuyDiamond(id-1);
		}
		else
		{
			//通过ID找数组元素中的游戏币数量
			int goldNum = itemAllInfo.GetGoldNumById(id-5);
			//判断是否可以买得起，如果不可以钻石不够买。将转跳到买钻石界面。如果可以买得起。就进行购买的操作。
			if(PlayerStoreData.Instance.Diamond>=goldNum)
			{
				itemAllInfo.AttemptBuyGold(id-5, goldNum);
			}
			else
			{
				BuyTokenClickRight();
			}
		}
	}
	
	/// <summary>
	/// Closes the panel two levels above the clicked button. Before that it re-enables hero
	/// rotation outside the LuckyWheel scene and tells the level selection handler, if one exists,
	/// that a buy or close happened.
	/// </summary>
	void ClickClosePanel(GameObject obj)
	{
		if(Input.touchCount!=1)
		{
			return;
		}
		if (Application.loadedLevelName != "LuckyWheel")
		{
			GoWorkRotateHero();
		}
		
        GameObject eventHandle = GameObject.Find("eventHandle");
		
		if(eventHandle != null)
		{
			eventHandle.GetComponent<SelectLevelEventHandle>().HasBuyOrClosePanel();
		}
		
        Destroy(obj.transform.parent.parent.gameObject);
	}
	
	/// <summary>
	/// The first claim is recorded once as a saved flag and a game point. Every claim is then
	/// passed to the DailySignPanelCenter on the parent, which grants the reward.
	/// </summary>
	void ReceiveDailyGain(GameObject btn)
	{
		if(PlayerStoreData.Instance.isFirstGetLoginGift == false)
		{
			PlayerStoreData.Instance.isFirstGetLoginGift = true;
			PlayerStoreData.Instance.SaveData();
			
			CommonFunction.gamePointHandle(GamePointState.IS_FIRSHT_GETLOGINGIFT);
		}
		
		
		transform.parent.gameObject.GetComponent<DailySignPanelCenter>().CilckGetGain();
	}
	
	/// <summary>
	/// The day number is read from the button label. For Chinese it is the third character and for
	/// English the last character, so a label ending in "3" shows index 2. It must be a single
	/// digit, or int.Parse throws.
	/// </summary>
	void WeekButtonClick(GameObject btn)
	{
		string dayLabel = btn.GetComponentInChildren<UILabel>().text;
		int btnID = 0;
		
		if(GlobalPlayerInfo.Instance.Language == ScriptLanguage.Chinese)
		{
			btnID = int.Parse(dayLabel[2].ToString());
		}
		else if(GlobalPlayerInfo.Instance.Language == ScriptLanguage.English)
		{
			btnID = int.Parse(dayLabel[dayLabel.Length-1].ToString());
		}
		transform.parent.parent.gameObject.GetComponent<DailySignPanelCenter>().InitAllBagShowUI(btnID-1);
	}
	
	/// <summary>
	/// Rotation is turned on in two ways: first through GameData.eventHandleFunction, then through
	/// the camera's RotateHero, which runs only on a single touch. After the panel is destroyed and
	/// the data saved, level selection resumes only when the login gift manager's show type is
	/// "Gift".
	/// </summary>
	void CloseSignPanel (GameObject close)
	{
		GoWorkRotateHero(true);
		Debug.Log ("CloseSignPanel");
		
		CommonFunction.HideRenderTextureRole();
		
		if(PlayerStoreData.Instance.isFirstLoginGiftClose == false)
		{
			PlayerStoreData.Instance.isFirstLoginGiftClose = true;
			PlayerStoreData.Instance.SaveData();
			
			CommonFunction.gamePointHandle(GamePointState.IS_FIRSHT_LOGINGIFTCLOSE);
		}
		GoWorkRotateHero ();

		Destroy (close.transform.parent.gameObject);
		PlayerStoreData.Instance.SaveData ();
		
		bool isNeedShowAlter = false;
		if (GameData.loginGiftManager != null && GameData.loginGiftManager.ShowType == "Gift") {
			isNeedShowAlter = true;
		}
		SelectLevelEventHandle handle = GameData.seHandle;
		if(handle != null && isNeedShowAlter) {
			handle.AfterCloseStart ();
		}
	}
	
	/// <summary>
	/// Same first-close bookkeeping as CloseSignPanel, but it destroys the grandparent instead of
	/// the parent and does not resume level selection.
	/// </summary>
	void commonClosePanel (GameObject close)
	{
		GoWorkRotateHero ();
		Debug.Log ("CloseSignPanel:" + close.transform.parent.gameObject.name);
		
		CommonFunction.HideRenderTextureRole();
		
		if(PlayerStoreData.Instance.isFirstLoginGiftClose == false)
		{
			PlayerStoreData.Instance.isFirstLoginGiftClose = true;
			PlayerStoreData.Instance.SaveData();
			
			CommonFunction.gamePointHandle(GamePointState.IS_FIRSHT_LOGINGIFTCLOSE);
		}

		
		Destroy (close.transform.parent.parent.gameObject);
		PlayerStoreData.Instance.SaveData ();
	}

	/// <summary>
	/// Acts only in the SelectHero scene and only when the scene handler is registered in GameData.
	/// </summary>
	void GoWorkRotateHero(bool isRotate) {
		if (Application.loadedLevelName == "SelectHero" && GameData.eventHandleFunction != null) {
			GameData.eventHandleFunction.SetActiveRotate(isRotate);
		}
	}

	/// <summary>
	/// Switches to the daily gain view. It finds the "EveryDayGain_old" object under the
	/// grandparent of the clicked button, then hides its item gift and shows its every-day content.
	/// </summary>
	public void LoginClick (GameObject close)
	{
		EveryDayGain.SetActive(true);
		GameObject shell = close.transform.parent.gameObject;
		GameObject everyDayGainOld = GameObjectUtil.findChild(shell.transform.parent.gameObject,"EveryDayGain_old");
        LoginGiftManager gift = everyDayGainOld.GetComponent<LoginGiftManager>();
        GameObjectUtil.hide (gift.itemGift.gameObject);
		GameObjectUtil.show (gift.everyDay.gameObject);
	}
	
	void FirstChongZhi()
	{
		// The sign panel is destroyed before the top-up panel is built, so the two are never open
		// together.
		Destroy(GameObject.Find("MasterSignPanel"));
		
		GameObject prefab = Resources.Load("FunctionPanel/FirstChongZhiPanel") as GameObject;
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.name = "FirstChongZhiPanel";
        // Setting transform.parent keeps the world position, so the local position and scale are
        // set again afterwards to place the panel under FunctionPanelParent.
        panel.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panel.transform.localPosition = new Vector3(0.0f, 0.0f, -1500.00f);
        panel.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
	
	void FirstChouzhiOld ()
	{
		if(Input.touchCount!=1)
		{
			return;
		}
		EveryDayGain.SetActive(false);
		FirstChongZhiPanel.SetActive(true);
	}

	//点击从第一页首冲赠送礼包（购买）按钮
	void AwardFirstGiftBag(GameObject btn)
	{
		if(Input.touchCount!=1)
		{
			return;
		}	
		if(PlayerStoreData.Instance.HasFirstCharge)
		{
			GameObject.Find("FirstChong_old").GetComponent<FirstChongZhiPanel>().GetAllChongZhiItem();
		}else{
			GameObject.Find(Application.loadedLevelName != "SelectLevel" ? "EventHandle" : "AllClickEvent").GetComponent<EventHandleFunction>().BuyDFIClick();
		}
	}
	
	//点击充值按钮
	void ChongZhiClick(GameObject btn)
	{
		if(Input.touchCount!=1)
		{
			return;
		}
		Debug.Log("充值1");
		
		// After the first charge has been made, the button hides itself instead of opening a
		// purchase.
		if(PlayerStoreData.Instance.HasFirstCharge == false)
		{
            if (Application.loadedLevelName != "SelectLevel")
            {
                GameObject.Find("EventHandle").GetComponent<EventHandleFunction>().BuyDFIClick();
            }
            else 
            {
                GameObject.Find("AllClickEvent").GetComponent<EventHandleFunction>().BuyDFIClick();
            }
		}else{
			btn.SetActive(false);
		}
	}
	/// <summary>
	/// Unlike the other close handlers, it has no touch check and does not touch hero rotation.
	/// </summary>
	public void CloseFirstPanel (GameObject obj)
	{
		Destroy (obj.transform.parent.parent.gameObject);

	}
	
	/// <summary>
	/// Level selection resumes after the achievement panel closes only while a gift task panel is
	/// registered in GameData.
	/// </summary>
	void AchievementClosePanel(GameObject btn)
	{
		if(Input.touchCount!=1)
		{
			return;
		}
		GoWorkRotateHero();
		
		Destroy(btn.transform.parent.parent.gameObject);
		PlayerStoreData.Instance.SaveData();

		SelectLevelEventHandle handle = GameData.seHandle;
		if (handle != null && GameData.giftTaskPanelCenter != null) {
			handle.AfterCloseStart();
		}
	}

	void RankingListClosePanel(GameObject btn)
	{
		if(Input.touchCount!=1)
		{
			return;
		}
		GoWorkRotateHero();
		
		Destroy(btn.transform.parent.parent.gameObject);
	}
	
	void AboutUsClosePanel(GameObject btn)
	{
		if(Input.touchCount!=1)
		{
			return;
		}

		if (GameData.eventHandleFunction != null) {
			Debug.Log("SetActiveRotate true");
			GameData.eventHandleFunction.SetActiveRotate(true);
		}
		Destroy(btn.transform.parent.parent.gameObject);
	}
	
	/// <summary>
	/// Turns on the RotateHero component on the main camera in the SelectHero scene. Like the click
	/// handlers, it does nothing unless exactly one touch is active.
	/// </summary>
	void GoWorkRotateHero()
	{
		if(Input.touchCount!=1)
		{
			return;
		}
		if (Application.loadedLevelName == "SelectHero")
		{
			GameObject mainCamera = Camera.main.gameObject;
			mainCamera.GetComponent<RotateHero>().enabled = true;			
		}
	}
	
	/// <summary>
	/// Paging is delegated to the achievement panel registered in GameData.
	/// </summary>
	void achievePrePage()
	{
		GameData.achievePanelCenter.prePageButtonClick();
	}
	
	void achieveNextPage()
	{
		GameData.achievePanelCenter.nextPageButtonClick();
	}
}
