/*
 * Shows one cat slot of a battle team: a cat picture, or an "add" placeholder when the slot is
 * empty. A click records this slot's ID as the selected position and opens the team choice panel.
 */
using CatMenu;
using UnityEngine;
using UnityEngine.UI;

public class BattleCatElement : MonoBehaviour {

  [SerializeField]
  private Button addCatButton;
  [SerializeField]
  private Image catImage;

  private PlayerType playerType;
  public int ID;

  private void Awake() {
    addCatButton.onClick.AddListener(OnClickHandler);
  }

  public void Init(PlayerType type) {
    playerType = type;
  }

  /// <summary>
  /// An ID of 0 means an empty slot. The placeholder depends on the type given to Init, so Init
  /// must run before Show.
  /// </summary>
  public void Show(int catID) {
    if (catID == 0) {
      catImage.sprite = (playerType == PlayerType.ENEMY) ? StaticData.UIImages["add_enemy_cat"] : StaticData.UIImages["add_battle_cat"];
    } else {
      catImage.sprite = StaticData.CatImages[catID];
    }
  }

  public void SetDefault()
  {
    if (playerType == PlayerType.ENEMY) {
      catImage.sprite = (playerType == PlayerType.ENEMY) ? StaticData.UIImages["add_enemy_cat"] : StaticData.UIImages["add_battle_cat"];
    }
  }

  private void OnClickHandler() {
    StaticData.gameInfo.currentSelectedCatPos = ID;
    BattleViewController.GetInstance().ShowTeamChoosePanel();
  }
}
