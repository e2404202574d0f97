/*
 * Carries out shop purchases by cost type. Coin items are paid from the player's encoded balance,
 * real-money items go to Purchaser, and action items start the free coins ad flow. Rewards, the UI
 * refresh, saving and analytics happen in HandleSuccessPurchase. The class also grants free coins
 * and wool balls.
 */
using System.Collections.Generic;
using CatMenu;
using Game;
using Parse;
using UnityEngine;
using Dordevel.Purchasing;

public class ShopController : MonoBehaviour
{
    private static ShopController _instance;

    private void Awake()
    {
        if (_instance == null) {
            _instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    public static ShopController GetInstance()
    {
        return _instance;
    }

    public void MakePurchase(string id)
    {
        PurchaseInfo itemPurchase = StaticData.PurchaseItemInfo[id];
        if (itemPurchase.costType == CostType.COINS) {
            // покупаем за монетки
            int money = System.Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().money));
            if (money >= itemPurchase.cost) {
                money -= itemPurchase.cost;
                Player.Instance.GetInfo().money = Base64Xor.Encode(money.ToString());

                HandleSuccessPurchase(id);
            } else {
                PlayerMenuViewController.GetInstance().ShowNotEnoughMoneyDialog();
            }
        } else if (itemPurchase.costType == CostType.MONEY) {
            // The reward is not granted in this branch; HandleSuccessPurchase does that for the
            // given id.
            Purchaser.GetInsance().BuyProductID(id);
        } else if (itemPurchase.costType == CostType.ACTION) {
            PlayerMenuViewController.GetInstance().GetFreeCoinsButtonClick();
        }
    }

    public void HandleSuccessPurchase(string id)
    {
        PurchaseInfo itemPurchase = StaticData.PurchaseItemInfo[id];
        itemPurchase.GetReward();

        // The menu controller may be absent, so the labels are refreshed only if one exists.
        if (PlayerMenuViewController.GetInstance() != null) {
            PlayerMenuViewController.GetInstance().UpdatePlayerInfo();
        }
        StaticData.SaveData();

        string logName = _define.purchaseSucKey;
        Dictionary<string, object> values = new Dictionary<string, object> {
                { _define.itemTypeKey, itemPurchase.type },
                { id, true}
            };

        // идет логирование
        Analytics.LogEvent(logName, values);
    }

    public void RestorePurchases()
    {
        Purchaser.GetInsance().RestorePurchases();
    }

    public void HandleFailedPurchase(string id)
    {
        PurchaseInfo checkConsumable = StaticData.PurchaseItemInfo[id];
    }

    public void GetFreeCoins()
    {
        int money = System.Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().money));
        // Adds _define.freeMoneyReward to the balance and saves right away.
        money += _define.freeMoneyReward;
        Player.Instance.GetInfo().money = Base64Xor.Encode(money.ToString());

        StaticData.SaveData();
    }

    public void GetFreeBalls()
    {
        // Adds 5 wool balls to the encoded count, and resumes the game if a GameController exists.
        int freeBallCount = System.Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[BallType.WOOL]));
        freeBallCount += 5;
        Player.Instance.GetInfo().playerBalls[BallType.WOOL] = Base64Xor.Encode(freeBallCount.ToString());

        if (GameController.GetInstance() != null) {
            GameController.GetInstance().Resume();
        }

        StaticData.SaveData();
    }
}
