/*
 * Draws one item tile for the in-battle shop inside a touch-slide panel. The tile shows a
 * background, the item icon, its name, its price with a gold or diamond icon, the owned count, a
 * buy button and an equip or unequip button. The caller must set commonData and call LoadTexture
 * before OnDrawView, because drawing reads the shared panel's textures and styles as well as
 * itemTex. Clicks are passed back to commonData (BuyItem, EquipItem, UnloadItem). Ownership and
 * equipped state are read again from PlayerStoreData on every draw.
 */
using UnityEngine;
using GameSpace;

public class BattleShopShowcaseView : ITouchSlidePanelView
{
	public OverlayPanelGUI commonData;
	public Texture2D itemTex;
	public ItemData itemData;
	
	public BattleShopShowcaseView(ItemData data)
	{
		itemData = data;
	}
	
	/// <summary>
	/// Width and Height go through CsGUI.CX and CsGUI.CY, so the tile's footprint in the slide
	/// panel follows the scaled screen size.
	/// </summary>
	public float Width {get {return CsGUI.CX(255);}}
	public float Height {get{return CsGUI.CY(230);}}	

	public void LoadTexture()
	{
		itemTex = Resources.Load("Texture/Item/bg_" + itemData.ItemID) as Texture2D;		
	}
	
	public void OnDrawView(float startX,float startY,bool buttonActive=true)
	{
		// Only startX is divided by CsGUI.XRate before it becomes the x of every CRect below;
		// startY is used unchanged.
		float posX = startX/CsGUI.XRate;
		
		//icon
		GUI.DrawTexture(CsGUI.CRect(posX+20,startY,214,171,CsGUI.UIRelative.AllRelative),commonData.texShopItemBg);
		GUI.DrawTexture(CsGUI.CRect(posX+63,startY+20,128,128,CsGUI.UIRelative.AllRelative),itemTex);

		
		
		
		//标题
		commonData.labItemNumStyle.fontSize = (int)CsGUI.CY(20);
		// The font size was set to 20 on the line just above. labItemNumStyle belongs to
		// commonData, so this size also affects anything else drawn with that style until it is
		// changed again.
		GUI.Label(CsGUI.CRect(posX+30,startY+3,150,30,CsGUI.UIRelative.AllRelative),
		          itemData.ItemName,
		          commonData.labItemNumStyle);

		
		//价格
		if(itemData.BuyType == 0)
		{
			GUI.DrawTexture(CsGUI.CRect(posX + 25,startY+120,40,40,CsGUI.UIRelative.AllRelative),
			                commonData.texGold);				
		}
		else
		{
			GUI.DrawTexture(CsGUI.CRect(posX + 25,startY+120,40,40,CsGUI.UIRelative.AllRelative),
			                commonData.texDiamond);
		}
		GUI.Label(CsGUI.CRect(posX + 65,startY+130,100,30,CsGUI.UIRelative.AllRelative),
		          itemData.Price.ToString(),
		          commonData.labItemNumStyle);		
		// Sets the shared style to 30 after the name and price have been drawn at 20, so the
		// owned-count label below is drawn at 30.
		commonData.labItemNumStyle.fontSize = (int)CsGUI.CY(30);
		
		// GetItem gives null when the player owns none of this item; that null later selects the
		// "NoItem" label and the disabled button.
		CharacterItemData equipedItemData = PlayerStoreData.Instance.GetItem(itemData.ItemID);
		if(equipedItemData != null)
		{
			GUI.Label(CsGUI.CRect(posX+180,startY + 125,60,40,CsGUI.UIRelative.AllRelative),
				"X" + equipedItemData.number, commonData.labItemNumStyle);			
		}		
		


		
		//购买
		if(GUI.Button(CsGUI.CRect(posX,startY+175,120,60,CsGUI.UIRelative.AllRelative),
		              commonData.uiText.GetScript("BuyItem"),commonData.buyItemBtnStyle))
		{
			commonData.BuyItem(itemData);
		}
		
		
		bool equiped = false;
		// Scans itemPackage for this item ID. Being in that list is what counts as equipped here.
		foreach(int temp in PlayerStoreData.Instance.itemPackage)
		{
			if(temp==itemData.ItemID)
			{
				equiped = true;
				break;
			}	
		}
		
		string btnName = string.Empty;
		if(equipedItemData == null)
		{//没有该道具
			btnName = commonData.uiText.GetScript("NoItem");
			GUI.enabled = false;
		}
		else if(equiped)
		{
			btnName = commonData.uiText.GetScript("Equipped");
		}
		else
		{
			btnName = commonData.uiText.GetScript("EquipItem");
		}
		

		// The two branches differ only in button style and a 4-unit y offset. Inside the equipped
		// branch the !equiped test is false, so a click unloads; in the other branch it is true,
		// so a click equips.
		if(equiped)
		{//已经装备上的按钮
			if(GUI.Button(CsGUI.CRect(posX + 130,startY+179,120,60,CsGUI.UIRelative.AllRelative),
			              btnName,commonData.unequipItemBtnStyle))
			{
				if(!equiped )
				{//装备
					commonData.EquipItem(itemData);
					// Tells the guide manager after an equip so the guide can react to it.
					GuideManager.Instance.OnEquipItemInBattle();
				}
				else
				{//卸载
					commonData.UnloadItem(itemData);
				}
			}			
		}
		else
		{//装备按钮
			if(GUI.Button(CsGUI.CRect(posX + 130,startY+175,120,60,CsGUI.UIRelative.AllRelative),
			              btnName,commonData.equipItemBtnStyle))
			{
				if(!equiped )
				{//装备
					commonData.EquipItem(itemData);
					GuideManager.Instance.OnEquipItemInBattle();
				}
				else
				{//卸载
					commonData.UnloadItem(itemData);
				}
			}
		}

		GUI.enabled = true;
	}
}
