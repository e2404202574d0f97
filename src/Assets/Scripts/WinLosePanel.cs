/*
 * Fills the end-of-round panel for the current cat with a result banner and the cat's picture and
 * name. A win adds a catch message and the cat's XP reward; a loss shows the loss texts instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class WinLosePanel : MonoBehaviour 
{
	[SerializeField]
	private Image winLoseLabel;

	[SerializeField]
	private Text winLoseLabelText;

	[SerializeField]
	private Image catImage;

	[SerializeField]
	private Text catImageText;

	[SerializeField]
	private Text playerXpLabel;

	public void Show(bool isWon)
	{		
		// CatParams must contain the current cat id, or First throws; CatImages is looked up by
		// the same id.
		CatInfo cat = StaticData.CatParams.Where(x => x.id == StaticData.gameInfo.currentCatId).First();
		winLoseLabel.sprite = StaticData.UIImages[isWon ? _define.wonGameImage : _define.lostGameImage];
		catImage.sprite = StaticData.CatImages [StaticData.gameInfo.currentCatId];
		catImageText.text = Localizator.GetCatName(cat.id);

		if (isWon) 
		{
			winLoseLabelText.text = Localizator.GetTextValue(_define.catchText);
			playerXpLabel.text = "+ " + cat.xp.ToString() + " " + Localizator.GetTextValue(_define.winXpText);
		} 
		else 
		{
			winLoseLabelText.text = Localizator.GetTextValue(_define.lostText);
			playerXpLabel.text = Localizator.GetTextValue(_define.lostXpText);
		}
	}

}
