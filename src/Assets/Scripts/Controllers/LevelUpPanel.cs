/*
 * Fills the level-up panel with the player's level and XP reward. Once per pending level-up, it
 * also logs an analytics event with the player's money, level, lures, cat collection by rarity,
 * ball stock and session count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class LevelUpPanel : MonoBehaviour
{

	[SerializeField]
	private Text levelValueText;

	[SerializeField]
	private Text xpValueText;

	public void Show()
	{
		levelValueText.text = Localizator.GetTextValue (_define.levelText) + " " + Player.Instance.GetInfo ().level.ToString ();
		// The reward shown is ten times the level, so level 4 reads "+ 40".
		xpValueText.text = "+ " + Player.Instance.GetInfo ().level * 10;

		if (StaticData.levelUp == true) 
		{		
			StaticData.levelUp = false;
			SendInfo ();
		}
	}

	private void SendInfo()
	{
		// Owned cats are keyed by id and looked up at CatParams[id - 1], so id 3 reads the third
		// entry; each line counts the owned ids of one rarity.
		int commonCats = Player.Instance.GetInfo().playerCatsList.Keys.Where(x => StaticData.CatParams[x-1].rarity == Rarity.COMMON).Count();
		int rareCats = Player.Instance.GetInfo().playerCatsList.Keys.Where(x => StaticData.CatParams[x-1].rarity == Rarity.RARE).Count();
		int epicCats = Player.Instance.GetInfo().playerCatsList.Keys.Where(x => StaticData.CatParams[x-1].rarity == Rarity.EPIC).Count();
		int leggendCats = Player.Instance.GetInfo().playerCatsList.Keys.Where(x => StaticData.CatParams[x-1].rarity == Rarity.LEGENDARY).Count();
		int uniqueCats = Player.Instance.GetInfo().playerCatsList.Keys.Where(x => StaticData.CatParams[x-1].rarity == Rarity.UNIQUE).Count();

		Analytics.LogEvent (_define.levelUpInfoKey, 	new System.Collections.Generic.Dictionary<string, object> 
			{	{_define.playerMoneyKey, Player.Instance.GetInfo().money},
			{_define.playerLevelKey, Player.Instance.GetInfo().level},
			{_define.playerLuresKey, Player.Instance.GetInfo().lureCount},
			{_define.playerCatsCountCollectionKey, Player.Instance.GetInfo().playerCatsList.Keys.Count},	
			{_define.playerCatsCollectionKey, new Dictionary<Rarity, object>
				{{Rarity.COMMON, commonCats},
				{Rarity.RARE, rareCats},
				{Rarity.EPIC, epicCats},
				{Rarity.LEGENDARY, leggendCats},
				{Rarity.UNIQUE, uniqueCats}}},
			{_define.playerBallsKey, new Dictionary<BallType, string>
				{{BallType.WOOL, Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[BallType.WOOL])},
				{BallType.SILVER, Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[BallType.SILVER])},
				{BallType.GOLD, Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[BallType.GOLD])}}},
			{_define.totalSessionCount, StaticData.sessionCount}});
	}
}
