/*
 * Shows one side of a battle: name, icon, total team strength and a row of cat slots. With no
 * player info it shows empty fields and placeholders instead.
 */
using CatMenu;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BattlePlayerInfoView : MonoBehaviour {

  [SerializeField]
  private BattleCatElement[] playerCatTeam;
  [SerializeField]
  private Text playerNameLabel;
  [SerializeField]
  private Image playerIconImage;
  [SerializeField]
  private Text playerTeamStrengthLabel;
  public PlayerType playerType;

  // Use this for initialization
  private void Awake() {
    // Slots learn their side here, before any Show call, so empty slots pick the matching
    // placeholder.
    for (int i = 0; i < playerCatTeam.Length; i++) {
      playerCatTeam[i].Init(playerType);
    }
  }

  public void UpdateInfo(PlayerInfo info) {
    if (info != null) {
      playerNameLabel.text = info.name.ToString();
      playerIconImage.sprite = StaticData.PlayerIconImages[info.sex];
      playerTeamStrengthLabel.text = info.pvpTeam.Sum(x => x.strength).ToString();

      for (int i = 0; i < playerCatTeam.Length; i++) {
        // Slot i shows team cat i. Slots past the team size make the indexer throw and fall back
        // to the placeholder, e.g. a two-cat team on three slots leaves the third slot empty.
        try {
          playerCatTeam[i].Show(info.pvpTeam[i].id);
        }
        catch (Exception) {
          playerCatTeam[i].Show(0);
        }
      }
    } else {
      for (int j = 0; j < playerCatTeam.Length; j++) {
        playerCatTeam[j].Show(0);
      }

      playerNameLabel.text = string.Empty;
      playerTeamStrengthLabel.text = string.Empty;
      playerIconImage.sprite = StaticData.PlayerIconImages[PlayerSex.NONE];
    }
  }

  public void SetDefault() {
    for (int i = 0; i < playerCatTeam.Length; i++) {
      playerCatTeam[i].Show(0);
    }

    playerNameLabel.text = string.Empty;
    playerTeamStrengthLabel.text = string.Empty;
    playerIconImage.sprite = StaticData.UIImages[PlayerSex.NONE.ToString()];
  }
}
