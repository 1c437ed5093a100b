/*
 * Runs the seven-day sign-in panel. At start, DailySignPanelCenter builds one
 * DailySignLoginGiftBag per day button from the static sign reward table and sets each day's state
 * from the saved sign count. It then shows the selected day's rewards in the gift slots. Claiming
 * goes through CilckGetGain: the current bag adds gold, diamonds and items to the player data and
 * raises the sign count, then the panel stores the network time of the claim and redraws. Each bag
 * and gift item finds the panel again through the "PanelOut" object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using GameSpace;
using NetTime;

public class DailySignPanelCenter : MonoBehaviour
{
    /// <summary>
    /// One entry per day button, in button order; index i is day i+1.
    /// </summary>
    private List<DailySignLoginGiftBag> AllGiftBags;
	public List<GameObject> AllDayBtns;  //七个按钮
    public GameObject btnGet;
    
	public List<GameObject> GiftInfos;  //5个物品的组合信息，包括图片，及其数目，名字（不显示）
    public Texture GainGold;
    public Texture GainDFI;
    public Texture lightBack;
    public Texture downBack;
    public Texture disableBack;

    private List<CharacterItemData> characterItems;

    /// <summary>
    /// The day whose rewards are on screen; CilckGetGain awards this bag.
    /// </summary>
    DailySignLoginGiftBag currGift;

    private void Start()
    {		
        // When the local clock is judged wrong, the claim button is disabled and greyed out. The
        // same check runs again in OnEnable each time the panel is shown.
        if (!TimeUtil.LocalTimeIsRight())
        {
            btnGet.GetComponent<BoxCollider>().enabled = false;
            btnGet.gameObject.GetComponentInChildren<UISprite>().spriteName = "button_black";
        }
		
		characterItems = PlayerStoreData.Instance.itemsList;
		AllGiftBags = new List<DailySignLoginGiftBag>();
		//初始化背包信息（当前的数据）
		InitAllBag();
        CommonFunction.ShowRenderTextureRole(PlayerStoreData.Instance.selectedCharID, PlayerStoreData.Instance.SelectedChar.outfit.currentGunID, true);
    }

    private void OnEnable()
    {
        Debug.Log("DailySignPanelCenter onEnable");
        if (!TimeUtil.LocalTimeIsRight())
        {
            btnGet.GetComponent<BoxCollider>().enabled = false;
            btnGet.gameObject.GetComponentInChildren<UISprite>().spriteName = "button_black";
        }
    }

    private void OnDisable()
    {
    }
	
	/// <summary>
	/// With a sign count of 2, days 1 and 2 are marked rewarded, day 3 is highlighted, and days 4
	/// to 7 are normal. A saved count of 7 or more is lowered to 6 in the player data, so day 7
	/// stays the last selectable day.
	/// </summary>
	void InitAllBag()
	{				
		Debug.Log("PlayerStoreData.Instance.specSignCount:"+PlayerStoreData.Instance.specSignCount);
		if(PlayerStoreData.Instance.specSignCount >= 7)
		{
			PlayerStoreData.Instance.specSignCount = 6;
		}
		//没有本质性的回调函数，单纯的数据初始化
		for(var i = 0; i < AllDayBtns.Count; i++)
		{
			DailySignLoginGiftBag bag = new DailySignLoginGiftBag();
			bag.DayId = i+1;
			bag.DayBtn = AllDayBtns[i];
			bag.GetBtn = btnGet;
			bag.GiftBag = CreateGiftBag(i);
			if(i < PlayerStoreData.Instance.specSignCount)
			{
				bag.DayBtnState = DayBtnState.HasReward;
				bag.GetBtnState = false;
			}else if(i == PlayerStoreData.Instance.specSignCount)
			{				
				Debug.Log("setting jin can click");
				bag.DayBtnState = DayBtnState.Cilcked;	
				
				// Today's day is claimable only if CheckRwardTime allows it and the local clock is right.
				if(CheckRwardTime() && TimeUtil.LocalTimeIsRight())
				{
					bag.GetBtnState = true;	
				}else{
					bag.GetBtnState = false;
				}
			}else{
				bag.DayBtnState = DayBtnState.Normal;		
				bag.GetBtnState = false;						
			}			
			AllGiftBags.Add (bag);
			bag.UpdateDayBtnStateBySelf(); //更新所有的七个按钮的状态
		}
		//更新物品组合（五个物品栏的物品）
		InitAllBagShowUI(PlayerStoreData.Instance.specSignCount);
	}
	

	/// <summary>
	/// Shows the first showNum slots and hides the rest. For example, showNum 3 activates slots 0
	/// to 2.
	/// </summary>
	public void HideNotUseGiftInfo(int showNum)
	{
		for(var counter = 0; counter<GiftInfos.Count; counter++)
		{
			if(counter > showNum-1)
			{
				GiftInfos[counter].SetActive(false);
			}else{
				GiftInfos[counter].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Only the upper bound of the index is limited. The gift count must not exceed
	/// GiftInfos.Count, because each gift writes to the slot with the same index.
	/// </summary>
	public void InitAllBagShowUI(int showdayID)
	{		
		Debug.Log("InitAllBagShowUI:"+showdayID);
		if(showdayID >= 6)
		{
			showdayID = 6;
		}

		// Reading GiftBag also hides the unused gift slots for this day, through the property
		// getter.
		List<DailySignGiftItem> giftbag = AllGiftBags[showdayID].GiftBag;
		
		if(AllGiftBags[showdayID].GetBtnState)
		{
			btnGet.GetComponent<BoxCollider>().enabled = true; 
			btnGet.gameObject.GetComponentInChildren<UISprite>().spriteName = "button_light";
		}else{
			btnGet.GetComponent<BoxCollider>().enabled = false; 
			btnGet.gameObject.GetComponentInChildren<UISprite>().spriteName = "button_black";
		}
		
		AllGiftBags[showdayID].DayBtnState = DayBtnState.Cilcked;
		AllGiftBags[showdayID].UpdateDayBtnStateBySelf();
		
		for(int i = 0; i < giftbag.Count; i++)
		{			
			// In each slot, child 1 holds the item texture and child 0 holds the count label.
			GiftInfos[i].transform.GetChild(1).GetComponentInChildren<UITexture>().mainTexture = giftbag[i].GiftPic;						
			GiftInfos[i].transform.GetChild(0).GetComponentInChildren<UILabel>().text = giftbag[i].Count.ToString();
		}
		
		currGift = AllGiftBags[showdayID];
		
		// All other days that have not been rewarded go back to normal, so only the shown day is
		// highlighted. When nothing has been signed yet, rewarded marks are cleared as well.
		foreach (DailySignLoginGiftBag b in AllGiftBags)
		{		
			if(b.DayId != (showdayID+1)&&b.DayBtnState !=DayBtnState.HasReward)
			{ 
				b.DayBtnState = DayBtnState.Normal; 
				b.UpdateDayBtnStateBySelf();
			}
			
			if(PlayerStoreData.Instance.specSignCount == 0)
			{
				if(b.DayBtnState==DayBtnState.HasReward)
				{
					Debug.Log("specSignCount3");
					b.DayBtnState = DayBtnState.Normal; 
					b.UpdateDayBtnStateBySelf();
				}
			}
		}
	}
	
	/// <summary>
	/// AwardAndSyncData raises specSignCount. The final redraw therefore selects the next day,
	/// whose claim button stays disabled because only the day at the count is checked, and only in
	/// InitAllBag.
	/// </summary>
	public void CilckGetGain()
	{
		CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyGetPriceSuccess"));
		
		StartCoroutine(CheckNetwork.Instance.Check());	
		
		//专门做数据的储存和获取奖励
		currGift.AwardAndSyncData(characterItems);
		
		Debug.Log("开始同步");
		
		//更新自己的状态
		currGift.DayBtnState = DayBtnState.HasReward;
		currGift.GetBtnState = false;
		currGift.UpdateDayBtnStateBySelf();
		
		//updateData。PlayerPref的数据存储
		PlayerStoreData.Instance.lastSignTime = NTPTimeClient.GetInternetTime().ToString();
		UpdateUIData();
		//更新背包信息
		InitAllBagShowUI(PlayerStoreData.Instance.specSignCount);
	}
	
	
	void UpdateUIData()
	{
		GameObject.Find("Money_NUM").GetComponent<UILabel>().text = PlayerStoreData.Instance.Gold.ToString();
		GameObject.Find("DFI_NUM").GetComponent<UILabel>().text = PlayerStoreData.Instance.Diamond.ToString();
	}
	
	#region FunctionList
	
	/// <summary>
	/// Slot 0 is always gold and slot 1 always diamonds, and AwardAndSyncData relies on this order.
	/// Extra items come from space-separated id and count strings. For example, ids "3 7" with
	/// counts "2 1" add item 3 ×2 and item 7 ×1. The count string needs at least as many entries as
	/// the id string.
	/// </summary>
	private List<DailySignGiftItem> CreateGiftBag(int DayId)
	{
		List<DailySignGiftItem> giftbag = new List<DailySignGiftItem>();
		DailyGainS signItem = StaticGameData.SignRewardS.DailyGainS[DayId];
        string[] idarray = signItem.GainItemId.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        string[] numarray = signItem.ItemNum.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        
		DailySignGiftItem item = new DailySignGiftItem();
		
		item.Id = 0;
		item.GiftPic = GainGold;
		item.Count = signItem.GainGold;
		
		giftbag.Add(item);
		
		DailySignGiftItem item2 = new DailySignGiftItem();
		
		item2.Id = 1;
		item2.GiftPic = GainDFI;
		item2.Count = signItem.GainMoney;
		
		giftbag.Add(item2);
		
        if (idarray.Length != 0)
		{
            for (int i = 0; i < idarray.Length; i++)
			{
				DailySignGiftItem sItem = new DailySignGiftItem();
				
                sItem.Id = int.Parse(idarray[i]);
				
                sItem.GiftPic = Resources.Load("Texture/Item/bg_" + idarray[i]) as Texture;
				
                sItem.Count = int.Parse(numarray[i]);
				
				giftbag.Add(sItem);
			}
		}
		return giftbag;
	}
	
	/// <summary>
	/// Claimable when no sign time is stored. Otherwise the stored and network day-of-year must
	/// differ and the current hour must be 4 or later: last sign on day 100, now day 101 at 05:00
	/// gives true, at 02:00 gives false. Any parse or time lookup exception yields false.
	/// </summary>
	public bool CheckRwardTime()
	{
		StartCoroutine(CheckNetwork.Instance.Check());
		
		try
		{
			if(String.IsNullOrEmpty(PlayerStoreData.Instance.lastSignTime))
			{
				return true;
			}else{
				DateTime time = DateTime.Parse(PlayerStoreData.Instance.lastSignTime);
				DateTime now = NTPTimeClient.GetInternetTime();
				
				if(Mathf.Abs (time.DayOfYear-now.DayOfYear)>=1&&now.Hour-3>0)
				{
					return true;
				}
			}		
		}catch{
			Debug.Log ("nohasTime");
		}
		return false;
	}
	#endregion
}

/// <summary>
/// Holds the state of one day: its button, the shared claim button, its reward list, its display
/// state and whether it can be claimed now.
/// </summary>
public class DailySignLoginGiftBag
{
    private Int32 dayID;
    private GameObject dayBtn;
    private GameObject _getBtn;
    private List<DailySignGiftItem> _giftBag;
    private DayBtnState dayBtnState;
    private bool _getBtnState;
    /// <summary>
    /// Runs at construction, so a bag can only be created while an active "PanelOut" object
    /// carrying DailySignPanelCenter exists.
    /// </summary>
    private DailySignPanelCenter loginGift = GameObject.Find("PanelOut").GetComponent<DailySignPanelCenter>();
    
    public Int32 DayId
    {
        get { return dayID; }
        set { dayID = value; }
    }

    public GameObject DayBtn
    {
        get { return dayBtn; }
        set { dayBtn = value; }
    }

    public GameObject GetBtn
    {
        get { return _getBtn; }
        set { _getBtn = value; }
    }

    public List<DailySignGiftItem> GiftBag
    {
        get
        {
			//转跳回来的时候，重新更新所有的显示数据
			loginGift.HideNotUseGiftInfo(_giftBag.Count);
			return _giftBag;
		}
        
        set { _giftBag = value; }
    }

    public DayBtnState DayBtnState
    {
        get { return dayBtnState; }
        set { dayBtnState = value; }
    }

    public bool GetBtnState
    {
        get { return _getBtnState; }
        set { _getBtnState = value; }
    }

	//修改本质性的签到数据
    public void AwardAndSyncData(List<CharacterItemData> HasItemList)
    {
        List<CharacterItemData> GetItemList = new List<CharacterItemData>();
        PlayerStoreData.Instance.Gold += _giftBag[0].Count;
        PlayerStoreData.Instance.Diamond += _giftBag[1].Count;
        Debug.Log("同步当前的首冲礼包");
        for (var i = 2; i < _giftBag.Count; i++)
        {
            CharacterItemData ItemTemp = new CharacterItemData();
            ItemTemp.itemID = _giftBag[i].Id;
            ItemTemp.number = _giftBag[i].Count;
            GetItemList.Add(ItemTemp);
        }
		Debug.Log("开始同步首冲礼包");
		for(var i = 0; i<GetItemList.Count; i++)
		{
			bool found = false;
			for(var j = 0; j<HasItemList.Count; j++)
			{
				if(GetItemList[i].itemID == HasItemList[j].itemID)
				{
					Debug.Log("GetItemList[i].itemID="+i);
					HasItemList[j].number = HasItemList[j].number+GetItemList[i].number;
					found = true;
					break;
				}
			}
			if(!found)
			{
				PlayerStoreData.Instance.BuyItem (GetItemList[i].itemID, GetItemList[i].number);
			}
		}
        PlayerStoreData.Instance.specSignCount++;
		
		Debug.Log("保存完毕 现在的的签到次数"+PlayerStoreData.Instance.specSignCount);
    }
	
	/// <summary>
	/// Normal and rewarded days look the same: a down sprite with a dimmed label. Only the selected
	/// day gets the up sprite and a white label.
	/// </summary>
	public void UpdateDayBtnStateBySelf()
	{
		string dayN = StaticGameScripts.GetSceneScript ("SignPanel").GetScript("DayNumber");
		string hasGet = StaticGameScripts.GetSceneScript ("SignPanel").GetScript ("HasGet");
		switch(DayBtnState)
		{
		case DayBtnState.Normal:
                dayBtn.gameObject.GetComponentInChildren<UISprite>().spriteName = "qiandao_down";
                dayBtn.gameObject.GetComponentInChildren<UILabel>().color = new Color(108f/255f,118f/255f,135f/255f);
            break;
        case DayBtnState.Cilcked:
                dayBtn.gameObject.GetComponentInChildren<UISprite>().spriteName = "qiandao_up";
                dayBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
            break;
        case DayBtnState.HasReward:
                dayBtn.gameObject.GetComponentInChildren<UISprite>().spriteName = "qiandao_down";
                dayBtn.gameObject.GetComponentInChildren<UILabel>().color = new Color(108f / 255f, 118f / 255f, 135f / 255f);
            break;
		}
	}
}

/// <summary>
/// One reward entry: an item id, or 0 and 1 for gold and diamonds, plus its texture and count.
/// </summary>
public class DailySignGiftItem
{
    private Int32 id;
    private Texture giftPic;
    private Int32 count;
    private bool _canClickGet;
    private DailySignPanelCenter loginGift = GameObject.Find("PanelOut").GetComponent<DailySignPanelCenter>();

    public Texture GiftPic
    {
        get { return giftPic; }
        set { giftPic = value; }
    }

    public Int32 Count
    {
        get { return count; }
        set { count = value; }
    }
	

    public int Id
    {
        get { return id; }
        set { id = value; }
    }
}
