using System.Collections.Generic;
using UnityEngine;
using WowPackage;

namespace GameSpace
{
    /// <summary>
    /// Helpers the screens share: notices, analytics points, purchases, the main player and the hero preview.
    /// </summary>
    public static class CommonFunction
    {
        /// <summary>The waiting mask shown while a payment is asked for.</summary>
        private static GameObject payLock;
        /// <summary>The hero model shown on the menus.</summary>
        private static GameObject previewRole;

        /// <summary>
        /// Analytics only.
        /// </summary>
        public static void gamePointHandle(GamePointState state, string detail = null)
        {
            Debug.Log("GamePoint " + state + (detail == null ? "" : " " + detail));
        }

        public static void pushMessage(string text)
        {
            Debug.Log("Message: " + text);
        }

        public static void ShowSuccess(string text)
        {
            Debug.Log("Success: " + text);
        }

        public static void showMoneyPurchasePanel(bool isDiamond)
        {
            MoneyPurchasePanel panel = GetMoneyPurchasePanel();
            if (isDiamond)
            {
                panel.ShowBuyDiamond();
            }
            else
            {
                panel.ShowBuyGold();
            }
        }

        /// <summary>
        /// Charges the first pack that holds at least amount (else the biggest) with no browsing.
        /// </summary>
        public static void buyMoney(bool isDiamond, int amount)
        {
            int[] packs = isDiamond ? CsConst.CommodityDiamondNum : CsConst.CommodityGoldNum;
            int index = packs.Length - 1;
            for (int i = 0; i < packs.Length; i++)
            {
                if (packs[i] >= amount)
                {
                    index = i;
                    break;
                }
            }
            MoneyPurchasePanel panel = GetMoneyPurchasePanel();
            panel.checkInitPayMethod();
            panelLock();
            panel.OnAttemptBuyDiamond(index, isDiamond);
        }

        /// <summary>
        /// A purchase other than a currency pack, by its charge code.
        /// </summary>
        public static void zhiFuOther(string payID)
        {
            if (GameData.moneyPurchasePanel == null)
            {
                Debug.Log("zhiFuOther " + payID + ": no purchase panel");
                return;
            }
            GameData.moneyPurchasePanel.checkInitPayMethod();
            panelLock();
            GameData.moneyPurchasePanel.OnAttemptBuyOther(payID);
        }

        /// <summary>
        /// Resumes what the currency purchase was started for.
        /// </summary>
        public static void afterBuyMoney()
        {
            BuyType type = GameData.buyTypeGlobal;
            GameData.buyTypeGlobal = BuyType.Null;
            switch (type)
            {
                case BuyType.LolitaGift:
                    GameData.eventHandleFunction.BuyLolitaGiftPanel();
                    break;
                case BuyType.WenNiGift:
                    GameData.eventHandleFunction.BuyWenNiGiftPanel();
                    break;
                case BuyType.Weapon:
                    GameData.seHandle.LevelTaskBuyItem();
                    break;
                case BuyType.XuanGuanTuiJianGun:
                    GameData.seHandle.buyXuanGuanTuiJianGun();
                    break;
                case BuyType.BuyTryOutGun:
                    GameData.overlayPanelGUI.buyTryOutGun();
                    break;
            }
        }

        /// <summary>
        /// Removes the waiting mask once the payment is answered.
        /// </summary>
        public static void panelUnLock()
        {
            if (payLock != null)
            {
                Object.Destroy(payLock);
                payLock = null;
            }
        }

        private static void panelLock()
        {
            GameObject prefab = Resources.Load("FunctionPanel/Loading") as GameObject;
            if (prefab == null || payLock != null)
            {
                return;
            }
            payLock = (GameObject)Object.Instantiate(prefab);
            payLock.GetComponent<LoadingAnimation>().isPay = true;
            payLock.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        }

