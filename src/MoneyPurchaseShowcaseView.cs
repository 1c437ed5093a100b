/*
 * Draws one purchasable currency-pack card for a sliding panel: a frame, a price button, the pack
 * image and the gained amount. The constructor takes the amount from the diamond or gold table at
 * the commodity index. OnDrawView runs on each GUI pass, and a click while buttonActive is true
 * logs the choice and passes the index and currency type to the owning panel.
 */
using UnityEngine;
using System;
using GameSpace;

public class MoneyPurchaseShowcaseView : ITouchSlidePanelView
{
	public MoneyPurchasePanel commonData;
	public Texture2D			texView;
	public float				gainedMoney;
	public float				paidMoney;
	private bool				buyDiamond;
	private int                 commodityIndex;
	/// <summary>
	/// Multiplies the 156x259 base card size; for example, Width is CX(156 * 1.34) = CX(209.04).
	/// </summary>
	private float scale = 1.34f;
	public MoneyPurchaseShowcaseView( MoneyPurchasePanel panel, Texture2D texView, float paid, int commodityIndex, bool buyDiamond)
	{
		commonData = panel;
		this.texView = texView;
		paidMoney = paid;
		if (buyDiamond)
		{
			gainedMoney = CsConst.CommodityDiamondNum [commodityIndex];
		}
		else
		{
			gainedMoney = CsConst.CommodityGoldNum [commodityIndex];
		}
        this.buyDiamond = buyDiamond;
        this.commodityIndex = commodityIndex;
	}

	public float Width 
	{
		get
		{
			return CsGUI.CX (156 * scale);
		}
	}

	public float Height 
	{
		get
		{
			return CsGUI.CY (259 * scale);
		}
	}
    	
	public void OnDrawView(float startX, float startY, bool buttonActive = true)
	{
		// Dividing by XRate converts the screen start into the base units that CRect expects with
		// AllRelative.
		float xPos = startX / CsGUI.XRate;
		float width = 156 * scale;
		float height = 259 * scale;

		GUI.DrawTexture( CsGUI.CRect( xPos, 0, width, height , UIRelative.AllRelative), commonData.texPurchaseFrame );
		// The button is drawn even when buttonActive is false, and only the click is ignored; the
		// price is formatted as currency for the panel's culture.
		if( GUI.Button( CsGUI.CRect( xPos + 46, 300f, 92 * scale, 33 * scale, UIRelative.AllRelative), paidMoney.ToString("c", commonData.country), commonData.buyButtonStyle) && buttonActive ) 
		{
            Debug.Log("button click " + buttonActive);

            Debug.Log("当前购买是否钻石：" + buyDiamond);
            if (buyDiamond)
            {
                CommonFunction.gamePointHandle(GameSpace.GamePointState.BUY_DIAMOND_COUNT_LIST, commodityIndex.ToString());
            }
            else
            {
                CommonFunction.gamePointHandle(GameSpace.GamePointState.BUY_GOLD_COUNT_LIST, commodityIndex.ToString());
            }
            
			// Clears the global buy type before the panel starts the purchase.
			GameData.buyTypeGlobal = BuyType.Null;
			commonData.OnAttemptBuyDiamond (commodityIndex, buyDiamond);
		}

		//此方法参数依次为水平位置，垂直位置，图片水平宽度，图片垂直高度，控件绝对或相对坐标
		Rect posRect = CsGUI.CRect( xPos + 88 - texView.width * 0.25f, 150 - texView.height * 0.25f , texView.width * 1f, texView.height * 1f, UIRelative.AllRelative);
		GUI.DrawTexture( posRect, texView );

		if( buyDiamond )
		{
			// N0 adds group separators and drops decimals, so 1200 shows as "X1,200" under a
			// culture that uses commas.
			GUI.Label( CsGUI.CRect( xPos, 30, width, 45, UIRelative.AllRelative), "X" + String.Format("{0:N0}", gainedMoney), commonData.gainStyle);
		}
		else
		{
			GUI.Label( CsGUI.CRect( xPos, 30, width, 45, UIRelative.AllRelative), "X" + String.Format("{0:N0}", gainedMoney), commonData.gainStyle);
		}
	}
}
