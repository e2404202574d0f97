/*
 * Runs a PvP round as a small state machine. BeginPreparing resets to PREPARING, and
 * CheckFoFightAvailability moves to FIND once the team has three cats. FindOpponent asks the cloud
 * for a player of similar strength, and the coroutine then sets READY. DoBattle spends one battle
 * and starts the animation, and OnBattleEnded rolls the result. Team strength is computed as the
 * sum of each cat's strength; the battle counts and the selected slot live in StaticData, shared
 * with the view classes.
 */
using CatMenu;
using Game;
using Parse;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleController : MonoBehaviour {

  private static BattleController _instance;
  [SerializeField]
  private BattleView fightView;

  private RewardInfo playerBaseReward;
  private PlayerInfo currEnemyInfo;

  private int pvpTeamSize = 3;

  public BattlePhase state  {
    get;
    private set;
  }

  /// <summary>
  /// The first instance becomes the singleton returned by GetInstance; any later one destroys its
  /// own object.
  /// </summary>
  private void Awake() {
    if (_instance == null) {
      _instance = this;
    } else {
      Destroy(gameObject);
    }
  }

  private void Start() {
    BeginPreparing();
  }

  public static BattleController GetInstance() {
    return _instance;
  }

  public void FindOpponent() {
    BattleViewController.GetInstance().ShowProgressDialog(true);
    // The search window is 30% either side of the player's strength, e.g. 100 gives 70 to 130.
    int playerStrenght = Player.Instance.GetInfo().pvpTeam.Sum(x => x.strength);
    int totalStrengthLow = playerStrenght - Mathf.RoundToInt(0.3f * playerStrenght);
    int totalStrengthHigh = playerStrenght + Mathf.RoundToInt(0.3f * playerStrenght);

    CloudBattleDataKeeper.GetEnemyInfo(totalStrengthLow, totalStrengthHigh, (result) => {
      StartCoroutine(GetInfoAboutEnemyFromCloud(result));
    });
  }

  public PlayerInfo GetOpponent() {
    return this.currEnemyInfo;
  }

  public void BeginPreparing() {
    // With no battles left (zero or below) the count is reset to 0, the map is flagged to start
    // the PvP timer and the Map scene loads. Data is saved in both branches.
    if (StaticData.gameInfo.pvpBattlesCount > 0) {
      state = BattlePhase.PREPARING;
      currEnemyInfo = null;
      BattleViewController.GetInstance().ShowBattlePanel();
      BattleViewController.GetInstance().UpdateMainButtonText(Localizator.GetTextValue("pvp_find"));
      fightView.SetDefault();
    } else {
      StaticData.gameInfo.pvpBattlesCount = 0;
      StaticData.isPvPTimerNeedActivate = true;
      SceneManager.LoadScene("Map");
    }

    StaticData.SaveData();
  }

  public void DoBattle() {
    StaticData.gameInfo.pvpBattlesCount--;
    state = BattlePhase.BATTLE;
    Analytics.LogEvent(_define.pvpBattleBeginned, null);
    fightView.Run();
  }

  public void OnBattleEnded() {
    int playerStrenght = Player.Instance.GetInfo().pvpTeam.Sum(x => x.strength);
    int enemyStrenght = currEnemyInfo.pvpTeam.Sum(x => x.strength);

    // Free battles are used up first and each one is a win; after that the roll decides.
    if (StaticData.gameInfo.pvpFreeBattlesCount <= 0) {
      int rnd = 0;
      // Integer Random.Range excludes its upper bound, so the win chance is player/(player+enemy).
      // Player 60 against enemy 40 draws from -40..59, and 60 of those 100 values win, which is
      // 60%. A win pays enemy strength / 4 coins, so 40 gives 10. A win by the weaker side is
      // logged as badRandom.
      rnd = UnityEngine.Random.Range(-enemyStrenght, playerStrenght);
      if (rnd >= 0) {
        if (playerStrenght < enemyStrenght) {
          Analytics.LogEvent(_define.badRandom, null);
        }
        PlayerWin(enemyStrenght / 4);
      } else {
        if (enemyStrenght < playerStrenght) {
          Analytics.LogEvent(_define.badRandom, null);
        }
        PlayerLose();
      }
    }
    else {
      StaticData.gameInfo.pvpFreeBattlesCount--;
      PlayerWin(enemyStrenght / 4);
    }
  }

  private void PlayerWin(int winCoinsCount) {
    Analytics.LogEvent(_define.pvpBattleEnded, new Dictionary<string, object> {
        { _define.pvpResult, true }
      });

    playerBaseReward = new CountableItemRewardInfo(PurchaseType.COINS, winCoinsCount);
    BattleViewController.GetInstance().ShowWinnerDialog(playerBaseReward, IsAdditionalReward());
  }

  private void PlayerLose() {
    Analytics.LogEvent(_define.pvpBattleEnded, new Dictionary<string, object> {
        { _define.pvpResult, false }
      });
    BattleViewController.GetInstance().ShowLoserDialog();
  }

  private bool IsAdditionalReward() {
    // Range(0, 5) yields 0 to 4, so an extra reward comes one time in five.
    return UnityEngine.Random.Range(0, 5) == 0;
  }

  public void AddSelectedCatToTeam() {
    try {
      // Replaces the cat at the clicked slot. When the slot is past the end of the team, the
      // indexer throws and the catch appends the cat instead.
      Player.Instance.GetInfo().pvpTeam[StaticData.gameInfo.currentSelectedCatPos] = StaticData.CatParams.Where(x => (x.id == StaticData.gameInfo.currentSelectedCatId)).First();
    } catch (Exception) {
      Player.Instance.GetInfo().pvpTeam.Add(StaticData.CatParams.Where(x => (x.id == StaticData.gameInfo.currentSelectedCatId)).First());
    }

    OnPlayerTeamChanged();
    BattleViewController.GetInstance().ShowBattlePanel();
  }

  public void CheckFoFightAvailability()
  {
    if (Player.Instance.GetInfo().pvpTeam.Count >= pvpTeamSize) {
      // Only PREPARING moves to FIND, so a later call in FIND or READY leaves the state and the
      // button as they are.
      if (state == BattlePhase.PREPARING && Player.Instance.GetInfo().pvpTeam.Count >= pvpTeamSize) {
        BattleViewController.GetInstance().MakeEnableFightButton(true);
        state = BattlePhase.FIND;
      }
    } else {
      BattleViewController.GetInstance().MakeEnableFightButton(false);
    }
  }

  private void OnPlayerTeamChanged() {
    if (Player.Instance.GetInfo().pvpTeam.Count >= pvpTeamSize) {
      CloudBattleDataKeeper.UpdatePlayerInfo();
    }
  }

  private IEnumerator GetInfoAboutEnemyFromCloud(Task<IEnumerable<ParseObject>> result)
  {
    // Checks each frame until the cloud task finishes. A faulted query, or no suitable match,
    // falls back to an AI opponent so the battle can still go ahead.
    yield return new WaitUntil(() => result.IsCompleted);

    BattleViewController.GetInstance().ShowProgressDialog(false);
    PlayerInfo enemyInfo = result.IsFaulted ? null : CloudBattleDataKeeper.ChooseEnemyForPlayer(result.Result);

    if (enemyInfo == null) {
      currEnemyInfo = new AIPlayer().GetInfo();
    } else {
      Analytics.LogEvent(_define.pvpEnemyFinded, null);
      currEnemyInfo = enemyInfo;
    }

    state = BattlePhase.READY;
    BattleViewController.GetInstance().UpdateMainButtonText(Localizator.GetTextValue("pvp_fight"));
    BattleViewController.GetInstance().ShowBattlePanel();
  }
}
