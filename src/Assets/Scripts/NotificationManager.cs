using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton. Schedules the local "a fairy is near" notifications, one per rarity of StaticData.catPushTimeValues.
/// The phone's notification service is not part of the game: scheduling records the times in
/// StaticData.catPushTime / catPushId and logs the notification. A notification whose time passed
/// while the game was closed puts a fairy of its rarity next to the player (StaticData.isRewarded / currReward).
/// </summary>
public class NotificationManager : MonoBehaviour
{
    private static NotificationManager _instance;

    private static readonly Dictionary<Rarity, string> mTexts = new Dictionary<Rarity, string>
    {
        { Rarity.COMMON, "common_cat" },
        { Rarity.RARE, "rare_cat" },
        { Rarity.EPIC, "epic_cat" },
        { Rarity.LEGENDARY, "legend_cat" }
    };

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);
    }

    public static NotificationManager GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        long now = ConnectionManager.GetTime();
        int i = 0;

        foreach (KeyValuePair<Rarity, long> push in StaticData.catPushTimeValues)
        {
            if (i >= StaticData.catPushTime.Length || i >= StaticData.catPushId.Length)
                break;

            if (StaticData.catPushTime[i] > 0 && StaticData.catPushTime[i] <= now)
            {
                StaticData.isRewarded = true;
                StaticData.currReward = (int)push.Key;
            }

            StaticData.catPushTime[i] = now + push.Value;
            StaticData.catPushId[i] = ++StaticData.notifyCount;
            Debug.Log("Notification " + StaticData.catPushId[i] + " at " + StaticData.catPushTime[i] + ": " + Localizator.GetTextValue(mTexts[push.Key]));
            i++;
        }

        StaticData.SaveData();
    }
}
