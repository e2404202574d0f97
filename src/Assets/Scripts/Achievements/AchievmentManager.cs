/*
 * Takes each player action, hands it to every achievement in StaticData.AchieveStore and then to
 * the daily quest, and pays out and announces each achievement the action completes. After every
 * action, progress is saved as rows of id, count and window start; Start reads these rows back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Singleton. Counts the player's actions for the achievements of StaticData.AchieveStore
/// (and passes them on to the daily quest), gives a completed achievement's reward once.
/// </summary>
public class AchievmentManager : MonoBehaviour
{
    private static AchievmentManager _instance;

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);
    }

    void Start()
    {
        long[][] data = Serializator.Load<long[][]>(_define.achievementsFile);
        if (data == null)
            return;

        for (int i = 0; i < data.Length; i++)
        {
            // Rows whose id matches no achievement are skipped. Completion is worked out again
            // from the loaded count rather than stored.
            Achieve ach = StaticData.AchieveStore.FirstOrDefault(x => x.id == data[i][0]);
            if (ach != null)
            {
                ach.currCount = (int)data[i][1];
                ach.beginTime = data[i][2];
                ach.isCompleted = ach.currCount >= ach.necessCount;
            }
        }
    }

    public static AchievmentManager GetInstance()
    {
        return _instance;
    }

    public void AddAction(PlayerAction act)
    {
        // During the tutorial, neither the achievements nor the daily quest see the action, and
        // nothing is saved.
        if (StaticData.tutorial)
            return;

        Count(act);
        // a silver or golden sphere spent is also counted as itself
        if (act == PlayerAction.SPEND_BALL && StaticData.gameInfo.currentBall != BallType.WOOL)
            Count(StaticData.gameInfo.currentBall == BallType.GOLD ? PlayerAction.SPEND_GOLDEN_BALL : PlayerAction.SPEND_SILVER_BALL);

        Serializator.Save(_define.achievementsFile, StaticData.AchieveStore.Select(x => new long[] { x.id, x.currCount, x.beginTime }).ToArray());

        // The quest receives only the original action, not the derived silver or golden one.
        DailyQuestManager.GetInstance().AddAction(act);
    }

    public List<Achieve> GetIncompletedAchievs()
    {
        return StaticData.AchieveStore.Where(x => !x.isCompleted).ToList();
    }

    void Count(PlayerAction act)
    {
        for (int i = 0; i < StaticData.AchieveStore.Count; i++)
        {
            Achieve ach = StaticData.AchieveStore[i];
            // Every achievement sees the action, so one action can complete several achievements
            // and give several rewards.
            if (ach.AddAction(act))
            {
                GiveBalls(ach.reward.typeOfBall, ach.reward.ballsCount);

                if (GeneralUIController.GetInstance() != null)
                    GeneralUIController.GetInstance().ShowAchieveCompleteWindow(ach);
            }
        }
    }

    internal static void GiveBalls(BallType type, int count)
    {
        // DailyQuestManager also uses this method. The new count is saved at once, and the game
        // view's sphere count is refreshed if that view exists.
        Player.Instance.GetInfo().AddBalls(type, count);
        StaticData.SaveData();

        if (Game.GameViewController.GetInstance() != null)
            Game.GameViewController.GetInstance().UpdatePlayerBalls();
    }
}
