/*
 * Draws a column of one or two weapon shop boxes for a touch-slide panel: the upper box at y -3
 * and an optional lower box at y 262. Each constructor sets up two-slot arrays, LoadTexture fills
 * in the textures for non-null slots, and OnDrawView calls DrawWeaponSellBox once per slot. Each
 * box reads the selection from commonData (a ShopGUI) and ownership, level and currency from
 * PlayerStoreData. It then shows one of three things: a locked state with a level requirement and
 * an early-purchase button, equip and upgrade buttons for a gun the player owns, or a price and
 * buy button. Buying is handed to commonData, while upgrading happens right here: gold is
 * deducted, the grade goes up and the data is saved.
 */
using UnityEngine;
using GameSpace;

public class GunShowcaseView : ITouchSlidePanelView
{
	public ShopGUI commonData;
	/// <summary>
	/// Index 0 is the upper box and index 1 the lower box; slot 1 may be null.
	/// </summary>
	Texture2D[] weaponTex;
	WeaponData[] weaponData;
	
	public GunShowcaseView(WeaponData up, WeaponData down){
		weaponTex = new Texture2D[2];
		weaponData = new WeaponData[2];
		weaponData[0] = up;
		weaponData[1] = down;
	}
	
	public GunShowcaseView(WeaponData up){
		weaponTex = new Texture2D[2];
		weaponData = new WeaponData[2];
		weaponData[0] = up;
		weaponData[1] = null;
	}
	
	public float Width {get {return CsGUI.CX(260);}}
	/// <summary>
	/// Width is scaled with CsGUI.CX, but Height is a fixed 400.
	/// </summary>
	public float Height {get{return 400;}}	
	
	public void LoadTexture()
	{
		if(weaponData[0] != null)
		{
			weaponTex[0] = Resources.Load("Texture/Shop/bg_" + weaponData[0].modelName,typeof(Texture2D)) as Texture2D;
		}
		
		if(weaponData[1] != null)
		{
			weaponTex[1] = Resources.Load("Texture/Shop/bg_" + weaponData[1].modelName,typeof(Texture2D)) as Texture2D;
		}
		
	}	
	
	
	public void OnDrawView(float startX,float startY,bool buttonActive=true)
	{
		float posX = startX/CsGUI.XRate;
		
		// Slot 0 is always drawn, and DrawWeaponSellBox dereferences weaponData[i] without a
		// check, so the upper weapon passed to either constructor must not be null.
		DrawWeaponSellBox(posX,-3,0,buttonActive);
		
		if(weaponData[1] != null)
		{
			DrawWeaponSellBox(posX,262,1,buttonActive);
		}
		
	}
	
	
	
