/*
 * Sets up a first run of the game data and checks its defaults and resources. It walks up from the
 * test binaries to the folder holding `CatPvp.sln` and points the host at that folder's resources.
 * Player prefs and data go to a new temporary folder, so `StaticData.Init` finds nothing saved.
 * The defaults are then checked, along with every resource dictionary and a localized sprite in
 * two languages.
 */
using UnityEngine;
using Xunit;

public class StaticDataTests
{
	// StaticData.Init runs once per process: every assertion that needs it stays in this one test.
	[Fact]
	public void FirstRunGetsTheDefaultsAndFindsEveryResource()
	{
		string root = AppContext.BaseDirectory;
		// If no folder up to the drive root holds the solution, `GetDirectoryName` returns null
		// and `Path.Combine` throws.
		while (!File.Exists(Path.Combine(root, "CatPvp.sln")))
		{
			root = Path.GetDirectoryName(root);
		}
		// A new folder each run keeps prefs empty, which is what makes `firstRun` true.
		string temp = Path.Combine(Path.GetTempPath(), "catpvp-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(temp);

		// The reset comes before the paths are set, so it can't undo them.
		EngineHost.ResetState();
		EngineHost.ResourcesRoot = Path.Combine(root, "src", "Assets", "Resources");
		EngineHost.PlayerPrefsPath = Path.Combine(temp, "prefs.txt");
		EngineHost.PersistentDataPath = temp;

		StaticData.Init();

		PlayerInfo info = Player.Instance.GetInfo();
		Assert.True(StaticData.firstRun);
		Assert.Equal(1, info.level);
		// Balances are stored encoded, so they are compared after decoding.
		Assert.Equal("30", info.playerBalls[BallType.WOOL].Decode());
		Assert.Equal("0", info.playerBalls[BallType.GOLD].Decode());
		Assert.Equal("3", Base64Xor.Decode(info.luckyTicketCount));
		Assert.Equal("0", info.money.Decode());
		Assert.Equal(10, StaticData.gameInfo.pvpBattlesCount);

		AllFound(StaticData.Audio);
		AllFound(StaticData.MapMaterial);
		AllFound(StaticData.CatImages);
		AllFound(StaticData.CatCollectionImages);
		AllFound(StaticData.CatCollectionEmptyImages);
		AllFound(StaticData.AchievementImages);
		AllFound(StaticData.BallImages);
		AllFound(StaticData.DailyQuestImage);
		AllFound(StaticData.UIImages);
		AllFound(StaticData.PlayerIconImages);
		AllFound(StaticData.WheelItemImages);
		AllFound(StaticData.PopupPrizeItemImages);
		AllFound(StaticData.ShopItemImages);
		Assert.Equal(21, StaticData.CatImages.Count);
		foreach (Language language in new[] { Language.RUSSIAN, Language.ENGLISH })
		{
			Localizator.activeLanguage = language;
			Assert.NotNull(Localizator.GetSpriteValue("wheel_start"));
		}
	}

	/// <summary>
	/// `NotEmpty` catches a dictionary that loaded nothing. The per-entry check names the key whose
	/// resource came back null.
	/// </summary>
	private static void AllFound<TKey, TValue>(Dictionary<TKey, TValue> found) where TValue : class
	{
		Assert.NotEmpty(found);
		Assert.All(found, x => Assert.True(x.Value != null, x.Key + " was not found"));
	}
}
