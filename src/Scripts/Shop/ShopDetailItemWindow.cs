/*
 * Fills the shop item detail dialog for one button index, mapped to a purchase id through
 * StaticData.PurchasesId, and buys that item when the buy button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopDetailItemWindow : MonoBehaviour {

  [SerializeField]
  private Image itemImage;
  [SerializeField]
  private Image coinsIcon;
  [SerializeField]
  private Text itemDetailText;
  [SerializeField]
  private Text itemCostText;

  private int mCurrentId;

  public void Init(int itemId) {
    mCurrentId = itemId;
    itemDetailText.text = Localizator.GetTextValue(StaticData.PurchasesId[mCurrentId]);
    itemImage.sprite = StaticData.ShopItemImages[StaticData.PurchasesId[mCurrentId]];

    var itemType = StaticData.PurchaseItemInfo[StaticData.PurchasesId[mCurrentId]].costType;
    // Coin items show their coin cost with the coin icon; every other cost type shows the store's
    // localized price without it.
    if (itemType == CostType.COINS) {
      itemCostText.text = StaticData.PurchaseItemInfo[StaticData.PurchasesId[mCurrentId]].cost.ToString();
      coinsIcon.gameObject.SetActive(true);
    } else {
      itemCostText.text = Dordevel.Purchasing.Purchaser.GetInsance().GetProductLocalizedPriceByID(StaticData.PurchasesId[mCurrentId]);
      coinsIcon.gameObject.SetActive(false);
    }
  }

  public void HandleBuyButtonClick() {
    ShopController.GetInstance().MakePurchase(StaticData.PurchasesId[mCurrentId]);
  }
}