	void DrawWeaponSellBox(float posX,float posY,int i,bool buttonActive)
	{
		// Returns before anything is drawn, so the box stays empty for a gun the player can't use.
		bool canUse = PlayerStoreData.Instance.CanUseGun(weaponData[i].id);
		if(!canUse)
			return;
		
		//武器边框
		GUI.DrawTexture(CsGUI.CRect(posX,posY,262,265,CsGUI.UIRelative.AllRelative),commonData.weaponFrame);
		//武器图片
		GUI.DrawTexture(CsGUI.CRect(posX,posY,250,180,CsGUI.UIRelative.AllRelative),weaponTex[i]);
		
		//武器等级
		for(int gradeIndex = 0;gradeIndex<weaponData[i].starGrade;gradeIndex++)
		{
			// Draws one star per starGrade, spaced 30 units apart. For example, starGrade 3 puts
			// stars at posX+0, +30 and +60.
			GUI.DrawTexture(CsGUI.CRect(posX+gradeIndex*30,posY+10,31,30,CsGUI.UIRelative.AllRelative),commonData.gradeIcon);
		}
		
		// When zhuanshu is 1, a badge is drawn in the box's upper-right area.
		if(weaponData[i].zhuanshu == 1)
		{
			GUI.DrawTexture(CsGUI.CRect(posX+158,posY+2,91,50,CsGUI.UIRelative.AllRelative),commonData.zhuanShuIcon);
		}
		
		//是否已经选择
		if(commonData.selectedGunID == weaponData[i].id)
		{
			GUI.DrawTexture(CsGUI.CRect(posX + 2,posY+1,246,192,CsGUI.UIRelative.AllRelative),commonData.selectedFrame);	
		}
		
		//选择按钮
		if(GUI.Button(CsGUI.CRect(posX,posY,250,180,CsGUI.UIRelative.AllRelative),string.Empty,"btnWeaponPreview") && commonData.selectedGunID != weaponData[i].id)
		{
			// Counts the press as a tap only if the first touch moved less than 10 units
			// horizontally this frame, so swiping the slide panel does not change the selection.
			if(Mathf.Abs(Input.touches[0].deltaPosition.x)<10)
			{
				if(canUse)
					commonData.ChangeGun(weaponData[i]);
				commonData.selectedGunID = weaponData[i].id;
			}
		}
		
		//是否达到相应的等级门槛
		if(weaponData[i].LevelLock > PlayerStoreData.Instance.MaxLevel && canUse && PlayerStoreData.Instance.GetGun(weaponData[i].id) == null)
		{
			// This is the locked branch: the level lock is above the player's MaxLevel and the gun
			// is not owned yet.
			GUI.DrawTexture(CsGUI.CRect(posX+85,posY+45,91,113,CsGUI.UIRelative.AllRelative),commonData.lockIcon);
			// The label is the NeedLevel text followed by the required level number; clicking it
			// calls commonData.NotReachLevelAquire.
			if(GUI.Button(CsGUI.CRect(posX+8,posY+202,138,60,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript("NeedLevel")+weaponData[i].LevelLock,commonData.operateItemStyleL))
			{
				commonData.NotReachLevelAquire();
			}
			
			//提前购买
			if(GUI.Button(CsGUI.CRect(posX+145,posY+200,95,65,CsGUI.UIRelative.AllRelative),"       " + weaponData[i].ignoreLvPrice.ToString(),commonData.buyItemIgnoreLevelStyle))
			{
				// Marks the current event as used so that GUI controls handled later in this frame
				// don't also react to the same click.
				Event.current.Use();
				
				if(canUse)
					commonData.buyGunIgnoreLevel(weaponData[i]);
				else
					commonData.OnUseInvalideGun(GetRecommendCharID(weaponData[i].id));
			}
			// Drawn after the button so the diamond icon sits on top of the blank room left by the
			// leading spaces in the button label.
			GUI.DrawTexture(CsGUI.CRect(posX+155,posY+216,30,30,CsGUI.UIRelative.AllRelative),commonData.diamondIcon);
		}
		else
		{
			// A non-null record means the player owns the gun, which gives equip and upgrade
			// buttons; otherwise the price and buy button are shown.
			CharacterArmData characterArmData = PlayerStoreData.Instance.GetGun(weaponData[i].id);
			
			if(characterArmData != null)
			{
				int gradeIndex = characterArmData.grade;
				
				// The equip button is disabled when this gun is already the selected character's
				// current gun.
				if(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID == weaponData[i].id)
					GUI.enabled = false;
				if(GUI.Button(CsGUI.CRect(posX+13,posY+200,110,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript(1),commonData.operateItemStyle))//装备
				{	
					Event.current.Use();
					if(canUse)
					{
						commonData.PlayButtonSound(commonData.adiSuitup);
						commonData.ChangeGun(weaponData[i]);
						commonData.selectedGunID = weaponData[i].id;
						// Besides ChangeGun, the character's outfit currentGunID is written
						// directly, which also disables this button on later draws.
						PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weaponData[i].id;
					}
					else
					{
						commonData.OnUseInvalideGun(GetRecommendCharID(weaponData[i].id));
					}
				}
				GUI.enabled = true;
				// grade starts at zero but is shown plus one, so grade 0 reads "Level:1".
				GUI.Label(CsGUI.CRect(posX + 165,posY+150,100,30,CsGUI.UIRelative.AllRelative),"Level:" + (gradeIndex+1),commonData.goldPriceStyle);
				// Grade 6 is treated as the top level. No upgrade cost is drawn, and GUI.enabled
				// stays false, so the upgrade button below is disabled.
				if(characterArmData.grade == 6)
				{
					GUI.enabled = false;
				}
				else
				{
					GUI.DrawTexture(CsGUI.CRect(posX+10,posY+148,30,30,CsGUI.UIRelative.AllRelative),commonData.goldIcon);
					GUI.Label(CsGUI.CRect(posX+45,posY+150,100,30,CsGUI.UIRelative.AllRelative),weaponData[i].GetUpgradeGold(characterArmData.grade).ToString(),commonData.goldPriceStyle);
				}
				
				if(GUI.Button(CsGUI.CRect(posX+125,posY+200,110,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript(2),commonData.operateItemStyle))//升级
				{
					Debug.Log("升级武器~~~~");
					Event.current.Use();
					// gradeIndex still equals characterArmData.grade here, so the check and the
					// deduction use the same cost.
					if(PlayerStoreData.Instance.Gold >= weaponData[i].GetUpgradeGold(gradeIndex))
					{
						// Records the spend as a "#"-separated string: the amount, an upgrade tag
						// with the modelName, and the currency.
						CommonFunction.gamePointHandle(GameSpace.GamePointState.CONSUME_RECORD_LIST,
						                               weaponData[i].GetUpgradeGold(gradeIndex)+"#升级武器"+weaponData[i].modelName+"#金币"); 
						commonData.PlayButtonSound(commonData.adiWeaponUpgrade);
						// Takes at least 1 gold even when GetUpgradeGold returns 0 or less; a cost
						// of 0 still removes 1.
						PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponData[i].GetUpgradeGold(characterArmData.grade));
						characterArmData.grade++;
						//武器升级
						Counter.OnWeaponLvlup();
						GuideManager.Instance.OnUpgradeGun();
						CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
						// Saves after grade++ so the new grade is persisted together with the gold
						// deduction.
						PlayerStoreData.Instance.SaveData();	
					}
					else
					{
						// In these shop views, true is passed for a gold shortfall and false for a
						// diamond one.
						commonData.ShowNotEnoughMoneyBroad(true);
					}
				}
				GUI.enabled = true;
			}
			else
			{
				// payType 0 selects the gold icon and gold price style; any other value selects
				// the diamond ones.
				GUI.DrawTexture(
					CsGUI.CRect(posX+10,posY+148,30,30,CsGUI.UIRelative.AllRelative),
					weaponData[i].payType == 0?commonData.goldIcon:commonData.diamondIcon);
				GUI.Label(
					CsGUI.CRect(posX+45,posY+150,100,30,CsGUI.UIRelative.AllRelative),
					weaponData[i].Price.ToString(),weaponData[i].payType == 0?commonData.goldPriceStyle:commonData.diamondPriceStyle);
				
				if(GUI.Button(CsGUI.CRect(posX+60,posY+200,120,65,CsGUI.UIRelative.AllRelative),commonData.scripts.GetScript(0),commonData.buyItemStyle))//购买
				{
					Event.current.Use();
					if(canUse)
					{
						commonData.BuyGun(weaponData[i]);
					}
					else
						commonData.OnUseInvalideGun(GetRecommendCharID(weaponData[i].id));
				}	
			}
			
		}
		// Turns GUI enabled back on after the branches above, which may have left it off.
		GUI.enabled = true;
		//未开放的武器的遮挡板和文字提示
		if(!canUse)
		{
			// Draws a mask over the box, followed by text naming the character that
			// GetRecommendCharID picks for this weapon.
			GUI.Label(CsGUI.CRect(posX+2,posY+1,246,192,CsGUI.UIRelative.AllRelative),string.Empty,"btnMask");
			string charName = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("CharName"+GetRecommendCharID(weaponData[i].id));	
			GUI.Label(CsGUI.CRect(posX,posY,250,180,CsGUI.UIRelative.AllRelative),
				charName + StaticGameScripts.GetSceneScript("Shop").GetScript("CanUse"),commonData.canUseAlterStyle);
		}
	}
	
	/// <summary>
	/// Moves the origin by (110, 154) and draws a fixed "level:6" label 80 units to the right of
	/// that point.
	/// </summary>
	void drawProgresing(float posX,float posY,int grad)
	{
		posX += 110;
		posY += 154;
		GUI.Label(CsGUI.CRect(posX+80,posY,50,26,CsGUI.UIRelative.AllRelative),"level:6"); 
	}
	
	int GetRecommendCharID(int weaponID)
	{
		// Picks a character ID from the weapon ID's tens group. For example, 53 / 10 = 5 gives 4;
		// group 2 and any group not listed fall to the default of 1.
		switch(weaponID/10)
		{
			case 0:
				return 1;
			case 1:
				return 2;
			case 3:
				return 2;
			case 4:
				return 2;
			case 5:
				return 4;
			case 6:
				return 3;
			default:
				return 1;
		}
	}
	
	
}
