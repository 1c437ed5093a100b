/*
 * Draws one or two innate upgrade boxes for a touch-slide panel, upper at y -3 and optional lower
 * at y 262. Each box shows the icon, name and current level, plus the cost of the next level taken
 * from StaticGameData. The main button depends on that next level. If the player's level is too
 * low, it shows the required level next to a diamond early-learn button. If there is no next
 * level, it is disabled. If the player lacks gold, it reads "购买". Otherwise it is either a buy
 * button or a cooldown countdown that opens a diamond popup. Upgrades go through InnateManager,
 * and on success the box's data field is replaced through a ref with the next-level record.
 */
using UnityEngine;

public class InnateShowcaseView : ITouchSlidePanelView
{
	public ShopGUI commonData;
	/// <summary>
	/// Stored as Texture rather than Texture2D, matching how LoadTexture loads them.
	/// </summary>
	Texture innateTexUp,innateTexDown;
	InnateData innateDataUp,innateDataDown;
	
	public InnateShowcaseView(InnateData up, InnateData down){
		innateDataUp = up;
		innateDataDown = down;
	}
	
	/// <summary>
	/// With this constructor innateDataDown stays null, so OnDrawView draws only the upper box.
	/// </summary>
	public InnateShowcaseView(InnateData up){
		innateDataUp = up;
	}
	
	public float Width {get {return CsGUI.CX(260);}}
	public float Height {get{return 400;}}	
	
	public void LoadTexture()
	{
		if(innateDataUp != null)
		{
			innateTexUp = (Texture)Resources.Load("Texture/Innate/bg_" + innateDataUp.InnateID,typeof(Texture));
		}
		
		if(innateDataDown != null)
		{
			innateTexDown = (Texture)Resources.Load("Texture/Innate/bg_" + innateDataDown.InnateID,typeof(Texture));
		}
		
	}	
	
	
	public void OnDrawView(float startX, float startY, bool buttonActive = true)
	{
		float posX = startX/CsGUI.XRate;
		
		// Passed by ref so a successful upgrade in DrawSellBox replaces innateDataUp itself, and
		// later draws show the new level.
		DrawSellBox(posX,-3,ref innateDataUp,innateTexUp,buttonActive);
		
		if(innateDataDown != null)
		{
			DrawSellBox(posX,262,ref innateDataDown, innateTexDown,buttonActive);
		}
		
	}
	
	
	
