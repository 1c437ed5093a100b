/*
 * Draws one or two shop item boxes for a touch-slide panel, upper at y -3 and optional lower at y
 * 262. Each box shows the icon, name and price, a buy button, and for owned items the owned count
 * and an equip or unload button. Buying is handled here: BuyItem checks the item's currency,
 * deducts it, calls StoreItem to grant the contents, then saves. IDs above 2100 are packs read as
 * ItemPackData; each element is granted separately, with IDs above 2000 as items with a count and
 * lower IDs as guns. Item 2007 gets no equip button, so its buy button is centered.
 */
using UnityEngine;
using GameSpace;

public class ItemShowcaseView : ITouchSlidePanelView
{
	public ShopGUI commonData;
	Texture2D[] itemTex;
	ItemData[] itemData;
	
	public ItemShowcaseView(ItemData up, ItemData down){
		itemTex = new Texture2D[2];
		itemData = new ItemData[2];
		itemData[0] = up;
		itemData[1] = down;
	}
	
	public ItemShowcaseView(ItemData up){
		itemTex = new Texture2D[2];
		itemData = new ItemData[2];
		itemData[0] = up;
		itemData[1] = null;
	}
	
	public float Width {get {return CsGUI.CX(260);}}
	public float Height {get{return 400;}}	
	
	public void LoadTexture()
	{
		if(itemData[0] != null)
		{
			itemTex[0] = Resources.Load("Texture/Item/bg_" + itemData[0].ItemID,typeof(Texture2D)) as Texture2D;
		}
		
		if(itemData[1] != null)
		{
			itemTex[1] = Resources.Load("Texture/Item/bg_" + itemData[1].ItemID,typeof(Texture2D)) as Texture2D;
		}
		
	}	
	
	
	public void OnDrawView(float startX,float startY,bool buttonActive=true)
	{
		float posX = startX/CsGUI.XRate;
		
		DrawSellBox(posX,-3,0,buttonActive);
		
		if(itemData[1] != null)
		{
			DrawSellBox(posX,262,1,buttonActive);
		}
		
	}
	
	
	
