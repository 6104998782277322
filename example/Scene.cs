/*
 * Builds every object the game reads: a camera, the Game object, six walls placed down the y axis,
 * highscore and hint overlays off to the sides, prefab templates, sound sources and the level
 * tables. The constructor fills Game's public fields directly and keeps the panels, overlays and
 * name field for Player to read. Helper factories make positioned objects carrying a sprite text,
 * a box collider or a wheel. The data helpers turn number ranges and operator lists into WheelInfo
 * and GameModeInfo tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene the engine would load: the camera, the six walls, the overlays, the prefabs and the
/// game's data, all set on Game before its first frame.
/// </summary>
public class Scene
{
	public Game				m_Game;
	public GamePanel[]		m_Panels;
	public GameObject		m_Highscores;
	public GameObject		m_Hint;
	public UITextField		m_NameField;

	/// <summary>
	/// Five menu texts, one per MainMenu value, in the same order.
	/// </summary>
	static readonly string[] m_MenuTexts = { "Play", "Highscores", "Music: On", "Sounds: On", "More Games" };
	/// <summary>
	/// Six names, one per GameMode value, in the same order.
	/// </summary>
	static readonly string[] m_ModeNames = { "Normal", "Normal Challenge", "Inverted", "Inverted Challenge", "Series", "Series Challenge" };
	/// <summary>
	/// The five levels shared by the inverted and series modes.
	/// </summary>
	static readonly string[] m_LevelNames = { "Beginner", "Intermediate", "Advanced", "Expert", "Master" };

	//-----------------------------------------------------------------
	public Scene(string szHighscoreURL)
	{
		// Starts level with MainMenu at y 0; orthographicSize 2.5 is also the range
		// Player.CurrentWall accepts around the camera.
		GameObject camera = Make("Camera", null, 0, 0, -4.2f);
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographicSize = 2.5f;
		cam.pixelWidth = 800;

		GameObject gameObject = Make("Game", null, 0, 0);
		gameObject.AddComponent<AudioSource>();
		m_Game = gameObject.AddComponent<Game>();
		Game game = m_Game;

		// MainMenu sits at 0, GameMenu and MoreGames both at -5.4, and the game walls near -11.
		// The two walls at -5.4 are told apart only by which one is active.
		m_Panels = new GamePanel[]
		{
			game.m_MainMenuPanel = MenuPanel("MainMenu", 0, "Menu"),
			game.m_GameMenuPanel = MenuPanel("GameMenu", -5.4f, "Mode", "Difficulty"),
			game.m_MoreGamesPanel = MenuPanel("MoreGames", -5.4f, "Games"),
			game.m_SimplePanel = MakeGamePanel("SimplePanel", -11.0f, false, false),
			game.m_ComplexPanel = MakeGamePanel("ComplexPanel", -11.65f, true, false),
			game.m_InvertedPanel = MakeGamePanel("InvertedPanel", -11.5f, true, true),
		};
		// The main and game menus stay active; every other wall starts switched off along with all
		// its children.
		foreach (GamePanel panel in m_Panels)
			if (panel != game.m_MainMenuPanel && panel != game.m_GameMenuPanel)
				panel.gameObject.SetActiveRecursively(false);

		BuildOverlays(game);
		BuildPrefabs(game);
		BuildAudio(game);
		BuildData(game);

		// Added last, once the rest of the scene and data are set, with the address Main passes
		// in.
		game.m_HSController = gameObject.AddComponent<HSController>();
		game.m_HSController.m_szURL = szHighscoreURL;
	}
	//-----------------------------------------------------------------
	static GameObject Make(string szName, Transform parent, float x, float y, float z = 0)
	{
		GameObject gameObject = new GameObject(szName);
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y, z);
		return gameObject;
	}
	//-----------------------------------------------------------------
	static SpriteText Text(string szName, Transform parent, float x, float y, string szText)
	{
		SpriteText text = Make(szName, parent, x, y).AddComponent<SpriteText>();
		text.Text = szText;
		return text;
	}
	//-----------------------------------------------------------------
	static GameObject Button(string szName, Transform parent, float x, float y)
	{
		GameObject button = Make(szName, parent, x, y);
		// A box 0.8 by 0.4 and 0.2 deep around the button's position, the point where Player.Click
		// presses.
		button.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.4f, 0.2f);
		return button;
	}
	//-----------------------------------------------------------------
	static Wheel MakeWheel(string szName, Transform parent, float x, float y, bool bVertical)
	{
		GameObject gameObject = Make(szName, parent, x, y);
		// The box is long along the drag axis: 0.4 by 1 for a vertical wheel, 1.2 by 0.3 for a
		// horizontal one.
		gameObject.AddComponent<BoxCollider>().size = bVertical ? new Vector3(0.4f, 1, 1) : new Vector3(1.2f, 0.3f, 1);
		Wheel wheel = gameObject.AddComponent<Wheel>();
		wheel.m_bVertical = bVertical;
		return wheel;
	}
	//-----------------------------------------------------------------
	static GamePanel MenuPanel(string szName, float y, params string[] wheelNames)
	{
		GamePanel panel = Make(szName, null, 0, y).AddComponent<GamePanel>();
		Transform transform = panel.transform;
		// A lone wheel sits at the centre; a pair sits at -0.6 and 0.6.
		panel.m_Wheels1 = new Wheel[] { MakeWheel(wheelNames[0], transform, wheelNames.Length > 1 ? -0.6f : 0, 0.2f, true) };
		if (wheelNames.Length > 1)
			panel.m_Wheels2 = new Wheel[] { MakeWheel(wheelNames[1], transform, 0.6f, 0.2f, true) };
		panel.m_AcceptButton = Button("ButtonAccept", transform, 0, -1.6f);
		// Only walls below the top one get a back button, so the main menu at y 0 has none.
		if (y != 0)
			panel.m_BackButton = Button("ButtonBack", transform, -1.9f, 2.1f);
		Text("ButtonHint", transform, 0, -2.1f, "Press here!");
		return panel;
	}
	//-----------------------------------------------------------------
	// Seven wheels laid out for three; the barrel is turned to face the camera, so wheel 1 is on
	// the left.
	static Barrel MakeBarrel(string szName, Transform parent, float y, out Wheel[] wheels)
	{
		GameObject gameObject = Make(szName, parent, 0, y);
		// A half turn about y maps local x onto world -x.
		gameObject.transform.localRotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));
		Barrel barrel = gameObject.AddComponent<Barrel>();
		barrel.m_fWheelSpacing = 0.45f;
		wheels = new Wheel[7];
		for (int i = 0; i < 7; ++i)
			wheels[i] = MakeWheel(szName + (i + 1), gameObject.transform, 0.45f - Math.Min(i, 2) * 0.45f, 0, true);
		barrel.m_Wheel1 = wheels[0].gameObject;
		barrel.m_Wheel2 = wheels[1].gameObject;
		barrel.m_Wheel3 = wheels[2].gameObject;
		barrel.m_Wheel4 = wheels[3].gameObject;
		barrel.m_Wheel5 = wheels[4].gameObject;
		barrel.m_Wheel6 = wheels[5].gameObject;
		barrel.m_Wheel7 = wheels[6].gameObject;
		// The side and wall markers are mirrored the same way, so LeftSide at local 0.75 ends up
		// on the world left.
		barrel.m_LeftSide = Make("LeftSide", gameObject.transform, 0.75f, 0);
		barrel.m_RightSide = Make("RightSide", gameObject.transform, -0.75f, 0);
		barrel.m_LeftWall = Make("LeftWall", gameObject.transform, 0.95f, 0);
		barrel.m_RightWall = Make("RightWall", gameObject.transform, -0.95f, 0);
		return barrel;
	}
	//-----------------------------------------------------------------
	GamePanel MakeGamePanel(string szName, float y, bool bTwoBarrels, bool bInverted)
	{
		GamePanel panel = Make(szName, null, 0, y).AddComponent<GamePanel>();
		Transform transform = panel.transform;
		Wheel[] wheels;
		// A single barrel sits at 0.2, and a pair sits at 0.7 and -0.7. Inverted walls name them
		// Question and Answer, the others Top and Bottom.
		panel.m_Barrel1 = MakeBarrel(bInverted ? "Question" : "Top", transform, bTwoBarrels ? 0.7f : 0.2f, out wheels);
		panel.m_Wheels1 = wheels;
		if (bTwoBarrels)
		{
			panel.m_Barrel2 = MakeBarrel(bInverted ? "Answer" : "Bottom", transform, -0.7f, out wheels);
			panel.m_Wheels2 = wheels;
		}
		// Of the three game walls built, only ComplexPanel gets the horizontal operator wheel.
		if (bTwoBarrels && !bInverted)
			panel.m_OperatorWheel = MakeWheel("Operator", transform, 0, 0, false);

		panel.m_AcceptButton = Button("ButtonAccept", transform, 0, -1.7f);
		panel.m_BackButton = Button("ButtonBack", transform, -1.9f, 2.1f);
		panel.m_ValuePanel = Make("Value", transform, 0, 1.7f);
		// Value starts empty, so Player.Show skips it until the game writes one; Score and Best
		// start at "0".
		Text("Text", panel.m_ValuePanel.transform, 0, 0, string.Empty);
		panel.m_CurrentScorePanel = Make("Score", transform, -1.5f, 1.7f);
		Text("Text", panel.m_CurrentScorePanel.transform, 0, 0, "0");
		panel.m_BestScorePanel = Make("Best", transform, 1.5f, 1.7f);
		Text("Text", panel.m_BestScorePanel.transform, 0, 0, "0");
		panel.m_AskFriendsButton = Make("AskFriends", transform, 1.9f, -1.7f);
		panel.m_AskFriendsButtonCheck = Text("AskFriendsCheck", transform, 1.9f, -2.0f, "Asked").gameObject;
		GameObject[] skulls = new GameObject[3];
		ParticleEmitter[] dusts = new ParticleEmitter[3];
		for (int i = 0; i < 3; ++i)
		{
			skulls[i] = Make("Skull" + (i + 1), transform, 1.2f + i * 0.3f, 2.1f);
			// Skulls start at 180 degrees on z, which Player.Show reads as "-". GamePanel.Awake
			// stores this rotation for ResetCounters.
			skulls[i].transform.localRotation = Quaternion.AngleAxis(180, new Vector3(0, 0, 1));
			// Each skull carries its own dust emitter as a child.
			dusts[i] = Make("Dust" + (i + 1), skulls[i].transform, 0, 0).AddComponent<ParticleEmitter>();
		}
		panel.m_CounterSkull1 = skulls[0];
		panel.m_CounterSkull2 = skulls[1];
		panel.m_CounterSkull3 = skulls[2];
		panel.m_CounterDust1 = dusts[0];
		panel.m_CounterDust2 = dusts[1];
		panel.m_CounterDust3 = dusts[2];
		panel.m_TimeNeedle = Make("TimeNeedle", transform, -1.5f, 2.1f);
		panel.m_NumberParticlesPoint = Make("NumberParticlesPoint", transform, 0, 1.7f).transform;
		// Every game wall gets the same two emitter transforms.
		panel.m_NumberParticles = m_NumberParticles;
		panel.m_SkullParticles = m_SkullParticles;
		// The screenshot box lies at z -0.6, on the camera's side of the wall, and covers 3.2 by
		// 2.8 around its centre.
		GameObject area = Make("ScreenshotArea", transform, 0, 0, -0.6f);
		BoxCollider areaCollider = area.AddComponent<BoxCollider>();
		areaCollider.size = new Vector3(3.2f, 2.8f, 0.1f);
		panel.m_AskFriendScreenshotArea = areaCollider;
		// Created inactive, so it stays hidden until something switches it on.
		Text("SyncFacebook", transform, 1.9f, 2.1f, "Syncing...").gameObject.active = false;
		return panel;
	}
	//-----------------------------------------------------------------
	Transform m_NumberParticles = Make("NumberParticles", null, 100, 100).AddComponent<ParticleEmitter>().transform;
	/// <summary>
	/// Like the line above, this is a field initializer, which C# runs before the constructor body,
	/// so MakeGamePanel already has both emitters at (100, 100).
	/// </summary>
	Transform m_SkullParticles = Make("SkullParticles", null, 100, 100).AddComponent<ParticleEmitter>().transform;
	//-----------------------------------------------------------------
	// Overlays sit away from the walls, where no ray reaches them; their buttons are pressed.
	void BuildOverlays(Game game)
	{
		// The overlays sit at x 50 and -50, clear of the walls.
		m_Highscores = game.m_HighscoresPanel = Make("Highscores", null, 50, 0);
		Transform transform = m_Highscores.transform;
		game.m_HighscoreTitle = Text("Title", transform, 0, 2, string.Empty);

		Transform board = Make("HighscoresBoard", transform, 0, 0).transform;
		game.m_HighscoreMenuDifficultyLabel = Text("DifficultyLabel", board, -1, 1.6f, string.Empty);
		game.m_HighscoreMenuModeLabel = Text("ModeLabel", board, 0, 1.6f, string.Empty);
		game.m_HighscoreMenuTimeLabel = Text("TimeLabel", board, 1, 1.6f, string.Empty);
		game.m_HighscoreBoardMessage = Text("BoardMessage", board, 0, 0, string.Empty);
		game.m_HighscoresList = Make("List", board, 0, 1).AddComponent<UIScrollList>();
		// Ten choices, one per entry of m_GameModeInfos; the simple list below has five, one per
		// level name. Both labels share one position.
		game.m_HighscoreMenuDifficulty = Text("MenuDifficulty", board, -1, 1.2f, "Beginner | Beginner+ | Intermediate | Intermediate+ | Advanced | Advanced+ | Expert | Expert+ | Master | Master+").gameObject;
		game.m_HighscoreMenuDifficultySimple = Text("MenuDifficultySimple", board, -1, 1.2f, "Beginner | Intermediate | Advanced | Expert | Master").gameObject;
		game.m_HighscoreMenuMode = Text("MenuMode", board, 0, 1.2f, "Normal | Inverted | Series").gameObject;
		game.m_HighscoreMenuTime = Text("MenuTime", board, 1, 1.2f, "Your Best | Daily Best | Weekly Best | Monthly Best | All Time Best").gameObject;

		Transform form = Make("SubmitForm", transform, 0, 0).transform;
		game.m_HighscoreSubmitMessage = Text("SubmitMessage", form, 0, 1, string.Empty);
		// Kept in m_NameField so Player's type command can reach it.
		m_NameField = game.m_HighscoreName = Make("Name", form, 0, 0.5f).AddComponent<UITextField>();
		Text("ButtonSubmit", form, 0, 0, "Submit");
		Text("ButtonOK", form, 1, -1, "OK");
		Text("ButtonHighscores", form, -1, -1, "Highscores");
		// ResultMessage sits under its own PostMessage object.
		game.m_HighscoreSubmitResultMessage = Text("ResultMessage", Make("PostMessage", form, 0, 0).transform, 0, 0, string.Empty);
		Text("CheckFacebook", form, 1, -0.5f, "Shared");
		Text("SyncPost", form, 0, -0.3f, "Posting...");
		Text("SyncFacebook", form, 1, -0.3f, "Sharing...");
		game.m_HighscoreSocialPostMessage = Text("PostSocialLabel", form, 1, -0.7f, "Share your score to friends");

		m_Hint = game.m_HintPanel = Make("Hint", null, -50, 0);
		game.m_HintTitle = Text("Title", m_Hint.transform, 0, 1, string.Empty);
		game.m_HintMessage = Text("Message", m_Hint.transform, 0, 0, string.Empty);
	}
	//-----------------------------------------------------------------
	// Prefabs sit apart from the walls; Game copies them.
	void BuildPrefabs(Game game)
	{
		// Every prefab sits at x 100. Each text prefab carries an empty child named Text, which
		// Player.SlotText reads from each slot.
		game.m_WheelTextPrefab = WheelPrefab("WheelText", "Text");
		game.m_WheelTextOperatorPrefab = WheelPrefab("WheelTextOperator", "Text");
		game.m_WheelTextHorizontalPrefab = WheelPrefab("WheelTextHorizontal", "Text");
		game.m_WheelTextMenuPrefab = WheelPrefab("WheelTextMenu", "Text");
		game.m_WheelTextGameModePrefab = WheelPrefab("WheelTextGameMode", "Text");
		game.m_WheelTextSmallPrefab = WheelPrefab("WheelTextSmall", "Text");
		game.m_WheelTextMoreGamesPrefab = WheelPrefab("WheelTextMoreGames", "Text");
		game.m_WheelTextSmallOffsetPrefab = WheelPrefab("WheelTextSmallOffset", "Text");
		game.m_WheelIconPrefab = WheelPrefab("WheelIcon", "Icon");
		game.m_HighscoreItemPrefab = RowPrefab("Row");
		game.m_HighscoreItemPrefabOdd = RowPrefab("RowOdd");
	}
	//-----------------------------------------------------------------
	static Transform WheelPrefab(string szName, string szChild)
	{
		GameObject prefab = Make(szName, null, 100, 0);
		if (szChild == "Text")
			Text(szChild, prefab.transform, 0, 0, string.Empty);
		else
			Make(szChild, prefab.transform, 0, 0).AddComponent<PackedSprite>().animations = new UVAnimation[] { new UVAnimation { name = "Icons", m_iFrameCount = 24 } };
		return prefab.transform;
	}
	//-----------------------------------------------------------------
	static UIListItemContainer RowPrefab(string szName)
	{
		// Rank, Name and Score columns sit at x -1, 0 and 1.
		UIListItemContainer row = Make(szName, null, 100, 0).AddComponent<UIListItemContainer>();
		Text("Rank", row.transform, -1, 0, string.Empty);
		Text("Name", row.transform, 0, 0, string.Empty);
		Text("Score", row.transform, 1, 0, string.Empty);
		return row;
	}
	//-----------------------------------------------------------------
	// Blank placeholders: nothing is heard here.
	static void BuildAudio(Game game)
	{
		Transform transform = game.transform;
		// All sources are children of the Game object.
		game.m_SFXSoundSource = Make("SFX", transform, 0, 0).AddComponent<AudioSource>();
		game.m_SkullTurnSoundSource = Make("SkullTurnSound", transform, 0, 0).AddComponent<AudioSource>();
		game.m_TimerSound = Make("TimerSound", transform, 0, 0).AddComponent<AudioSource>();
		game.m_WheelSound = Make("WheelSound", transform, 0, 0).AddComponent<AudioSource>();
		game.m_WheelSpinSound = Make("WheelSpinSound", transform, 0, 0).AddComponent<AudioSource>();
		game.m_SuccessSound = new AudioClip();
		game.m_ButtonSound = new AudioClip();
		game.m_WallSlideSound = new AudioClip();
		game.m_WheelStartSound = new AudioClip();
		game.m_WheelEndSound = new AudioClip();
		game.m_GameEndedSound = new AudioClip();
		game.m_WheelSpinStop = new AudioClip();
		game.m_OverlayButtonSound = new AudioClip();
		game.m_ErrorSound = new AudioClip();
	}
	//-----------------------------------------------------------------
	static WheelInfo Numbers(int iFrom, int iTo)
	{
		WheelInfo info = new WheelInfo();
		List<int> numbers = new List<int>();
		// The range is inclusive: Numbers(0, 9) gives ten values and Numbers(1, 9) nine, while
		// iFrom above iTo gives an empty wheel.
		for (int i = iFrom; i <= iTo; ++i)
			numbers.Add(i);
		info.m_Numbers = numbers.ToArray();
		return info;
	}
	//-----------------------------------------------------------------
	// Ten slots, each drawn from the range at every round.
	static WheelInfo Range(float fFrom, float fTo)
	{
		WheelInfo info = new WheelInfo();
		info.m_RandomNumbers = new Vector2[10];
		for (int i = 0; i < 10; ++i)
			info.m_RandomNumbers[i] = new Vector2(fFrom, fTo);
		return info;
	}
	//-----------------------------------------------------------------
	static WheelInfo Ops(params Operator[] operators)
	{
		WheelInfo info = new WheelInfo();
		info.m_Operators = operators;
		return info;
	}
	//-----------------------------------------------------------------
	static GameModeInfo Difficulty(string szName, params WheelInfo[] wheels)
	{
		GameModeInfo info = new GameModeInfo();
		info.m_szName = szName;
		// Called with no wheels, params gives an empty array; that is what the series levels get.
		info.m_SeriesA = wheels;
		return info;
	}
	//-----------------------------------------------------------------
	static GameModeInfo TwoBarrels(string szName, WheelInfo[] top, WheelInfo operators, WheelInfo[] bottom)
	{
		// The top barrel goes into SeriesA, the bottom one into SeriesB and the central wheel into
		// m_Operators.
		GameModeInfo info = Difficulty(szName, top);
		info.m_SeriesB = bottom;
		info.m_Operators = operators;
		return info;
	}
	//-----------------------------------------------------------------
	static void BuildData(Game game)
	{
		// Short names keep the tables below on one line each.
		const Operator Add = Operator.Add, Sub = Operator.Subtract, Mul = Operator.Multiply, Div = Operator.Divide;

		// Game gets its own copy, so changing a menu text leaves the static array as it is.
		game.m_MenuTexts = (string[])m_MenuTexts.Clone();
		// Five icons for the five menu texts and six for the six mode names.
		game.m_MenuIcons = new int[] { 10, 11, 16, 21, 12 };
		game.m_MenuDifficultyTexts = m_ModeNames;
		game.m_MenuDifficultyIcons = new int[] { 0, 1, 2, 3, 4, 5 };

		// Ten levels, one per choice in the highscore difficulty list. Each series alternates
		// number and operator wheels, so the counts are odd: Beginner 3, Intermediate 5, Expert+
		// 7, which is as many as a barrel holds. Master levels split three and three over two
		// barrels.
		game.m_GameModeInfos = new GameModeInfo[]
		{
			Difficulty("Beginner", Numbers(0, 9), Ops(Add), Numbers(0, 9)),
			Difficulty("Beginner+", Numbers(0, 9), Ops(Add, Sub), Numbers(0, 9)),
			Difficulty("Intermediate", Numbers(0, 9), Ops(Add, Sub), Numbers(0, 9), Ops(Add, Sub), Numbers(0, 9)),
			Difficulty("Intermediate+", Range(1, 20), Ops(Add, Sub), Range(1, 20)),
			Difficulty("Advanced", Numbers(0, 9), Ops(Add, Sub, Mul), Numbers(0, 9), Ops(Add, Sub), Numbers(0, 9)),
			Difficulty("Advanced+", Range(1, 20), Ops(Add, Sub, Mul, Div), Numbers(1, 9)),
			Difficulty("Expert", Range(1, 30), Ops(Add, Sub, Mul, Div), Range(1, 12), Ops(Add, Sub, Mul), Numbers(0, 9)),
			Difficulty("Expert+", Range(1, 50), Ops(Add, Sub, Mul, Div), Range(1, 12), Ops(Add, Sub, Mul, Div), Range(1, 12), Ops(Add, Sub), Numbers(0, 9)),
			TwoBarrels("Master", new[] { Numbers(0, 9), Ops(Add, Sub), Numbers(0, 9) }, Ops(Add, Sub, Mul), new[] { Numbers(0, 9), Ops(Add, Sub), Numbers(0, 9) }),
			TwoBarrels("Master+", new[] { Range(1, 20), Ops(Add, Sub, Mul), Numbers(1, 9) }, Ops(Add, Sub, Mul, Div), new[] { Range(1, 20), Ops(Add, Sub, Mul, Div), Numbers(1, 9) }),
		};
		// Five inverted levels, named after the level names.
		game.m_InvertedGameModeInfos = new GameModeInfo[]
		{
			Difficulty(m_LevelNames[0], Numbers(0, 9), Ops(Add), Numbers(0, 9)),
			Difficulty(m_LevelNames[1], Numbers(0, 9), Ops(Add, Sub), Numbers(0, 9)),
			Difficulty(m_LevelNames[2], Numbers(0, 9), Ops(Add, Sub, Mul), Numbers(0, 9), Ops(Add, Sub), Numbers(0, 9)),
			Difficulty(m_LevelNames[3], Range(1, 20), Ops(Add, Sub, Mul, Div), Range(1, 12), Ops(Add, Sub), Numbers(0, 9)),
			Difficulty(m_LevelNames[4], Range(1, 30), Ops(Add, Sub, Mul, Div), Range(1, 12), Ops(Add, Sub, Mul), Range(1, 12), Ops(Add, Sub), Numbers(0, 9)),
		};
		// Series levels get names but no wheels.
		game.m_SeriesGameModeInfos = new GameModeInfo[5];
		for (int i = 0; i < 5; ++i)
			game.m_SeriesGameModeInfos[i] = Difficulty(m_LevelNames[i]);

		// One time bonus per level in each table: ten normal, five inverted and five series.
		game.m_TimeBonusNormal = new float[] { 3, 3, 4, 4, 5, 5, 6, 6, 8, 8 };
		game.m_TimeBonusInverted = new float[] { 4, 5, 6, 7, 8 };
		game.m_TimeBonusSeries = new float[] { 4, 5, 6, 7, 8 };

		// Three entries, using icons 13 to 15.
		game.m_OtherGamesInfos = new OtherGameInfo[]
		{
			new OtherGameInfo { m_szName = "Word Wheel", m_iIcon = 13, m_szAndroidLink = "http://market.example/details?id=example.wordwheel" },
			new OtherGameInfo { m_szName = "Color Lock", m_iIcon = 14, m_szAndroidLink = "http://market.example/details?id=example.colorlock" },
			new OtherGameInfo { m_szName = "Tile Drop", m_iIcon = 15, m_szAndroidLink = "http://market.example/details?id=example.tiledrop" },
		};
	}
}