	void DrawSellBox(float posX, float posY, ref InnateData data, Texture tex, bool buttonActive)
	{
		//物品边框
		GUI.DrawTexture(CsGUI.CRect(posX,posY,262,265,CsGUI.UIRelative.AllRelative),commonData.weaponFrame);		
		//物品图片
		GUI.DrawTexture(
			CsGUI.CRect(posX+60,posY+25,128,128,CsGUI.UIRelative.AllRelative),tex);
		// Drawn after the icon and 2 units larger on every side, so it frames the icon whether or
		// not the box is selected.
		GUI.DrawTexture(
			CsGUI.CRect(posX+58,posY+23,132,132,CsGUI.UIRelative.AllRelative),
			commonData.skillSelectedFrame);	
		//天赋名字
		GUI.Label(CsGUI.CRect(posX+5,posY+7,250,180,CsGUI.UIRelative.AllRelative),data.InnateName,commonData.skillNameStyle);
		
		//是否已经选择
		if(commonData.selectedInnateID == data.InnateID)
		{
			GUI.DrawTexture(CsGUI.CRect(posX + 2,posY+1,246,192,CsGUI.UIRelative.AllRelative),commonData.selectedFrame);	
		}

		//选择按钮
		if(GUI.Button(CsGUI.CRect(posX,posY,250,180,CsGUI.UIRelative.AllRelative),string.Empty,"btnWeaponPreview") && commonData.selectedInnateID != data.InnateID)
		{
			// Counts as a tap only if the first touch moved less than 10 units horizontally, so a
			// swipe does not select.
			if(Mathf.Abs(Input.touches[0].deltaPosition.x)<10)
				commonData.selectedInnateID = data.InnateID;
		}
		
		//下一级信息
		InnateData upLvInfo = StaticGameData.GetInnate(data.InnateID, data.InnateLV + 1);
		// upLvInfo stays null when there is no next level; the code below treats that as max
		// level.
		string btnName = string.Empty;
		int leftCD = 0;
		
		
		// The level requirement is checked before gold or cooldown, so an under-level player
		// always sees this branch.
		if(upLvInfo != null && PlayerStoreData.Instance.Level < upLvInfo.NeedCharLV)
		{//等级不足，优先显示
			btnName = StaticGameScripts.GetSceneScript("Innate").GetScript("ReqLvl")+ upLvInfo.NeedCharLV;
			
			if(GUI.Button(CsGUI.CRect(posX+8,posY+202,138,60,CsGUI.UIRelative.AllRelative), btnName ,commonData.operateItemStyleL))//不足按钮
			{
				commonData.NotReachLevelAquire();
			}
			
			//提前购买
			if(GUI.Button(CsGUI.CRect(posX + 145, posY + 200,90,65,CsGUI.UIRelative.AllRelative), "       " + upLvInfo.BuyIgnoreLv.ToString(),commonData.buyItemIgnoreLevelStyle))
			{
				// Early learning passes the current level; on success, data is replaced with the
				// next-level record.
				if(InnateManager.UpgradeIgnoreLv(data.InnateID, data.InnateLV))
				{//提前学会成功
					data = upLvInfo;
					GuideManager.Instance.OnLearnInnate();
				}
				else
				{
					commonData.ShowNotEnoughMoneyBroad(false);
				}
			}
			GUI.DrawTexture(CsGUI.CRect(posX + 155, posY + 216,30,30,CsGUI.UIRelative.AllRelative),commonData.diamondIcon);
		}
		else
		{//等级没问题
			if(upLvInfo == null)
			{//满级
				btnName = StaticGameScripts.GetSceneScript("Innate").GetScript("MaxLvl");
				
				GUI.enabled = false;
			}
			else if(PlayerStoreData.Instance.Gold < upLvInfo.Gold)
			{//欠费
				// The click still goes through the path below: with leftCD at 0 it calls
				// InnateManager.Upgrade, and when that fails the shortfall board is shown.
				btnName = "购买";
			}
			else
			{//享受金钱
				// The cooldown is only read when the player has enough gold; in the other branches
				// leftCD stays 0.
				leftCD = InnateManager.GetLeftCDTime();
				if(leftCD == 0)
					btnName = commonData.scripts.GetScript("Buy");//CD到了
				else
					btnName = CsUtil.GetFullStrBySeconds(leftCD);			
			}
			
			if(GUI.Button(CsGUI.CRect(posX+60,posY+200,120,65,CsGUI.UIRelative.AllRelative), btnName, commonData.buyItemStyle))//购买
			{
				// With cooldown remaining, the click opens the shared info board instead of
				// upgrading, and ShowNeedDiamond draws its content.
				if(leftCD != 0)
				{
					GuideManager.Instance.OnLearnInnate();
					//消CD弹窗
					commonData.GetComponent<CommonInfoBroad>().ShowInfoBroad(
							Board.INNATE_REQDIAMOND,
							new CommonInfoBroad.ShowInfoFunc(ShowNeedDiamond),
							commonData.scripts.GetScript("Buy"),
							commonData.scripts.GetScript("Back")
							);	
				}
				else
				{
					if(InnateManager.Upgrade(data.InnateID, data.InnateLV))
					{//顺利学会
						data = upLvInfo;
						GuideManager.Instance.OnLearnInnate();
					}
					else
					{//钱不足
						// PayType 1 means diamonds and gets false; any other type gets true,
						// matching the gold convention used elsewhere.
						if(upLvInfo.PayType == 1)
						{//钻石支付
							commonData.ShowNotEnoughMoneyBroad(false);
						}
						else//金币支付
							commonData.ShowNotEnoughMoneyBroad(true);
					}	
				}
			}	
		}
		
		GUI.enabled = true;
		
		if(upLvInfo != null)
		{
			// Only the icon depends on PayType; the amount shown is always upLvInfo.Gold in the
			// gold price style.
			if(upLvInfo.PayType == 1)
			{
				GUI.DrawTexture(
					CsGUI.CRect(posX+10,posY+150,30,30,CsGUI.UIRelative.AllRelative),
					commonData.diamondIcon);				
			}
			else
			{
				GUI.DrawTexture(
					CsGUI.CRect(posX+10,posY+150,30,30,CsGUI.UIRelative.AllRelative),
					commonData.goldIcon);
			}
			GUI.Label(CsGUI.CRect(posX+45,posY+152,100,30,CsGUI.UIRelative.AllRelative),upLvInfo.Gold.ToString(),commonData.goldPriceStyle);		
		}
		
		// Reads data after any replacement above, so a successful upgrade shows the new level in
		// the same draw.
		GUI.Label(CsGUI.CRect(posX+160,posY+152,100,30,CsGUI.UIRelative.AllRelative),"Level:" + data.InnateLV,commonData.skillLevelStyle);
		
	}
	
	/// <summary>
	/// Content callback for the cooldown popup. It uses fixed coordinates and shows the diamond
	/// cost InnateManager.DiamondToRemoveCD.
	/// </summary>
	void ShowNeedDiamond()
	{
		GUI.Label(CsGUI.CRect(245,250,525,175,CsGUI.UIRelative.AllRelative),StaticGameScripts.GetSceneScript("Innate").GetScript("ReqDiamond"),commonData.infoMessageStyle);
		GUI.DrawTexture(CsGUI.CRect(630,380,61,59,CsGUI.UIRelative.AllRelative),commonData.diamondIcon);
		GUI.Label(CsGUI.CRect(700,380,60,50,CsGUI.UIRelative.AllRelative),"x" + InnateManager.DiamondToRemoveCD,commonData.infoMessageStyle);
	}
}
