/*
 * Counts the player's actions toward an achievement's goal and reports the one action that
 * completes it. Achieve holds the shared progress and the timed-window reset. Each subclass
 * decides through IsCounted and Count which actions matter and how they add up: SimpleAchive adds
 * one per matching action, and ComplexAchive adds one per sequence that matches exactly.
 */
using System.Collections.Generic;
using System.Linq;

public class AchieveReward
{
    public BallType typeOfBall;
    public int ballsCount;
}

public abstract class Achieve
{
    public int id;
    public int currCount;
    public int necessCount;
    public long beginTime;
    public bool isCompleted;
    public AchieveReward reward;

    private AchieveTimeDelay mDelay;
    private long mDelayTime;

    protected Achieve(int id, AchieveTimeDelay delay, long delayTime, int necessCount, AchieveReward reward, bool isCompleted)
    {
        this.id = id;
        this.necessCount = necessCount;
        this.reward = reward;
        this.isCompleted = isCompleted;
        mDelay = delay;
        mDelayTime = delayTime;
    }

    public float GetProgress()
    {
        // For example, 3 of 10 gives 0.3.
        return (float)currCount / necessCount;
    }

    /// <summary>
    /// Counts the action; true when this action completes the achievement.
    /// </summary>
    public bool AddAction(PlayerAction act)
    {
        // Once completed, nothing more is counted. So true is returned only on the completing
        // call, and the caller pays the reward once.
        if (isCompleted || !IsCounted(act))
        {
            return false;
        }

        if (mDelay == AchieveTimeDelay.TIME)
        {
            // the count must be reached within mDelayTime seconds from its first action
            long now = ConnectionManager.GetTime();
            // While beginTime is still 0, the first action starts a window. Example: a window of
            // 3600, beginTime 1000 and now 4700 gives 3700 ≥ 3600, so progress restarts at 0 from
            // 4700 before this action counts.
            if (now - beginTime >= mDelayTime)
            {
                currCount = 0;
                beginTime = now;
            }
        }

        Count(act);
        // Worked out here from the count, so a subclass only has to move currCount.
        isCompleted = currCount >= necessCount;
        return isCompleted;
    }

    protected abstract bool IsCounted(PlayerAction act);
    protected abstract void Count(PlayerAction act);
}

public class SimpleAchive : Achieve
{
    private PlayerAction mAction;

    public SimpleAchive(int id, AchieveTimeDelay delay, long delayTime, PlayerAction act, int necessCount, AchieveReward reward, bool isCompleted)
        : base(id, delay, delayTime, necessCount, reward, isCompleted)
    {
        mAction = act;
    }

    protected override bool IsCounted(PlayerAction act)
    {
        return act == mAction;
    }

    protected override void Count(PlayerAction act)
    {
        currCount++;
    }
}

/// <summary>
/// Counts a sequence of actions that ends with the first listed one (e.g. attempts ending with a catch):
/// the sequence counts when every action happened exactly as often as needed.
/// </summary>
public class ComplexAchive : Achieve
{
    /// <summary>
    /// Per-action tallies of the current sequence, zeroed after each closing action. Its keys
    /// decide which actions are counted at all.
    /// </summary>
    private Dictionary<PlayerAction, int> mCurrCounts;
    /// <summary>
    /// The exact count each action must reach in a sequence. Its first key is the action that
    /// closes a sequence.
    /// </summary>
    private Dictionary<PlayerAction, int> mNecessCounts;

    public ComplexAchive(int id, AchieveTimeDelay delay, long delayTime, Dictionary<PlayerAction, int> currCounts, Dictionary<PlayerAction, int> necessCounts, int necessCount, AchieveReward reward, bool isCompleted)
        : base(id, delay, delayTime, necessCount, reward, isCompleted)
    {
        mCurrCounts = currCounts;
        mNecessCounts = necessCounts;
    }

    protected override bool IsCounted(PlayerAction act)
    {
        return mCurrCounts.ContainsKey(act);
    }

    protected override void Count(PlayerAction act)
    {
        mCurrCounts[act]++;

        if (act == mNecessCounts.Keys.First())
        {
            // Example: A closes the sequence and needs 1, B needs 3. B, B, B, A matches and adds
            // 1. B, B, A leaves B at 2 and adds nothing. One action too many fails just as one too
            // few does.
            if (mNecessCounts.All(x => mCurrCounts[x.Key] == x.Value))
            {
                currCount++;
            }

            // The keys are copied first so the loop does not enumerate the dictionary it writes
            // to. Every sequence starts again from zero, matched or not.
            foreach (PlayerAction key in mCurrCounts.Keys.ToList())
            {
                mCurrCounts[key] = 0;
            }
        }
    }
}
