/*
 * Runs the in-game HUD from a single scene instance that other controllers reach through
 * GetInstance. It keeps one panel and one dialog visible at a time, and refreshes the time and
 * ball counters from StaticData and the player's info. Its button handlers hand control to
 * GameController, the ad service or screenshot sharing. The add-ball button and the counters take
 * turns on screen, and the button's countdown reports its end through OnAddBallTimerEnded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using Game;

namespace Game
{
	public class GameViewController : MonoBehaviour
	{
		/// <summary>
		/// The first instance to wake is stored here; later copies destroy their own GameObject, so
		/// GetInstance keeps returning the first one.
		/// </summary>
		static private GameViewController _instance;

		[SerializeField]
		[Header("Other UI")]
		[Header("UI elements")]
		private Text gameTimeText;

		[SerializeField]
		private Text ballsCountText;

		[SerializeField]
		private WinLosePanel winLoseInfo;

		[SerializeField]
		private LevelUpPanel lvlUpInfo;

		[SerializeField]
		private GameObject addBallsButton;

		[SerializeField]
		private TextTimer addBallTimer;

		[SerializeField]
		private TakeAchieveWindow achieveWindow;

		[Header("Panels")]
		[SerializeField]
		private GameObject uiGamePanel;

		[SerializeField]
		private GameObject winLosePanel;

		[SerializeField]
		private GameObject lvlUpPanel;

		[SerializeField]
		[Header("Dialog")]
		private Dialog achiveView;
     
		public System.Action OnAddBallTimerEnded;

		private Dialog mActiveDialog;
		private GameObject mActivePanel;
		private bool isMakingScreenShot = false;
		private int mAdvertiseCounter = 0;

		private void Awake()
		{
			if (_instance == null) 
			{			
				_instance = this;
			} 
			else 
			{
				Destroy (this.gameObject);
			}
		}

		private void OnPostRender()
		{
			// The flag is cleared before reading, so each request saves exactly one 720x1280 PNG
			// under Application.dataPath.
			if (isMakingScreenShot) {
				isMakingScreenShot = false;
				Texture2D t = new Texture2D (720, 1280, TextureFormat.RGB24, false);
				t.ReadPixels (new Rect (0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
				t.Apply ();
				var path = Application.dataPath + "/MyImage.png";
				File.WriteAllBytes (path, t.EncodeToPNG ());
			}
		}

		static public GameViewController GetInstance()
		{
			return _instance;
		}

		public void ShowNewAchieveDialog(int id)
		{
			GameController.GetInstance().Pause();
			achieveWindow.Show(id);
			(achiveView as AlertDialog).OkAction = GameController.GetInstance().Resume;
			ShowDialog(achiveView);
		}

		private void ShowDialog(Dialog window)
		{
			// Hiding every dialog first keeps at most one dialog visible, with mActiveDialog
			// pointing at it.
			HideAll();
			mActiveDialog = window;
			mActiveDialog.Show();
		}

		public void HideActiveDialog()
		{
			if (mActiveDialog != null) 
			{
				mActiveDialog.Hide();
			}
		}

		public void HideAll()
		{
			HideActiveDialog();
			achiveView.Hide();
		}

		public void OnUIBackButtonClick()
		{
			GameController.GetInstance().BackToMap();
		}

		public void OnGameBackButtonClick()
		{
			winLosePanel.SetActive(false);
			// A pending level-up is shown before the map. LevelUpPanel.Show clears the flag, so
			// the panel appears once per level.
			if (StaticData.levelUp == true)
			{
				ShowLevelUpPanel();
			}
			else
			{
				GameController.GetInstance().BackToMap();
			}
		}

		public void OnCaptureButtonClick()
		{
			StartCoroutine(CaptureScreenShot());
		}

		public void ShowWinLosePanel(bool isGameWon)
		{
			winLoseInfo.Show(isGameWon);
			ShowPanel(winLosePanel);
		}

		public void ShowLevelUpPanel()
		{
			lvlUpInfo.Show();
			ShowPanel(lvlUpPanel);
		}

		public void ShowUIPanel()
		{
			ShowPanel(uiGamePanel);
		}

		public void ShowPanel(GameObject panel)
		{
			// The previous panel is switched off before the new one is recorded, so only one stays
			// active.
			if (mActivePanel != null) 
			{
				mActivePanel.SetActive(false);
			}
			mActivePanel = panel;
			mActivePanel.SetActive(true);
		}

		public void UpdatePlayerTimer()
		{
			gameTimeText.text = StaticData.gameInfo.time.ToString ();
		}

		public void UpdatePlayerBalls()
		{
			// Counts are not shown during the tutorial; the stored count for the current ball type
			// is decoded to text.
			if (!StaticData.tutorial) 
			{
				ballsCountText.text = Base64Xor.Decode (Player.Instance.GetInfo ().playerBalls [StaticData.gameInfo.currentBall]);
			}
		}

		public void ShowGameInfo()
		{
			gameTimeText.gameObject.SetActive (true);
			ballsCountText.gameObject.SetActive (true);
		}

		public void HideGameInfo()
		{
			gameTimeText.gameObject.SetActive (false);
			ballsCountText.gameObject.SetActive (false);
		}

		public void ClickAddBallButton()
		{
			Advertise.AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, ShopController.GetInstance().GetFreeBalls, null, null);
		}

		public void SetActiveAddBallButton(bool isActive)
		{
			addBallsButton.SetActive(isActive);
			// While the button is offered, the counters are hidden and the countdown runs. On
			// timeout the handler calls this method with false, which shows the counters again,
			// before raising OnAddBallTimerEnded.
			if (isActive) 
			{
				HideGameInfo();
				addBallTimer.Run();
				addBallTimer.TimeOut = () => 
				{
					SetActiveAddBallButton(false);
					if (OnAddBallTimerEnded != null) 
					{
						OnAddBallTimerEnded();
					}
				};
			} 
			else 
			{
				ShowGameInfo();
				if (addBallTimer.IsWork()) 
				{
					addBallTimer.Stop();
				}
			}
		}

		IEnumerator CaptureScreenShot()
		{
			while (true)
			{				
				// Waiting for the end of the frame lets rendering finish before ReadPixels copies
				// the screen; the break makes the body run once.
				yield return new WaitForEndOfFrame();
				Texture2D screen = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
				screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
				screen.Apply();

				GeneralSharing.GetInstance().SetImage(screen);
				GeneralSharing.GetInstance().OnShareTextWithImage(Localizator.GetTextValue(_define.shareText));
				break;
			}
		}
	}
}