	void DrawSellBox(float posX,float posY,int i,bool buttonActive)
	{
		//物品边框
		GUI.DrawTexture(CsGUI.CRect(posX,posY,262,265,CsGUI.UIRelative.AllRelative),commonData.weaponFrame);
		
		//物品图片
		if(itemTex[i])
		{
			GUI.DrawTexture(
				CsGUI.CRect(posX+60,posY+25,128,128,CsGUI.UIRelative.AllRelative),
				itemTex[i]);
		}
		
		//物品名字
		GUI.Label(CsGUI.CRect(posX+5,posY+8,250,180,CsGUI.UIRelative.AllRelative),itemData[i].ItemName,commonData.skillNameStyle);
		
		//是否已经选择
		if(commonData.selectedItemID == itemData[i].ItemID)
		{
			GUI.DrawTexture(CsGUI.CRect(posX + 2,posY+1,246,192,CsGUI.UIRelative.AllRelative),commonData.selectedFrame);	
		}
		
		//选择按钮
		if(GUI.Button(CsGUI.CRect(posX,posY,250,180,CsGUI.UIRelative.AllRelative),string.Empty,"btnWeaponPreview") && commonData.selectedItemID != itemData[i].ItemID)
		{
			// Counts as a tap only if the first touch moved less than 10 units horizontally, so a
			// swipe does not select.
			if(Mathf.Abs(Input.touches[0].deltaPosition.x)<10)
				commonData.selectedItemID = itemData[i].ItemID;
		}
		
		// null means the player owns none of this item, which decides both the button layout below
		// and whether the owned count is drawn.
		CharacterItemData hasData = PlayerStoreData.Instance.GetItem(itemData[i].ItemID);
		
		//购买按钮
		if(hasData != null)
		{
			// Item 2007 never gets an equip button (see below), so its buy button is centered
			// instead of placed on the left.
			if(itemData[i].ItemID == 2007)
			{
				if(GUI.Button(CsGUI.CRect(posX+67,posY+200,120,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript("Buy"),commonData.buyItemStyle))//购买
				{
					BuyItem(itemData[i]);
				}	
			}
			else
			{
				if(GUI.Button(CsGUI.CRect(posX+13,posY+200,110,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript("Buy"),commonData.buyItemStyle))//购买
				{
					BuyItem(itemData[i]);
				}	
			}
		}
		else if(itemData[i].ItemID > 2100)
		{
			// IDs above 2100 are read as packs; the `as` cast yields null for any other type, and
			// pack is dereferenced right after.
			ItemPackData pack = itemData[i] as ItemPackData;
			// Packs check the player's Level, not MaxLevel. An under-level pack gets a mask, a
			// lock and a requirement button instead of a buy button.
			if( pack.levelLock > PlayerStoreData.Instance.Level)
			{
				GUI.Label(CsGUI.CRect(posX+2,posY+1,246,192,CsGUI.UIRelative.AllRelative),string.Empty,"btnMask");
				GUI.DrawTexture(CsGUI.CRect(posX+85,posY+45,91,113,CsGUI.UIRelative.AllRelative),commonData.lockIcon);
				if(GUI.Button(CsGUI.CRect(posX+62,posY+202,138,60,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript("NeedLevel")+pack.levelLock,commonData.operateItemStyleL))
				{
					commonData.NotReachLevelAquire();
				}
			}
			else if(GUI.Button(CsGUI.CRect(posX+61,posY+200,120,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript("Buy"),commonData.buyItemStyle))//购买
			{
				BuyItem(itemData[i]);
			}
		}
		else
		{
			if(GUI.Button(CsGUI.CRect(posX+61,posY+200,120,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript("Buy"),commonData.buyItemStyle))//购买
			{
				BuyItem(itemData[i]);
			}
		}
		
		//物品价格
		if(itemData[i].BuyType == 0)
		{
			GUI.DrawTexture(
				CsGUI.CRect(posX+10,posY+148,30,30,CsGUI.UIRelative.AllRelative),
				commonData.goldIcon);
		}
		else
		{
			GUI.DrawTexture(
				CsGUI.CRect(posX+10,posY+148,30,30,CsGUI.UIRelative.AllRelative),
				commonData.diamondIcon);
		}
		
				
		// The amount always uses goldPriceStyle; only the icon above follows BuyType.
		GUI.Label(CsGUI.CRect(posX+45,posY+150,100,30,CsGUI.UIRelative.AllRelative),itemData[i].Price.ToString(),commonData.goldPriceStyle);
		
		//如果已有物品修改文字提示
		if(hasData != null)
		{
			GUI.Label(CsGUI.CRect(posX+180,posY+150,100,30,CsGUI.UIRelative.AllRelative),"X " + hasData.number,commonData.skillLevelStyle);
			GUI.enabled = true;
				
			bool equiped = false;
			foreach(int temp in PlayerStoreData.Instance.itemPackage)
			{
				if(temp==itemData[i].ItemID)
				{
					equiped = true;
					break;
				}	
			}
			
			if(hasData.itemID != 2007)
			{
				// The label uses script 13 when the item is equipped and script 1 otherwise; a
				// click unloads or equips accordingly.
				if(GUI.Button(CsGUI.CRect(posX+125,posY+200,110,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript(equiped?13:1),commonData.operateItemStyle))
				{
					if(!equiped )
					{
						commonData.EquipItem(itemData[i].ItemID);
					}
					else
					{
						commonData.UnloadItem(itemData[i].ItemID);
					}
				}
			}
			GUI.enabled = true;
		}
		
	}
	
	/// <summary>
	/// The parameter hides the itemData array field, so inside this method itemData is the single
	/// item being bought.
	/// </summary>
	void BuyItem(ItemData itemData)
	{
		// Selects the item being bought so its box shows the selected frame.
		commonData.selectedItemID = itemData.ItemID;
		if(itemData.BuyType == 0) // 金币购买
		{
			if(PlayerStoreData.Instance.Gold >= itemData.Price)
			{
				CommonFunction.gamePointHandle(GameSpace.GamePointState.CONSUME_RECORD_LIST,
				                               itemData.Price+"#购买道具"+itemData.ItemName+"#金币");
				commonData.PlayButtonSound(commonData.adiPurchase);
				// Deducts at least 1 gold even if Price is 0 or negative; a price of 0 still costs
				// 1. The diamond branch below does the same.
				PlayerStoreData.Instance.Gold -= Mathf.Max(1,itemData.Price);
				StoreItem(itemData);
				CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
				PlayerStoreData.Instance.SaveData();
			}
			else
			{
				commonData.ShowNotEnoughMoneyBroad(true);
			}
		}
		else// 钻石购买
		{
			if(PlayerStoreData.Instance.Diamond >= itemData.Price)
			{
				CommonFunction.gamePointHandle(GameSpace.GamePointState.CONSUME_RECORD_LIST,
				                               itemData.Price+"#购买道具"+itemData.ItemName+"#钻石");
				commonData.PlayButtonSound(commonData.adiPurchase);
				PlayerStoreData.Instance.Diamond -= Mathf.Max(1,itemData.Price);
				StoreItem(itemData);
				CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
				PlayerStoreData.Instance.SaveData();
			}
			else
			{
				commonData.ShowNotEnoughMoneyBroad(false);
			}
		}
	}
	
	void StoreItem(ItemData itemData)
	{
		// Reports the purchase to MobclickAgent before the contents are granted.
		MobclickAgent.OnBuyItemInShop(itemData.ItemID,itemData.ItemName);
		
		if(itemData.ItemID > 2100)
		{
			ItemPackData tempItem= itemData as ItemPackData;
			foreach(PackElement element in tempItem.elements)
			{
				// Pack elements above 2000 are granted as items with their count; any lower ID is
				// granted as a gun.
				if(element.elemID > 2000)
				{
					PlayerStoreData.Instance.BuyItem(element.elemID,element.num);
				}
				else
				{
					PlayerStoreData.Instance.BuyGun(element.elemID);
				}
			}
			// Called once, after every element of the pack has been granted.
			commonData.PurchaseItemPack();

		}
		else
		{
			// A single item, not a pack, adds exactly one unit per purchase.
			PlayerStoreData.Instance.BuyItem(itemData.ItemID,1);
		}
	}
		
}
