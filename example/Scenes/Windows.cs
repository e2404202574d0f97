using CatMenu;
using UnityEngine;
using UnityEngine.UI;
using static SceneLoader;

// The windows several scenes share: new/completed quest and achievement dialogs, the achievements list,
// the daily quest panel, the wheel.
public static class Windows
{
	static Image Picture(GameObject parent, string name)
	{
		return Go(name, parent).AddComponent<Image>();
	}

	/// <summary>
	/// Dialog for an offered daily quest; the parts it creates reach TakeDailyQuestWindow as
	/// name/value pairs.
	/// </summary>
	public static AlertDialog NewQuest(GameObject parent)
	{
		AlertDialog d = Dlg(parent, "NewQuest", "daily_quest_title", null, null);
		GameObject g = d.gameObject;
		Txt(g, "Need", "daily_quest_param");
		Add<TakeDailyQuestWindow>(g, "questNameText", Txt(g, "Quest"), "questImage", Picture(g, "Picture"), "necessCountText", Txt(g, "Count"));
		return d;
	}

	public static AlertDialog QuestDone(GameObject parent)
	{
		AlertDialog d = Dlg(parent, "QuestDone", "reward", null, null);
		GameObject g = d.gameObject;
		Add<CompleteDailyQuestWindow>(g, "questNameText", Txt(g, "Quest"), "questImage", Picture(g, "Picture"), "rewardImage", Picture(g, "Reward"), "rewardText", Txt(g, "Count"));
		return d;
	}

	public static AlertDialog NewAchievement(GameObject parent, string name)
	{
		AlertDialog d = Dlg(parent, name, "achieve_detail_title", null, null);
		GameObject g = d.gameObject;
		Txt(g, "RewardTitle", "achieve_detail_reward");
		Add<TakeAchieveWindow>(g, "achNameText", Txt(g, "Name"), "achImage", Picture(g, "Picture"), "achDescrText", Txt(g, "Description"),
			"rewardImage", Picture(g, "Reward"), "rewardText", Txt(g, "Count"));
		return d;
	}

	/// <summary>
	/// The slider's background is the object's own Rect and its fill is a child image named Fill.
	/// </summary>
	public static ImageSlider Bar(GameObject parent, string name)
	{
		GameObject go = Go(name, parent);
		ImageSlider s = go.AddComponent<ImageSlider>();
		s.backGround = Rect(go);
		s.fillImage = Picture(go, "Fill");
		return s;
	}

	/// <summary>
	/// One button per StaticData.AchieveStore entry, in store order, so list[i] belongs to
	/// AchieveStore[i]; an empty store gives an empty array.
	/// </summary>
	public static AchievementElement[] Achievements(GameObject parent)
	{
		AchievementElement[] list = new AchievementElement[StaticData.AchieveStore.Count];
		for (int i = 0; i < list.Length; i++)
		{
			Button b = Btn(parent, "Achievement" + StaticData.AchieveStore[i].id, null);
			GameObject g = b.gameObject;
			// The button's own image serves as the achievement picture, so no Picture child is
			// made.
			list[i] = Add<AchievementElement>(g, "id", StaticData.AchieveStore[i].id, "achImage", b.image, "achNameText", Txt(g, "Name"),
				"achProgress", Bar(g, "Progress"), "progressText", Txt(g, "Count"));
			// list[i] must be filled first: the method group is bound to that element here.
			b.onClick.AddListener(list[i].OnClick);
		}
		return list;
	}

	/// <summary>
	/// Builds into the given object itself rather than into a new child.
	/// </summary>
	public static void DailyPanel(GameObject g)
	{
		Txt(g, "Title", "daily_quest");
		Add<DailyQuestPanel>(g, "questNameText", Txt(g, "Quest"), "questImage", Picture(g, "Picture"), "questProgress", Bar(g, "Progress"),
			"countText", Txt(g, "Count"), "timeText", Txt(g, "Time"));
	}
}