        /// <summary>
        /// The scene's purchase panel, or one from the not-enough-token prefab when none is alive.
        /// </summary>
        private static MoneyPurchasePanel GetMoneyPurchasePanel()
        {
            if (GameData.moneyPurchasePanel == null)
            {
                GameObject panel = (GameObject)Object.Instantiate(Resources.Load("FunctionPanel/NotEnoughTokenPanel"));
                panel.transform.parent = GameObject.Find("FunctionPanelParent").transform;
                GameData.moneyPurchasePanel = panel.GetComponentInChildren<MoneyPurchasePanel>();
            }
            return GameData.moneyPurchasePanel;
        }

        /// <summary>
        /// Makes recharge prize index claimable.
        /// </summary>
        public static void getChongZhiGift(int index)
        {
            PlayerStoreData.Instance.PrizeHaveOrNo[index] = true;
            PlayerStoreData.Instance.SaveData();
        }

        /// <summary>
        /// The first active "Player", or with includeInactive and none active the first inactive one.
        /// </summary>
        public static GameObject getMainPlayer(bool includeInactive)
        {
            GameObject[] players = FindTag.instance.finds("Player", includeInactive);
            foreach (GameObject player in players)
            {
                if (player.activeInHierarchy)
                {
                    return player;
                }
            }
            return players.Length > 0 ? players[0] : null;
        }

        public static List<PlayerController> getDeadPlayer()
        {
            List<PlayerController> dead = new List<PlayerController>();
            foreach (GameObject player in FindTag.instance.finds("Player", false))
            {
                PlayerController controller = player.GetComponent<PlayerController>();
                if (controller != null && controller.isDead)
                {
                    dead.Add(controller);
                }
            }
            return dead;
        }

        /// <summary>
        /// True on the first check of a new day, and all that day until an endless run is played.
        /// </summary>
        public static bool CheckFirstTimeToday()
        {
            string today = NetTime.NTPTimeClient.GetInternetTime().Date.ToString("yyyy-MM-dd");
            if (PlayerPrefs.GetString("LastCheckedDay") != today)
            {
                PlayerPrefs.SetString("LastCheckedDay", today);
                return true;
            }
            return PlayerStoreData.Instance.EndlessTimesToday == 0;
        }

        public static void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

        /// <summary>
        /// Shows the hero holding that gun on the menus, in place of the last one shown.
        /// </summary>
        public static void ShowRenderTextureRole(int charID, int gunID, bool show)
        {
            HideRenderTextureRole();
            WeaponData weapon = StaticGameData.GetWeaponData(gunID);
            previewRole = CharacterModelManager.CreateNewCharacter(PlayerStoreData.Instance.charData[charID - 1].charName + "-" + weapon.weaponType, weapon);
            previewRole.tag = "Untagged";
            previewRole.isStatic = true;
            previewRole.SetActive(show);
        }

        public static void HideRenderTextureRole()
        {
            if (previewRole != null)
            {
                Object.Destroy(previewRole);
                previewRole = null;
            }
        }

        /// <summary>
        /// The selected hero's first gun on sale, not owned, stronger than the equipped one at its grade and locked at
        /// most 5 levels above the player; null when none is.
        /// </summary>
        public static WeaponData ShowTuiJianWeapon()
        {
            PlayerStoreData store = PlayerStoreData.Instance;
            CharacterArmData current = store.GetGun(store.SelectedChar.outfit.currentGunID);
            foreach (WeaponData item in StaticGameData.GetCharacterWeaponData(GlobalPlayerInfo.Instance.SelectedCharID))
            {
                if (item.onSale != 0 && !store.HasGun(item.id)
                    && item.power[0] > StaticGameData.GetWeaponData(current.id).power[current.grade]
                    && item.LevelLock - store.Level <= 5)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the ranking server for the nickname registered under this device's id (empty when none is).
        /// </summary>
        public static void getUserNickName()
        {
            PlayerStoreData.Instance.nickName = RankServer.GetName(SystemInfo.deviceUniqueIdentifier);
        }
    }
}
