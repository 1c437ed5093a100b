/*
 * Draws a shop slide-panel page holding one or two skill boxes with immediate-mode GUI, reading
 * ownership, levels and prices from the selected hero's store data and the skill table. commonData
 * must be set before OnDrawView, since each box draws with its frames, styles and scripts. Without
 * LoadTexture the skill images are simply not drawn. Each box works out the next level to buy and
 * then shows a lock with an early diamond purchase, a price, or Buy, Equip and Upgrade buttons
 * that hand the action to ShopGUI.
 */
using UnityEngine;

/// <summary>
/// Shop slide-panel page of up to two skills of the selected hero. The lower skill stays null when the
/// one-argument constructor is used.
/// </summary>
public class SkillShowcaseView : ITouchSlidePanelView
{
	public ShopGUI commonData;
	Texture skillTexUp,skillTexDown;
	SkillData skillDataUp,skillDataDown;
	
	public SkillShowcaseView(SkillData up, SkillData down){
		skillDataUp = up;
		skillDataDown = down;
	}
	
	public SkillShowcaseView(SkillData up){
		skillDataUp = up;
	}
	
	public float Width {get {return CsGUI.CX(260);}}
	public float Height {get{return 400;}}
	
	public void LoadTexture()
	{
		skillTexUp = (Texture)Resources.Load("Texture/Skill/bg_" + skillDataUp.SkillID,typeof(Texture));
		if(skillDataDown != null)
		{
			skillTexDown = (Texture)Resources.Load("Texture/Skill/bg_" + skillDataDown.SkillID,typeof(Texture));
		}
	}
	
	public void OnDrawView(float startX, float startY, bool buttonActive = true)
	{
		// Dividing startX by CsGUI.XRate puts it in the same units as the fixed offsets and sizes
		// passed to CRect below.
		float posX = startX/CsGUI.XRate;
		
		DrawSellBox(posX,-3,skillDataUp,skillTexUp);
		
		if(skillDataDown != null)
		{
			// The upper box starts at -3 and is 265 high, so it ends at 262, where the lower box
			// begins.
			DrawSellBox(posX,262,skillDataDown,skillTexDown);
		}
	}
	
