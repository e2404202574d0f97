/*
 * Builds the battle scene under one root that holds BattleController and BattleViewController. It
 * makes a battle panel with both teams, the Fight and Back buttons and an arena of six fighter
 * rects. It adds a team-choice panel with a grid, then the tint, the search progress dialog and
 * the won and lost dialogs. All of these end up in the view controller's fields.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneLoader;

// Scene 4 "BattleScene": the two teams, the team choice, find/fight, the result dialogs.
public static class BattleScene
{
	public static void Build()
	{
		GameObject root = new GameObject("Battle");
		BattleController bc = root.AddComponent<BattleController>();
		BattleViewController bvc = root.AddComponent<BattleViewController>();

		GameObject panel = Panel("BattlePanel", root);
		// Your team is given PLAYER and the enemy team ENEMY, and this type decides which slots
		// can be pressed.
		BattlePanel battle = Add<BattlePanel>(panel, "selfPlayerInfo", Team(panel, "You", PlayerType.PLAYER), "enemyPlayerInfo", Team(panel, "Enemy", PlayerType.ENEMY));
		Button fight = Btn(panel, "Fight", "pvp_find", bvc.OnMainBattleButtonClick);
		Btn(panel, "Back", null, bvc.BackToMapButtonClick);
		GameObject arena = Go("Arena", panel);
		GameObject cloud = Go("FightCloud", arena, false);
		GameObject ball = Go("FightBall", arena, false);
		RectTransform[] fighters = new RectTransform[6];
		for (int i = 0; i < fighters.Length; i++)
			fighters[i] = Rect(Go("Fighter" + (i + 1), arena));
		Animator anim = arena.AddComponent<Animator>();
		// The arena's BattleView gets the six fighters, the Fight button's object and the cloud
		// and ball, which start inactive.
		BattleView view = Add<BattleView>(arena, "catsTransform", fighters, "fightButton", fight.gameObject, "fightCloud", cloud, "fightBall", ball);
		EngineHost.RegisterAnimationEvent(anim, "fallBall", 3f, "Stop");
		Set(bc, "fightView", view);

		GameObject team = Panel("TeamPanel", root);
		Txt(team, "Title", "choose_team_title");
		GameObject grid = Go("Cats", team);
		Rect(grid);
		ChooseTeamPanel choose = Add<ChooseTeamPanel>(team, "playerCatsContent", grid.AddComponent<GridLayoutGroup>());
		choose.cellSize = new Vector2(160, 200);
		choose.rowSize = 4;
		Btn(team, "Back", null, bvc.ShowBattlePanel);

		bvc.battlePanel = battle;
		bvc.teamChoosePanel = choose;
		bvc.tintPanel = Go("Tint", root, false);
		bvc.fightButton = fight;
		// Passing true also finds a Text on an inactive child.
		bvc.fightButtonText = fight.GetComponentInChildren<Text>(true);
		GameObject finding = Go("FindingOpponent", root, false);
		Txt(finding, "Text", "find_enemy_text");
		ProgressDialog progress = finding.AddComponent<ProgressDialog>();
		progress.circleImg = Go("Circle", finding).transform;
		bvc.findPlayerDialog = progress;
		AlertDialog win = Dlg(root, "Won", "user_win_label", null, null);
		GameObject w = win.gameObject;
		// The won dialog also carries PlayerWonWindow, with its base and extra reward labels and
		// picture.
		Add<PlayerWonWindow>(w, "baseRewardLabel", Txt(w, "Coins"), "addRewardLabel", Txt(w, "Extra"), "addRewardImage", Go("ExtraPicture", w).AddComponent<Image>());
		bvc.winDialog = win;
		bvc.loseDialog = Dlg(root, "Lost", "user_lose_label", null, null);
	}

	static BattlePlayerInfoView Team(GameObject parent, string name, PlayerType type)
	{
		GameObject go = Go(name, parent);
		BattleCatElement[] slots = new BattleCatElement[3];
		for (int i = 0; i < 3; i++)
		{
			Button b = Btn(go, name + "Slot" + (i + 1), null);
			// Only your own slots are interactable, so the screen command marks the enemy slots as
			// unpressable.
			b.interactable = type == PlayerType.PLAYER;
			slots[i] = Add<BattleCatElement>(b.gameObject, "addCatButton", b, "catImage", b.image);
			// Each slot's ID is its index, 0 to 2.
			slots[i].ID = i;
		}
		BattlePlayerInfoView v = Add<BattlePlayerInfoView>(go, "playerCatTeam", slots, "playerNameLabel", Txt(go, "Name"),
			"playerIconImage", Go("Icon", go).AddComponent<Image>(), "playerTeamStrengthLabel", Txt(go, "Strength"));
		v.playerType = type;
		return v;
	}
}
