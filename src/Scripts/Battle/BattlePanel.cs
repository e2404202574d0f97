/*
 * Fills the battle panel's two info views with the player and the current opponent, which is null
 * until one is found.
 */
using UnityEngine;

public class BattlePanel : MonoBehaviour {

  [SerializeField]
  private BattlePlayerInfoView selfPlayerInfo;
  [SerializeField]
  private BattlePlayerInfoView enemyPlayerInfo;

  public void Init() {
    selfPlayerInfo.UpdateInfo(Player.Instance.GetInfo());
    enemyPlayerInfo.UpdateInfo(BattleController.GetInstance().GetOpponent());
  }
}