	void DrawSellBox(float posX, float posY, SkillData data, Texture tex)
	{
		GUI.DrawTexture(CsGUI.CRect(posX,posY,262,265,CsGUI.UIRelative.AllRelative),commonData.weaponFrame);
		if(tex)
		{
			GUI.DrawTexture(CsGUI.CRect(posX+60,posY+25,128,128,CsGUI.UIRelative.AllRelative),tex);
		}
		GUI.DrawTexture(CsGUI.CRect(posX+58,posY+23,132,132,CsGUI.UIRelative.AllRelative),commonData.skillSelectedFrame);
		GUI.Label(CsGUI.CRect(posX+5,posY+7,250,180,CsGUI.UIRelative.AllRelative),data.SkillName,commonData.skillNameStyle);
		
		if(commonData.selectedSkillID == data.SkillID)
		{
			GUI.DrawTexture(CsGUI.CRect(posX + 2,posY+1,246,192,CsGUI.UIRelative.AllRelative),commonData.selectedFrame);
		}
		
		if(GUI.Button(CsGUI.CRect(posX,posY,250,180,CsGUI.UIRelative.AllRelative),string.Empty,"btnWeaponPreview") && commonData.selectedSkillID != data.SkillID)
		{
			// A touch that moved 10 or more sideways is taken as a panel swipe and does not select
			// the skill.
			if(Mathf.Abs(Input.touches[0].deltaPosition.x)<10)
				commonData.selectedSkillID = data.SkillID;
		}
		
		// next is the level the buttons buy: 1 for a skill not owned yet. Below the level it needs, it can
		// only be bought early, in diamonds.
		CharacterSkillData owned = PlayerStoreData.Instance.SelectedChar.GetSkill(data.SkillID);
		int lv = owned != null ? owned.skillLevel : 0;
		int next = lv + 1;
		// For example, owned level 2 with MaxSkillLv 3 gives next 3, which is locked while the
		// player's level is below GetNeedLevel(3); at level 3, next is 4, nothing is locked and no
		// price is drawn.
		bool locked = next <= data.MaxSkillLv && PlayerStoreData.Instance.Level < data.GetNeedLevel(next);
		if(owned != null)
		{
			GUI.Label(CsGUI.CRect(posX+160,posY+152,100,30,CsGUI.UIRelative.AllRelative),"Level:" + lv,commonData.skillLevelStyle);
		}
		
		if(locked)
		{
			string needLevel = commonData.scripts.GetScript("NeedLevel")+data.GetNeedLevel(next);
			if(owned == null)
			{
				GUI.DrawTexture(CsGUI.CRect(posX+85,posY+45,91,113,CsGUI.UIRelative.AllRelative),commonData.lockIcon);
				if(GUI.Button(CsGUI.CRect(posX+8,posY+202,138,60,CsGUI.UIRelative.AllRelative),needLevel,commonData.operateItemStyleL))
				{
					// Marks the click as handled so no later control in this GUI pass reacts to
					// it.
					Event.current.Use();
					commonData.NotReachLevelAquire();
				}
			}
			else
			{
				GUI.Label(CsGUI.CRect(posX+10,posY+150,140,30,CsGUI.UIRelative.AllRelative),needLevel,commonData.goldPriceStyle);
			}
			// The leading spaces leave room for the diamond icon drawn over the button just after.
			if(GUI.Button(CsGUI.CRect(posX+145,posY+200,90,65,CsGUI.UIRelative.AllRelative),"       " + data.GetBuyIgnoreLv(next),commonData.buyItemIgnoreLevelStyle))
			{
				Event.current.Use();
				commonData.UpgradeSkillIgnore(data, next);
			}
			GUI.DrawTexture(CsGUI.CRect(posX+155,posY+216,30,30,CsGUI.UIRelative.AllRelative),commonData.diamondIcon);
		}
		else if(next <= data.MaxSkillLv)
		{
			GUI.DrawTexture(CsGUI.CRect(posX+10,posY+148,30,30,CsGUI.UIRelative.AllRelative),data.UseGold(next)?commonData.goldIcon:commonData.diamondIcon);
			GUI.Label(CsGUI.CRect(posX+45,posY+150,100,30,CsGUI.UIRelative.AllRelative),data.GetUpgradePrice(next).ToString(),commonData.goldPriceStyle);
		}
		
		if(owned == null)
		{
			// The Buy button is hidden while the first level is locked; a bought skill starts at
			// level 1.
			if(!locked && GUI.Button(CsGUI.CRect(posX+60,posY+200,120,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript(0),commonData.buyItemStyle))
			{
				Event.current.Use();
				commonData.UpgradeSkill(data, 1);
			}
			// An unowned skill gets no Equip or Upgrade button.
			return;
		}
		
		// Equip is greyed out while the skill sits in a slot, Upgrade at the top level.
		GUI.enabled = System.Array.IndexOf(PlayerStoreData.Instance.SelectedChar.outfit.currentSkill, data.SkillID) < 0;
		if(GUI.Button(CsGUI.CRect(posX+13,posY+200,110,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript(1),commonData.operateItemStyle))
		{
			Event.current.Use();
			commonData.EquipSkill(data.SkillID);
		}
		GUI.enabled = next <= data.MaxSkillLv;
		if(!locked && GUI.Button(CsGUI.CRect(posX+125,posY+200,110,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript(2),commonData.operateItemStyle))
		{
			Event.current.Use();
			commonData.UpgradeSkill(data, next);
		}
		// Restores GUI.enabled so controls drawn after this box are not greyed out.
		GUI.enabled = true;
	}
}
