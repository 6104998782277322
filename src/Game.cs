/*
 * Runs a number-wheel math game in Unity: this one MonoBehaviour drives the menus, the three play
 * modes, the clock and failures, local and server highscores, and social posts. Each frame, Update
 * calls UpdateSetupWheels, UpdateSpin, UpdateInputs, UpdateWheels and UpdateGame in that order.
 * Taps reach OnAccept or OnBack through MouseDown, and drags turn the selected wheel through
 * MouseMove. SetMode picks the active GamePanel and resets per-game state; OnWallSlideDone runs
 * when a camera slide ends and starts play or shows tutorial hints. Every wheel has 10 text slots
 * 36 degrees apart, and its selection is its angle divided by -36, wrapped by GetLoopingSelection.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Panels, prefabs, sounds and mode tables are assigned in the Inspector. Awake and Start must run
/// before any input, because they load PlayerInfo, build the more-games lists and fill the series
/// pools that Series rounds draw from.
/// </summary>
[Serializable]
public class Game : DTMonoBehaviour
{
  /// <summary>
  /// Each GamePanel is one screen the camera slides to. SetMode makes one of them m_GamePanel, and
  /// most methods act only on that current panel.
  /// </summary>
  public GamePanel    m_MainMenuPanel;
  public GamePanel    m_GameMenuPanel;
  /// <summary>
  /// The simple panel holds one barrel. The complex panel holds two barrels plus the central
  /// operator wheel. SetMode picks between them by whether the mode's SeriesB is empty.
  /// </summary>
  public GamePanel    m_SimplePanel;
  public GamePanel    m_ComplexPanel;
  /// <summary>
  /// Inverted and Series games both play on this panel, which has a single answer wheel at
  /// Wheels2[0].
  /// </summary>
  public GamePanel    m_InvertedPanel;
  public GamePanel    m_MoreGamesPanel;
  public GameObject   m_HighscoresPanel;
  /// <summary>
  /// Owns the request object m_www that SetHighscoreMode and PostScore wait on after asking for or
  /// posting scores.
  /// </summary>
  public HSController   m_HSController;
  public GameObject   m_HintPanel;
  public SpriteText   m_HintTitle;
  public SpriteText   m_HintMessage;
  /// <summary>
  /// Rows are instantiated for each display and cleared with ClearList every time the board is
  /// shown again.
  /// </summary>
  public UIScrollList   m_HighscoresList;
  public SpriteText   m_HighscoreMenuDifficultyLabel;
  public SpriteText   m_HighscoreMenuModeLabel;
  public SpriteText   m_HighscoreMenuTimeLabel;
  public SpriteText   m_HighscoreBoardMessage;
  public SpriteText   m_HighscoreSubmitMessage;
  public SpriteText   m_HighscoreSubmitResultMessage;
  public SpriteText   m_HighscoreSocialPostMessage;
  public SpriteText   m_HighscoreTitle;
  /// <summary>
  /// Start fills this field with a prompt text. PostScore treats that exact text like an empty
  /// name, so the two strings must stay identical.
  /// </summary>
  public UITextField    m_HighscoreName;
  /// <summary>
  /// Rows alternate: even ranks use this prefab and odd ranks the Odd one, giving a striped list.
  /// </summary>
  public UIListItemContainer m_HighscoreItemPrefab;
  public UIListItemContainer m_HighscoreItemPrefabOdd;
  public GameObject   m_HighscoreMenuDifficulty;
  public GameObject   m_HighscoreMenuDifficultySimple;
  public GameObject   m_HighscoreMenuMode;
  public GameObject   m_HighscoreMenuTime;
  /// <summary>
  /// Degrees of wheel rotation per world unit of drag, measured on the near clip plane. At 100, a
  /// drag of 0.36 units turns a wheel 36 degrees, which is one slot.
  /// </summary>
  public float      m_fWheelDragFactor = 100.0f;

  /// <summary>
  /// Text prefabs differ by wheel kind. Whenever a wheel's content can change kind, SetupWheels
  /// destroys and rebuilds its 10 text objects, so the prefab always matches what the wheel shows.
  /// </summary>
  public Transform    m_WheelTextPrefab;
  public Transform    m_WheelTextOperatorPrefab;
  public Transform    m_WheelTextHorizontalPrefab;
  public Transform    m_WheelTextMenuPrefab;
  public Transform    m_WheelTextGameModePrefab;
  public Transform    m_WheelTextSmallPrefab;
  public Transform    m_WheelTextMoreGamesPrefab;
  public Transform    m_WheelTextSmallOffsetPrefab;
  public Transform    m_WheelIconPrefab;
  /// <summary>
  /// Spin speeds are in degrees per second. StartSpin picks each wheel's speed in this range, and
  /// UpdateWheels adds speed times frame time to the wheel's angle.
  /// </summary>
  public float      m_fWheelSpinSpeedMin = 800.0f;
  public float      m_fWheelSpinSpeedMax = 1400.0f;

  /// <summary>
  /// Seconds added after a correct challenge answer, indexed by m_iDifficulty. OnAccept caps the
  /// sum at GetGameModeTime.
  /// </summary>
  public float[]      m_TimeBonusNormal;
  public float[]      m_TimeBonusInverted;
  public float[]      m_TimeBonusSeries;

  /// <summary>
  /// Indexed by MainMenu values. ApplyOptions rewrites the music and sound entries in place, so
  /// both arrays need slots for those indices.
  /// </summary>
  public string[]     m_MenuTexts;
  public int[]      m_MenuIcons;
  public string[]     m_MenuDifficultyTexts;
  public int[]      m_MenuDifficultyIcons;

  /// <summary>
  /// Parallel name and icon arrays built in Awake from m_OtherGamesInfos. They let the more-games
  /// wheel use the same SetWheelTexts and SetWheelIcons path as the menu wheels.
  /// </summary>
  private string[]    m_MoreGamesTexts;
  private int[]     m_MoreGamesIcons;
  public OtherGameInfo[]    m_OtherGamesInfos;

  /// <summary>
  /// Difficulty labels and icon frames for the mode currently set on the game menu.
  /// UpdateSelectedGameMode rebuilds them.
  /// </summary>
  private string[]    m_SelectedDifficultyTexts;
  private int[]     m_SelectedDifficultyIcons;

  public AudioSource    m_SFXSoundSource;
  public AudioSource    m_SkullTurnSoundSource;
  public AudioSource    m_TimerSound;
  public AudioSource    m_WheelSound;
  public AudioSource    m_WheelSpinSound;
  public AudioClip    m_SuccessSound;
  public AudioClip    m_ButtonSound;
  public AudioClip    m_WallSlideSound;
  public AudioClip    m_WheelStartSound;
  public AudioClip    m_WheelEndSound;
  public AudioClip    m_GameEndedSound;
  public AudioClip    m_WheelSpinStop;
  public AudioClip    m_OverlayButtonSound;
  public AudioClip    m_ErrorSound;

  /// <summary>
  /// Per-difficulty configurations for each mode family. When a game starts, OnAccept takes
  /// m_GameModeInfo from the selected family at m_iDifficulty.
  /// </summary>
  public GameModeInfo[]   m_GameModeInfos;
  public GameModeInfo[]  m_InvertedGameModeInfos;
  public GameModeInfo[]  m_SeriesGameModeInfos;

  static          public int    PreviousNumber = -1111;
  static          public int    PreviousPreviousNumber = -2222;
  /// <summary>
  /// How long the accept or back button hint flashes, and the length of each on or off phase.
  /// UpdateGame toggles visibility once per ButtonHintFlashDuration.
  /// </summary>
  static          public float  ButtonHintDuration = 3.0f;
  static          public float  ButtonHintFlashDuration = 0.25f;

  private PlayerInfo    m_PlayerInfo;
  private Wheel     m_SelectedWheel;
  /// <summary>
  /// World position of the last drag sample. MouseMove turns the wheel by the difference from this
  /// point, then replaces it.
  /// </summary>
  private Vector3     m_vInputPos;
  /// <summary>
  /// Wheel layout of the running game. Its WheelInfo objects are the ones held in the Inspector
  /// arrays, and SetupWheels writes m_Values and m_ValuesText into them.
  /// </summary>
  private GameModeInfo  m_GameModeInfo;
  private GameModeInfo[]  m_SelectedGameModeInfos;
  /// <summary>
  /// Answer wheel for Inverted mode. m_InvertedResults holds the same 10 candidates as boxed
  /// floats, slot for slot.
  /// </summary>
  private WheelInfo   m_InvertedWheelInfo = new WheelInfo();
  private Array     m_InvertedResults = new Array();
  /// <summary>
  /// One WheelInfo per top wheel in Series mode, five in all, created in Awake. Slot jj of wheel ii
  /// shows element ii of series jj.
  /// </summary>
  private WheelInfo[]   m_SeriesWheelInfos = new WheelInfo[5];
  private WheelInfo   m_SeriesWheelInfo = new WheelInfo();
  private Array     m_SeriesResults = new Array();
  private int[]     m_SeriesValues;
  /// <summary>
  /// The 10 series drawn for this round, each a float[6]. The first five values go on the top
  /// wheels and the sixth is the answer. m_SeriesInfo holds the matching parameter lists from
  /// AddSeries at the same indices.
  /// </summary>
  private Array     m_Series = new Array();
  private Array     m_SeriesInfo = new Array();
  /// <summary>
  /// The series SetSpinValues picks as this round's question. GetAskHelpDescription also reads it.
  /// </summary>
  private float[]     m_FinalSeries;

  /// <summary>
  /// The value the player must produce. OnAccept compares the computed wheel result with it
  /// exactly, which works because both sides are whole numbers whenever they match.
  /// </summary>
  private float     m_fRoundValue;
  private Mode      m_eMode;
  private GamePanel     m_GamePanel;

  /// <summary>
  /// Index into the selected mode family's infos, the time-bonus arrays and the series pools. It is
  /// read from the game menu's difficulty wheel.
  /// </summary>
  private int       m_iDifficulty;
  private GameMode    m_eGameMode;
  private bool      m_bPlayWheelStartSound;
  private bool      m_bPlayWheelEndSound;
  /// <summary>
  /// Seconds left in a challenge game. UpdateGame counts it down only while m_bGameModeStarted and
  /// m_bTimerActive are set and m_bGameModeEnded is not.
  /// </summary>
  private float     m_fGameTimer;
  private bool      m_bGameModeStarted;
  private bool      m_bGameModeEnded;
  /// <summary>
  /// Failures turn skulls 1 to 3. The third ends the game, and UpdateInputs then ignores further
  /// taps in challenge games.
  /// </summary>
  private int       m_iFailures;
  private int       m_iSuccess;

  /// <summary>
  /// Filters for browsing the board. m_iHighscoreTime is -1 for the local list and 0 to 3 for the
  /// server periods named by GetHighscoreTimeName.
  /// </summary>
  private int       m_iHighscoreDifficulty;
  private int       m_iHighscoreMode = (int)GameMode.NormalChallenge;
  private int       m_iHighscoreTime = -1;
  private HighscoreMode m_eHighscoreMode;

  private bool      m_bScorePosted;
  private bool      m_bScorePostedFacebook;
  private bool      m_bScorePostedTwitter;
  /// <summary>
  /// Where OnHighscoresClose returns. It is Hidden when the board was opened from the main menu and
  /// Submit when it was opened from the end-of-game form.
  /// </summary>
  private HighscoreMode m_eReturnHighscoreMode;
  private string      m_szSocialPostMessage;
  private bool      m_bHelpAskedFacebook;
  /// <summary>
  /// Tells facebookLogin which action asked for the login, so it resumes either the score post or
  /// the ask-friends post.
  /// </summary>
  private bool      m_bLoginForPost;

  private float     m_fSpinTime;
  private bool      m_bHasMovedWheel;
  /// <summary>
  /// m_bNumbersValid is recomputed at each check. m_bSetupWheels stays set until UpdateSetupWheels
  /// accepts the drawn numbers, so a failed draw is retried on the next frame.
  /// </summary>
  private bool      m_bNumbersValid;
  private bool      m_bSetupWheels;
  /// <summary>
  /// Menu wheels get their text and icon objects only once, on the first entry to each menu.
  /// </summary>
  private bool      m_bMainMenuWheelsSetup;
  private bool      m_bGameMenuWheelsSetup;
  private bool      m_bMoreGamesWheelsSetup;

  /// <summary>
  /// The clock is paused during spins. m_bSpinningWheels also blocks accepting and makes
  /// UpdateWheels turn wheels by their speed instead of snapping them.
  /// </summary>
  private bool      m_bTimerActive;
  private bool      m_bSpinningWheels;

  /// <summary>
  /// The game mode the difficulty list was last built for. UpdateWheels rebuilds the list when the
  /// mode wheel moves to another mode.
  /// </summary>
  private GameMode    m_eGameModeForDifficulty;

  /// <summary>
  /// Series pools per series difficulty, filled once by SetupSeries. Each Info array runs parallel
  /// to its series array, index for index.
  /// </summary>
  private Array     m_BeginnerSeries = new Array();
  private Array     m_IntermediateSeries = new Array();
  private Array     m_AdvancedSeries = new Array();
  private Array     m_ExpertSeries = new Array();
  private Array     m_MasterSeries = new Array();
  private Array     m_BeginnerSeriesInfo = new Array();
  private Array     m_IntermediateSeriesInfo = new Array();
  private Array     m_AdvancedSeriesInfo = new Array();
  private Array     m_ExpertSeriesInfo = new Array();
  private Array     m_MasterSeriesInfo = new Array();

  /// <summary>
  /// Camera target of the current slide. OnWallSlideDone places the camera exactly there when the
  /// tween ends.
  /// </summary>
  private float     m_fTargetCamPosY;
  private float     m_fTargetCamPosZ;
  private bool      m_bPostingOnFacebook;
  /// <summary>
  /// Seconds left in the button-hint flash, and whether the hint is shown this frame.
  /// </summary>
  private float     m_fButtonHintTimer;
  private bool      m_bButtonHintOn;

  public virtual void Awake()
  {
    // PlayerInfo is one shared instance. Loading it here, before Start, makes the saved options,
    // scores and tutorial flags ready for ApplyOptions and the hint checks.
    m_PlayerInfo = PlayerInfo.GetInstance();
    m_PlayerInfo.LoadPlayerInfo();

    // Series mode always uses five top wheels, each with its own WheelInfo.
    for (int i = 0 ; i < 5 ; ++i)
      m_SeriesWheelInfos[i] = new WheelInfo();

    m_MoreGamesTexts = new string[m_OtherGamesInfos.Length];
    m_MoreGamesIcons = new int[m_OtherGamesInfos.Length];
    for (int i = 0 ; i < m_OtherGamesInfos.Length ; ++i)
    {
      OtherGameInfo info = m_OtherGamesInfos[i];
      m_MoreGamesTexts[i] = info.m_szName;
      m_MoreGamesIcons[i] = info.m_iIcon;
    }

    // Keeps the label's starting text in m_szSocialPostMessage.
    m_szSocialPostMessage = m_HighscoreSocialPostMessage.Text;
  }

  public virtual void Start()
  {
    // Puts the camera at y 0, the main menu height, with no tween.
    Vector3 vPos = Camera.main.transform.position;
    vPos.y = 0;
    Camera.main.transform.position = vPos;

    // SetMode must run before the hint timer below is set, because SetMode clears
    // m_fButtonHintTimer.
    SetMode(Mode.MainMenu);
    
    // SetHighscoreMode is a coroutine, but the Hidden state has no yield, so it finishes inside
    // this call and hides the board and the submit form.
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Hidden));
    HideHint();
    // Applies the saved music and sound settings to the volumes and to the two toggle entries of
    // the main menu.
    ApplyOptions();

    FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
    // Login results come back through these handlers. facebookLogin resumes whichever post asked
    // for the login; a failed login does nothing.
    FacebookManager.loginSucceededEvent += facebookLogin;
    FacebookManager.loginFailedEvent += facebookLoginFailed;

    m_HighscoreName.Text = "Enter name...";

    // Builds the difficulty lists for the default game mode, so the game menu has texts before its
    // first UpdateWheels.
    UpdateSelectedGameMode();
    // Fills every series pool once, before any Series round draws from them.
    SetupSeries();

    // Tutorial
    if (!m_PlayerInfo.m_bSeenAcceptButtonHint)
    {
      // First launch only: the accept button hint flashes for ButtonHintDuration seconds, and the
      // flag is saved so it is not shown again.
      m_fButtonHintTimer = Game.ButtonHintDuration;
      m_bButtonHintOn = false;

      m_PlayerInfo.m_bSeenAcceptButtonHint = true;
      SavePlayerInfo();
    }
  }

  /// <summary>
  /// Switches the active panel. Menu modes build wheel slots lazily and show or hide panels. Game
  /// mode resets counters, picks the panel that fits m_GameModeInfo, zeroes the wheels and flags
  /// wheel setup. It always clears the button-hint timer, so a caller that wants a hint sets it
  /// afterwards.
  /// </summary>
  public virtual void SetMode(Mode eMode)
  {
    Transform   wheelText = null;
    Transform   wheelIcon = null;

    m_eMode = eMode;
    if (m_eMode == Mode.MainMenu)
    {
      m_GamePanel = m_MainMenuPanel;

      if (!m_bMainMenuWheelsSetup)
      {
        for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
        {
          Wheel w = m_GamePanel.m_Wheels1[ii];
          for (int jj = 0 ; jj < 10 ; ++jj)
          {
            wheelText = (Transform)Instantiate(m_WheelTextMenuPrefab);
            wheelText.transform.parent = w.transform;
            wheelText.transform.localPosition = Vector3.zero;
            // Ten slots 36 degrees apart, the first at 22.5 degrees, fill the whole wheel. The
            // same layout is used everywhere, and all selection maths assumes 36 degrees per slot.
            wheelText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
            w.m_WheelTexts.Add(wheelText);

            wheelIcon = (Transform)Instantiate(m_WheelIconPrefab);
            wheelIcon.transform.parent = w.transform;
            wheelIcon.transform.localPosition = Vector3.zero;
            wheelIcon.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
            w.m_WheelIcons.Add(wheelIcon);
          }
        }
        m_bMainMenuWheelsSetup = true;
      }

      // Hides any button hint still visible from an earlier flash.
      m_GamePanel.transform.Find("ButtonHint").gameObject.SetActiveRecursively(false);
    }
    else if (m_eMode == Mode.GameMenu)
    {
      m_GamePanel = m_GameMenuPanel;

      if (!m_bGameMenuWheelsSetup)
      {
        for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
        {
          Wheel w = m_GamePanel.m_Wheels1[ii];
          for (int jj = 0 ; jj < 10 ; ++jj)
          {
            wheelText = (Transform)Instantiate(m_WheelTextGameModePrefab);
            wheelText.transform.parent = w.transform;
            wheelText.transform.localPosition = Vector3.zero;
            wheelText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
            w.m_WheelTexts.Add(wheelText);

            wheelIcon = (Transform)Instantiate(m_WheelIconPrefab);
            wheelIcon.transform.parent = w.transform;
            wheelIcon.transform.localPosition = Vector3.zero;
            wheelIcon.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
            w.m_WheelIcons.Add(wheelIcon);
          }
        }

        for (int ii = 0 ; ii < m_GamePanel.m_Wheels2.Length ; ++ii)
        {
          Wheel w = m_GamePanel.m_Wheels2[ii];
          for (int jj = 0 ; jj < 10 ; ++jj)
          {
            wheelText = (Transform)Instantiate(m_WheelTextSmallOffsetPrefab);
            wheelText.transform.parent = w.transform;
            wheelText.transform.localPosition = Vector3.zero;
            wheelText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
            w.m_WheelTexts.Add(wheelText);

            wheelIcon = (Transform)Instantiate(m_WheelIconPrefab);
            wheelIcon.transform.parent = w.transform;
            wheelIcon.transform.localPosition = Vector3.zero;
            wheelIcon.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
            w.m_WheelIcons.Add(wheelIcon);
          }
        }

        m_bGameMenuWheelsSetup = true;
      }

      // The game menu and more-games panels sit at the same camera height, so only one of them is
      // kept active.
      m_GameMenuPanel.gameObject.SetActiveRecursively(true);
      m_MoreGamesPanel.gameObject.SetActiveRecursively(false);

      // Resets the back button's z rotation, which PunchBackButton tweens to 90 degrees, so the
      // button is upright when the panel appears.
      Quaternion quat = m_GamePanel.m_BackButton.transform.localRotation;
      Vector3 angles = quat.eulerAngles;
      angles.z = 0;
      quat.eulerAngles = angles;
      m_GamePanel.m_BackButton.transform.localRotation = quat;
      m_GamePanel.transform.Find("ButtonHint").gameObject.SetActiveRecursively(false);
    }
    else if (m_eMode == Mode.MoreGames)
    {
      m_GamePanel = m_MoreGamesPanel;

      if (!m_bMoreGamesWheelsSetup)
      {
        for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
        {
          Wheel w = m_GamePanel.m_Wheels1[ii];
          for (int jj = 0 ; jj < 10 ; ++jj)
          {
            wheelText = (Transform)Instantiate(m_WheelTextMoreGamesPrefab);
            wheelText.transform.parent = w.transform;
            wheelText.transform.localPosition = Vector3.zero;
            wheelText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
            w.m_WheelTexts.Add(wheelText);

            wheelIcon = (Transform)Instantiate(m_WheelIconPrefab);
            wheelIcon.transform.parent = w.transform;
            wheelIcon.transform.localPosition = Vector3.zero;
            wheelIcon.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
            w.m_WheelIcons.Add(wheelIcon);
          }
        }

        m_bMoreGamesWheelsSetup = true;
      }

      m_MoreGamesPanel.gameObject.SetActiveRecursively(true);
      m_GameMenuPanel.gameObject.SetActiveRecursively(false);

      Quaternion quat = m_MoreGamesPanel.m_BackButton.transform.localRotation;
      Vector3 angles = quat.eulerAngles;
      angles.z = 0;
      quat.eulerAngles = angles;
      m_MoreGamesPanel.m_BackButton.transform.localRotation = quat;
      m_GamePanel.transform.Find("ButtonHint").gameObject.SetActiveRecursively(false);
    }
    else if (m_eMode == Mode.Game)
    {
      // Game mode info
      m_fGameTimer = GetGameModeTime();
      // Resets the per-game counters and flags. The clock was just set to the full game time, but
      // UpdateGame only drains it after OnWallSlideDone sets m_bGameModeStarted and StartGame
      // activates the timer.
      m_iFailures = 0;
      m_iSuccess = 0;
      m_bGameModeStarted = false;
      m_bGameModeEnded = false;
      m_bTimerActive = false;
      m_bScorePosted = false;
      m_bScorePostedFacebook = false;
      m_bScorePostedTwitter = false;

      // Which UI panel to use
      if (IsBasicMode())
      {
        // Normal mode uses the complex panel when the layout has a second barrel (SeriesB) and the
        // simple panel otherwise. Exactly one of the three play panels ends up active.
        m_SimplePanel.gameObject.SetActiveRecursively(m_GameModeInfo.m_SeriesB.Length == 0);
        m_ComplexPanel.gameObject.SetActiveRecursively(m_GameModeInfo.m_SeriesB.Length > 0);
        m_InvertedPanel.gameObject.SetActiveRecursively(false);
        m_GamePanel = m_GameModeInfo.m_SeriesB.Length > 0 ? m_ComplexPanel : m_SimplePanel;
      }
      else
      {
        m_SimplePanel.gameObject.SetActiveRecursively(false);
        m_ComplexPanel.gameObject.SetActiveRecursively(false);
        m_InvertedPanel.gameObject.SetActiveRecursively(true);
        m_GamePanel = m_InvertedPanel;
        // The inverted panel's value box shows a prompt instead of a target. The two-line Series
        // prompt gets a smaller character size.
        GetSpriteText(m_GamePanel.m_ValuePanel, "Text").Text = IsInvertedMode() ? "Think!" : "What's\nNext?";
        GetSpriteText(m_GamePanel.m_ValuePanel, "Text").SetCharacterSize(IsInvertedMode() ? 0.2f : 0.16f);
      }

      // Only challenge games show the clock and the skull counter.
      m_GamePanel.SetTimeMode(!IsCasualMode());
      m_GamePanel.SetLimitedMode(!IsCasualMode());

      m_GamePanel.ResetCounters();

      Quaternion quat = m_GamePanel.m_BackButton.transform.localRotation;
      Vector3 angles = quat.eulerAngles;
      angles.z = 0;
      quat.eulerAngles = angles;
      m_GamePanel.m_BackButton.transform.localRotation = quat;

      // In challenge games the value box moves right to x 0.34, beside the clock. Casual games
      // centre it at 0.
      float fPos = IsCasualMode() ? 0.0f : 0.34f;
      Vector3 vPos = m_GamePanel.m_ValuePanel.transform.localPosition;
      vPos.x = fPos;
      m_GamePanel.m_ValuePanel.transform.localPosition = vPos;

      m_bHelpAskedFacebook = false;
      // Asking friends for help is offered only in casual games, and the check mark is cleared for
      // the new game.
      m_GamePanel.m_AskFriendsButton.SetActiveRecursively(IsCasualMode());
      m_GamePanel.m_AskFriendsButtonCheck.SetActiveRecursively(false);

      UpdateScorePanels();

      // Every wheel starts at angle 0, which is slot 0, before SetupWheels fills it.
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
      {
        Wheel w = m_GamePanel.m_Wheels1[ii];
        w.SetAngle(0.0f);
      }
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels2.Length ; ++ii)
      {
        Wheel w = m_GamePanel.m_Wheels2[ii];
        w.SetAngle(0.0f);
      }
      if (m_GamePanel.m_OperatorWheel)
        m_GamePanel.m_OperatorWheel.SetAngle(0.0f);

      // Flags wheel setup and runs it at once. If Series numbers fail validation, Update retries
      // the setup on later frames.
      m_bSetupWheels = true;
      UpdateSetupWheels();

      // Hides the sync indicator left over from an earlier ask-friends post.
      m_GamePanel.transform.Find("SyncFacebook").gameObject.SetActiveRecursively(false);
    }

    m_fButtonHintTimer = 0;
  }

  /// <summary>
  /// Runs every frame but acts only while m_bSetupWheels is set. It fills the wheels and, in Normal
  /// mode, draws a target. In Series mode it also checks that every drawn series ends in a whole
  /// number below 999 in size and is not constant. Any failure leaves the flag set, so the draw is
  /// repeated next frame.
  /// </summary>
  public virtual void UpdateSetupWheels()
  {
    if (m_bSetupWheels)
    {
      SetupWheels();

      // StartRound reads the m_Values that SetupWheels has just written, so it must run after it.
      if (IsBasicMode())
        StartRound();

      m_bNumbersValid = true;

      if (IsSeriesMode())
      {
        for (int ii = 0 ; ii < m_Series.length ; ++ii)
        {
          float[] values = (float[])m_Series[ii];
          float value = values[5];
          if (Mathf.Abs(value) >= 999 || value - Mathf.RoundToInt(value) != 0)
          {
            m_bNumbersValid = false;
            break;
          }
          // A constant series such as 3, 3, 3, 3, 3, 3 fails this test and the whole set of ten is
          // drawn again.
          if (values[0] == values[1] && values[0] == values[2] && values[0] == values[3] && values[0] == values[4] && values[0] == values[5])
          {
            m_bNumbersValid = false;
            break;
          }
        }
      }

      if (m_bNumbersValid)
        m_bSetupWheels = false;
    }
  }

  /// <summary>
  /// Challenge only: shows the current count of correct answers and the higher of that count and
  /// the top local score. The top score is the first entry because PostLocalScore keeps the list in
  /// descending order.
  /// </summary>
  public virtual void UpdateScorePanels()
  {
    if (!IsCasualMode())
    {
      Array localScores = GetLocalScores((int)m_eGameMode, m_iDifficulty);
      int iBestScore = localScores.length <= 0 ? 0 : (int)localScores[0];

      GetSpriteText(m_GamePanel.m_CurrentScorePanel, "Text").Text = string.Empty + m_iSuccess;
      GetSpriteText(m_GamePanel.m_BestScorePanel, "Text").Text = string.Empty + Mathf.Max(iBestScore, m_iSuccess);
    }
  }

  /// <summary>
  /// Coroutine that shows one state of the highscore overlay. Board states load rows from the local
  /// list (m_iHighscoreTime -1) or from the server, waiting for the response; Submit fills the
  /// end-of-game form. Branches without a yield finish inside the StartCoroutine_Auto call, and
  /// callers rely on that.
  /// </summary>
  public virtual IEnumerator SetHighscoreMode(HighscoreMode eMode)
  {
    m_eHighscoreMode = eMode;

    m_HighscoresPanel.gameObject.SetActiveRecursively(m_eHighscoreMode != HighscoreMode.Hidden);
    // The board is visible in every state except Hidden and Submit, including the three filter
    // menus, which open over it.
    m_HighscoresPanel.transform.Find("HighscoresBoard").gameObject.SetActiveRecursively(m_eHighscoreMode != HighscoreMode.Hidden && m_eHighscoreMode != HighscoreMode.Submit);
    m_HighscoresPanel.transform.Find("SubmitForm").gameObject.SetActiveRecursively(m_eHighscoreMode == HighscoreMode.Submit);

    // Normal mode has the long difficulty menu; Inverted and Series use the shorter one.
    m_HighscoreMenuDifficulty.SetActiveRecursively(m_eHighscoreMode == HighscoreMode.MenuDifficulty && m_iHighscoreMode == (int)GameMode.NormalChallenge);
    m_HighscoreMenuDifficultySimple.SetActiveRecursively(m_eHighscoreMode == HighscoreMode.MenuDifficulty && m_iHighscoreMode != (int)GameMode.NormalChallenge);
    m_HighscoreMenuMode.SetActiveRecursively(m_eHighscoreMode == HighscoreMode.MenuMode);
    m_HighscoreMenuTime.SetActiveRecursively(m_eHighscoreMode == HighscoreMode.MenuTime);

    m_HighscoreTitle.Text = m_eHighscoreMode == HighscoreMode.Submit ? "Submit Your Score!" : "Browse Highscores";

    m_HighscoreBoardMessage.Text = string.Empty;
    // Sync indicators are cleared on every state change. PostScore and OnHighscoresPostFacebook
    // turn them back on while a request runs.
    m_HighscoresPanel.transform.Find("SubmitForm/SyncPost").gameObject.SetActiveRecursively(false);
    m_HighscoresPanel.transform.Find("SubmitForm/SyncFacebook").gameObject.SetActiveRecursively(false);

    if (eMode == HighscoreMode.Highscores)
    {
      // Rows from an earlier display are removed and the list scrolls back to the top before it is
      // refilled.
      m_HighscoresList.ClearList(true);
      m_HighscoresList.ScrollListTo(0.0f);

      m_HighscoreMenuDifficultyLabel.Text = GetDifficultyName(m_iHighscoreDifficulty);
      m_HighscoreMenuModeLabel.Text = GetHighscoreModeName(m_iHighscoreMode);
      m_HighscoreMenuTimeLabel.Text = GetHighscoreTimeName(m_iHighscoreTime);

      if (m_iHighscoreTime != -1)
      {
        m_HighscoreBoardMessage.Text = "Loading scores...";

        // Disposes of any earlier request object before getScores starts a new one in m_www, which
        // this coroutine then waits on.
        if (m_HSController.m_www != null)
          m_HSController.m_www.Dispose();

        m_HSController.getScores(m_iHighscoreMode, m_iHighscoreDifficulty, m_iHighscoreTime);

        yield return m_HSController.m_www;

        if (!string.IsNullOrEmpty(m_HSController.m_www.error))
        {
          m_HighscoreBoardMessage.Text = "There was an error getting the scores from the server.";
        }
        else
        {
          string szHighscores = m_HSController.m_www.text;
          // The reply is a '~'-separated list of name and score pairs. For 'A~12~B~9' there are 4
          // parts and 2 rows. A trailing '~' adds an odd part that datas.Length / 2 drops. An
          // empty reply splits into one part and shows the no-score message.
          string[] datas = szHighscores.Split ('~');
          if (datas.Length > 1)
          {
            m_HighscoreBoardMessage.Text = string.Empty;
            for (int ii = 0 ; ii < datas.Length / 2 ; ++ii)
            {
              string szName = datas[ii * 2 + 0];
              string szScore = datas[ii * 2 + 1];

              // Odd rows use the alternate prefab, and ranks are written 1-based with a trailing
              // dash.
              UIListItemContainer highscoreItem = (UIListItemContainer)Instantiate(ii % 2 != 0 ? m_HighscoreItemPrefabOdd : m_HighscoreItemPrefab);
              (highscoreItem.transform.Find("Rank").GetComponent(typeof(SpriteText)) as SpriteText).Text = (ii + 1) + "-";
              (highscoreItem.transform.Find("Name").GetComponent(typeof(SpriteText)) as SpriteText).Text = szName;
              (highscoreItem.transform.Find("Score").GetComponent(typeof(SpriteText)) as SpriteText).Text = szScore;

              m_HighscoresList.AddItem(highscoreItem);
            }
          }
          else
          {
            m_HighscoreBoardMessage.Text = "No score yet.";
          }
        }
      }
      else // Local scores
      {
        // Local rows come from the PlayerInfo list for the chosen mode and difficulty, which is
        // already sorted high to low. Every local row is labelled Local.
        Array scores = GetLocalScores(m_iHighscoreMode, m_iHighscoreDifficulty);
        if (scores.length > 0)
        {
          for (int ii = 0 ; ii < scores.length ; ++ii)
          {
            string szName = "Local";
            string szScore = string.Empty + scores[ii];

            UIListItemContainer highscoreItem = (UIListItemContainer)Instantiate(ii % 2 != 0 ? m_HighscoreItemPrefabOdd : m_HighscoreItemPrefab);
            (highscoreItem.transform.Find("Rank").GetComponent(typeof(SpriteText)) as SpriteText).Text = (ii + 1) + "-";
            (highscoreItem.transform.Find("Name").GetComponent(typeof(SpriteText)) as SpriteText).Text = szName;
            (highscoreItem.transform.Find("Score").GetComponent(typeof(SpriteText)) as SpriteText).Text = szScore;

            m_HighscoresList.AddItem(highscoreItem);
          }
        }
        else
        {
          m_HighscoreBoardMessage.Text = "No score yet.";
        }
      }
    }
    else if (eMode == HighscoreMode.Submit)
    {
      // Compares against the best local score before the caller runs PostLocalScore. This branch
      // has no yield, so it finishes inside StartCoroutine_Auto and the new score is not yet in
      // the list. With a best of 8, a result of 9 adds the new-highscore line and a result of 8
      // does not.
      Array localScores = GetLocalScores((int)m_eGameMode, m_iDifficulty);
      int iBestScore = localScores.length <= 0 ? 0 : (int)localScores[0];

      // The count is wrapped in color tags. The word answer takes an s unless the count is 0 or 1.
      m_HighscoreSubmitMessage.Text = "You correctly entered [#33dd33]" + m_iSuccess + " [#ffffff]answer" + (m_iSuccess <= 1 ? string.Empty : "s") + ".";
      if (m_iSuccess > iBestScore)
        m_HighscoreSubmitMessage.Text += "\n[#33dd33]New highscore!";

      // After a successful post the submit button is hidden, the posted message is shown and the
      // name field is locked, so the same score is not sent twice.
      m_HighscoresPanel.transform.Find("SubmitForm/ButtonSubmit").gameObject.SetActiveRecursively(!m_bScorePosted);
      m_HighscoresPanel.transform.Find("SubmitForm/PostMessage").gameObject.SetActiveRecursively(m_bScorePosted);
      m_HighscoresPanel.transform.Find("SubmitForm/CheckFacebook").gameObject.SetActiveRecursively(m_bScorePostedFacebook);

      m_HighscoreName.controlIsEnabled = !m_bScorePosted;
    }
  }

  /// <summary>
  /// Fills each wheel's values and display texts and rebuilds its 10 text objects with the prefab
  /// that suits its content. Normal and Inverted put the mode's SeriesA layout on top; Series fills
  /// five top wheels from ten freshly drawn series. The bottom row is SeriesB plus the operator
  /// wheel in Normal mode, or one answer wheel of 10 candidates in Inverted and Series.
  /// </summary>
  public virtual void SetupWheels()
  {
    Transform   wheelText = null;
    Wheel     wheel = null;
    WheelInfo   wheelInfo = null;

    // Barrel sizes: Normal and Inverted show one wheel per SeriesA entry, and Series always five.
    // The second barrel holds SeriesB in Normal mode and the single answer wheel otherwise; for
    // one-barrel Normal layouts it is left as it is.
    if (IsBasicMode() || IsInvertedMode())
      m_GamePanel.m_Barrel1.SetNbWheels(m_GameModeInfo.m_SeriesA.Length);
    else
      m_GamePanel.m_Barrel1.SetNbWheels(5);

    if (IsBasicMode() && m_GameModeInfo.m_SeriesB.Length > 0)
      m_GamePanel.m_Barrel2.SetNbWheels(m_GameModeInfo.m_SeriesB.Length);
    else if (!IsBasicMode())
      m_GamePanel.m_Barrel2.SetNbWheels(1);

    if (IsBasicMode() || IsInvertedMode())
    {
      for (int ii = 0 ; ii < m_GameModeInfo.m_SeriesA.Length ; ++ii)
      {
        wheel = m_GamePanel.m_Wheels1[ii];
        wheelInfo = m_GameModeInfo.m_SeriesA[ii];

        // Each WheelInfo is one of three kinds, checked in this order: fixed numbers, random
        // numbers drawn from per-slot ranges, or operators. Number wheels fill m_Values and
        // m_ValuesText; operator wheels fill only m_ValuesText.
        if (wheelInfo.m_Numbers.Length > 0)
        {
          wheelText = IsInvertedMode() ? m_WheelTextSmallPrefab : m_WheelTextPrefab;

          wheelInfo.m_Values = new int[wheelInfo.m_Numbers.Length];
          wheelInfo.m_ValuesText = new string[wheelInfo.m_Numbers.Length];
          for (int jj = 0 ; jj < wheelInfo.m_Numbers.Length ; ++jj)
          {
            wheelInfo.m_Values[jj] = wheelInfo.m_Numbers[jj];
            wheelInfo.m_ValuesText[jj] = string.Empty + wheelInfo.m_Values[jj];
          }
        }
        else if (wheelInfo.m_RandomNumbers.Length > 0)
        {
          wheelText = IsInvertedMode() ? m_WheelTextSmallPrefab : m_WheelTextPrefab;

          wheelInfo.m_Values = new int[wheelInfo.m_RandomNumbers.Length];
          wheelInfo.m_ValuesText = new string[wheelInfo.m_RandomNumbers.Length];
          for (int jj = 0 ; jj < wheelInfo.m_RandomNumbers.Length ; ++jj)
          {
            // Each slot's value is a random float in its x-to-y range, rounded to the nearest
            // integer. A range of 1 to 9 gives 1 to 9, with the two end values about half as
            // likely as the middle ones.
            wheelInfo.m_Values[jj] = Mathf.RoundToInt(UnityEngine.Random.Range(wheelInfo.m_RandomNumbers[jj].x, wheelInfo.m_RandomNumbers[jj].y));
           wheelInfo.m_ValuesText[jj]  = string.Empty + wheelInfo.m_Values[jj];
          }
        }
        else if (wheelInfo.m_Operators.Length > 0)
        {
          wheelText = m_WheelTextOperatorPrefab;

          wheelInfo.m_ValuesText = new string[wheelInfo.m_Operators.Length];
          for (int jj = 0 ; jj < wheelInfo.m_Operators.Length ; ++jj)
            wheelInfo.m_ValuesText[jj] = GetOperatorText(wheelInfo.m_Operators[jj]);
        }

        // Object.Destroy takes effect at the end of the frame. Clearing the list means only the
        // new text objects are addressed from here on.
        for (int jj = 0 ; jj < wheel.m_WheelTexts.length ; ++jj)
        {
          Transform child = (Transform)wheel.m_WheelTexts[jj];
          Object.Destroy(child.gameObject);
        }
        wheel.m_WheelTexts.Clear();

        for (int jj = 0 ; jj < 10 ; ++jj)
        {
          Transform newText = (Transform)Instantiate(wheelText);
          newText.transform.parent = wheel.transform;
          newText.transform.localPosition = Vector3.zero;
          newText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
          wheel.m_WheelTexts.Add(newText);
        }
      }
    }
    else if (IsSeriesMode())
    {
      // Draws ten new series into m_Series from the pool for m_iDifficulty.
      SetupDifficultySeries();

      for (int ii = 0 ; ii < 5 ; ++ii)
      {
        wheel = m_GamePanel.m_Wheels1[ii];
        wheelInfo = m_SeriesWheelInfos[ii];
        wheelText = m_WheelTextSmallPrefab;

        // Slot jj of top wheel ii shows element ii of series jj, so reading one slot across the
        // five wheels gives the first five numbers of one series.
        wheelInfo.m_Values = new int[10];
        wheelInfo.m_ValuesText = new string[10];
        for (int jj = 0 ; jj < 10 ; ++jj)
        {
          float[] values = (float[])m_Series[jj];

          wheelInfo.m_Values[jj] = (int)values[ii];
          wheelInfo.m_ValuesText[jj] = string.Empty + wheelInfo.m_Values[jj];
        }

        for (int jj = 0 ; jj < wheel.m_WheelTexts.length ; ++jj)
        {
          Transform child = (Transform)wheel.m_WheelTexts[jj];
          Object.Destroy(child.gameObject);
        }
        wheel.m_WheelTexts.Clear();

        for (int jj = 0 ; jj < 10 ; ++jj)
        {
          Transform newText = (Transform)Instantiate(wheelText);
          newText.transform.parent = wheel.transform;
          newText.transform.localPosition = Vector3.zero;
          newText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
          wheel.m_WheelTexts.Add(newText);
        }
      }
    }

    if (IsBasicMode())
    {
      for (int ii = 0 ; ii < m_GameModeInfo.m_SeriesB.Length ; ++ii)
      {
        wheel = m_GamePanel.m_Wheels2[ii];
        wheelInfo = m_GameModeInfo.m_SeriesB[ii];

        if (wheelInfo.m_Numbers.Length > 0)
        {
          wheelText = m_WheelTextPrefab;

          wheelInfo.m_Values = new int[wheelInfo.m_Numbers.Length];
          wheelInfo.m_ValuesText = new string[wheelInfo.m_Numbers.Length];
          for (int jj = 0 ; jj < wheelInfo.m_Numbers.Length ; ++jj)
          {
            wheelInfo.m_Values[jj] = wheelInfo.m_Numbers[jj];
            wheelInfo.m_ValuesText[jj] = string.Empty + wheelInfo.m_Values[jj];
          }
        }
        else if (wheelInfo.m_RandomNumbers.Length > 0)
        {
          wheelText = m_WheelTextPrefab;

          wheelInfo.m_Values = new int[wheelInfo.m_RandomNumbers.Length];
          wheelInfo.m_ValuesText = new string[wheelInfo.m_RandomNumbers.Length];
          for (int jj = 0 ; jj < wheelInfo.m_RandomNumbers.Length ; ++jj)
          {
            wheelInfo.m_Values[jj] = Mathf.RoundToInt(UnityEngine.Random.Range(wheelInfo.m_RandomNumbers[jj].x, wheelInfo.m_RandomNumbers[jj].y));
           wheelInfo.m_ValuesText[jj]  = string.Empty + wheelInfo.m_Values[jj];
          }
        }
        else if (wheelInfo.m_Operators.Length > 0)
        {
          wheelText = m_WheelTextOperatorPrefab;

          wheelInfo.m_ValuesText = new string[wheelInfo.m_Operators.Length];
          for (int jj = 0 ; jj < wheelInfo.m_Operators.Length ; ++jj)
            wheelInfo.m_ValuesText[jj] = GetOperatorText(wheelInfo.m_Operators[jj]);
        }

        for (int jj = 0 ; jj < wheel.m_WheelTexts.length ; ++jj)
        {
          Transform child = (Transform)wheel.m_WheelTexts[jj];
          Object.Destroy(child.gameObject);
        }
        wheel.m_WheelTexts.Clear();

        for (int jj = 0 ; jj < 10 ; ++jj)
        {
          Transform newText = (Transform)Instantiate(wheelText);
          newText.transform.parent = wheel.transform;
          newText.transform.localPosition = Vector3.zero;
          newText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
          wheel.m_WheelTexts.Add(newText);
        }
      }

      if (m_GameModeInfo.m_SeriesB.Length > 0)
      {
        // The central operator wheel combines the two barrel results. Its texts use the horizontal
        // prefab.
        wheel = m_GamePanel.m_OperatorWheel;
        wheelInfo = m_GameModeInfo.m_Operators;

        wheelInfo.m_ValuesText = new string[wheelInfo.m_Operators.Length];
        for (int jj = 0 ; jj < wheelInfo.m_Operators.Length ; ++jj)
          wheelInfo.m_ValuesText[jj] = GetOperatorText(wheelInfo.m_Operators[jj]);

        for (int jj = 0 ; jj < wheel.m_WheelTexts.length ; ++jj)
        {
          Transform child = (Transform)wheel.m_WheelTexts[jj];
          Object.Destroy(child.gameObject);
        }
        wheel.m_WheelTexts.Clear();

        for (int jj = 0 ; jj < 10 ; ++jj)
        {
          Transform newText = (Transform)Instantiate(m_WheelTextHorizontalPrefab);
          newText.transform.parent = wheel.transform;
          newText.transform.localPosition = Vector3.zero;
          newText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
          wheel.m_WheelTexts.Add(newText);
        }
      }
    }
    else if (IsInvertedMode() )
    {
      // Inverted answer wheel: ten distinct whole-number results below 999 in size, each from a
      // random setting of the top wheels. SetSpinValues later makes sure the actual result is
      // among them.
      wheel = m_GamePanel.m_Wheels2[0];
      m_InvertedResults.Clear();

      wheelText = m_WheelTextSmallPrefab;

      m_InvertedWheelInfo.m_Values = new int[10];
      m_InvertedWheelInfo.m_ValuesText = new string[10];
      for (int jj = 0 ; jj < 10 ; ++jj)
      {
        float value;
        // Draws again until the result is whole, below 999 in size and not already in the
        // candidate list.
        while (true)
        {
          value = GetRandomInvertedResult();
          if (Mathf.Abs(value) < 999 && value - Mathf.RoundToInt(value) == 0 && !IsResultAlreadyInList(value, m_InvertedResults))
            break;
        }

      m_InvertedResults.Add(value);
        m_InvertedWheelInfo.m_Values[jj] = (int)value;
        m_InvertedWheelInfo.m_ValuesText[jj] = (string.Empty + m_InvertedWheelInfo.m_Values[jj]);
      }

      for (int jj = 0 ; jj < wheel.m_WheelTexts.length ; ++jj)
      {
        Transform child = (Transform)wheel.m_WheelTexts[jj];
        Object.Destroy(child.gameObject);
      }
      wheel.m_WheelTexts.Clear();

      for (int jj = 0 ; jj < 10 ; ++jj)
      {
        Transform newText = (Transform)Instantiate(wheelText);
        newText.transform.parent = wheel.transform;
        newText.transform.localPosition = Vector3.zero;
        newText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
        wheel.m_WheelTexts.Add(newText);
      }
    }
    else if (IsSeriesMode() )
    {
      // Series answer wheel: slot jj holds the sixth value of series jj, matching the series shown
      // in slot jj of the top wheels.
      wheel = m_GamePanel.m_Wheels2[0];
      m_SeriesResults.Clear();

      wheelText = m_WheelTextSmallPrefab;

      m_SeriesWheelInfo.m_Values = new int[10];
      m_SeriesWheelInfo.m_ValuesText = new string[10];
      for (int jj = 0 ; jj < 10 ; ++jj)
      {
        float[] values = (float[])m_Series[jj];
        float value = values[5];

        m_SeriesResults.Add(value);
        m_SeriesWheelInfo.m_Values[jj] = (int)value;
        m_SeriesWheelInfo.m_ValuesText[jj] = string.Empty + m_SeriesWheelInfo.m_Values[jj];
      }

      for (int jj = 0 ; jj < wheel.m_WheelTexts.length ; ++jj)
      {
        Transform child = (Transform)wheel.m_WheelTexts[jj];
        Object.Destroy(child.gameObject);
      }
      wheel.m_WheelTexts.Clear();

      for (int jj = 0 ; jj < 10 ; ++jj)
      {
        Transform newText = (Transform)Instantiate(wheelText);
        newText.transform.parent = wheel.transform;
        newText.transform.localPosition = Vector3.zero;
        newText.transform.localRotation = Quaternion.AngleAxis(22.5f + jj * 36.0f, new Vector3(1,0,0));
        wheel.m_WheelTexts.Add(newText);
      }
    }
  }

  /// <summary>
  /// Picks a random target by simulating a random wheel setting. Operators have no precedence and
  /// are applied left to right from a start of 0. For example, 2 + 1 x 2 gives 0+2=2, 2+1=3, 3x2=6.
  /// Zero values leave the running value unchanged, as in OnAccept.
  /// </summary>
  public virtual void StartRound()
  {
    int value = 0;
    for ( ; ; )
    {
      WheelInfo     wheelInfo;
      float   fValue1 = 0.0f;
      Operator  eOp1 = Operator.Add;
      // An operator wheel only sets the operator for the number wheels after it. A number wheel
      // applies the last operator seen, which is Add before any operator appears.
      for (int ii = 0 ; ii < m_GameModeInfo.m_SeriesA.Length ; ++ii)
      {
        wheelInfo = m_GameModeInfo.m_SeriesA[ii];

        value = 0;
        if (wheelInfo.m_Numbers.Length > 0)
          value = wheelInfo.m_Values[Maths.RandomInt(wheelInfo.m_Values.Length)];
        else if (wheelInfo.m_RandomNumbers.Length > 0)
          value = wheelInfo.m_Values[Maths.RandomInt(wheelInfo.m_Values.Length)];
        else if (wheelInfo.m_Operators.Length > 0)
          eOp1 = wheelInfo.m_Operators[Maths.RandomInt(wheelInfo.m_Operators.Length)];

        if (value != 0)
          if (eOp1 == Operator.Add)
            fValue1 += value;
          else if (eOp1 == Operator.Subtract)
            fValue1 -= value;
          else if (eOp1 == Operator.Multiply)
            fValue1 *= value;
          else if (eOp1 == Operator.Divide)
            fValue1 /= value;
      }

      float fValue2 = 0.0f;
      Operator eOp2 = Operator.Add;
      for (int ii = 0 ; ii < m_GameModeInfo.m_SeriesB.Length ; ++ii)
      {
        wheelInfo = m_GameModeInfo.m_SeriesB[ii];

        value = 0;
        if (wheelInfo.m_Numbers.Length > 0)
          value = wheelInfo.m_Values[Maths.RandomInt(wheelInfo.m_Values.Length)];
        else if (wheelInfo.m_RandomNumbers.Length > 0)
          value = wheelInfo.m_Values[Maths.RandomInt(wheelInfo.m_Values.Length)];
        else if (wheelInfo.m_Operators.Length > 0)
          eOp2 = wheelInfo.m_Operators[Maths.RandomInt(wheelInfo.m_Operators.Length)];

        if (value != 0)
          if (eOp2 == Operator.Add)
            fValue2 += value;
          else if (eOp2 == Operator.Subtract)
            fValue2 -= value;
          else if (eOp2 == Operator.Multiply)
            fValue2 *= value;
          else if (eOp2 == Operator.Divide)
            fValue2 /= value;
      }

      // With a second barrel, a random central operator combines the two barrel results, as
      // OnAccept does with the operator wheel's slot. A top result of 6, a bottom result of 3 and
      // x give 18.
      m_fRoundValue = fValue1;

      if (m_GameModeInfo.m_SeriesB.Length > 0)
      {
        eOp2 = m_GameModeInfo.m_Operators.m_Operators[Maths.RandomInt(m_GameModeInfo.m_Operators.m_Operators.Length)];
        if (eOp2 == Operator.Add)
          m_fRoundValue += fValue2;
        else if (eOp2 == Operator.Subtract)
          m_fRoundValue -= fValue2;
        else if (eOp2 == Operator.Multiply)
          m_fRoundValue *= fValue2;
        else if (eOp2 == Operator.Divide)
          m_fRoundValue /= fValue2;
      }

      // Draws repeat until the target is whole, because division can give fractions the player
      // could never match. For 7 ÷ 2 = 3.5, a new setting is drawn.
      if (m_fRoundValue - Mathf.RoundToInt(m_fRoundValue) == 0)
        break;
    }

    // Shows the target and lets the player ask friends for help again for this new round.
    GetSpriteText(m_GamePanel.m_ValuePanel, "Text").Text = string.Empty + m_fRoundValue;
    m_bHelpAskedFacebook = false;
    m_GamePanel.m_AskFriendsButtonCheck.SetActiveRecursively(false);
  }

  /// <summary>
  /// Coroutine for the accept button, read according to the current mode. In menus it acts on the
  /// selected entry. In a game it computes the player's value from the wheel slots and compares it
  /// with m_fRoundValue. A wrong challenge answer turns a skull; the third one waits two seconds,
  /// then opens the submit form or returns to the game menu.
  /// </summary>
  public virtual IEnumerator OnAccept()
  {
    m_GamePanel.PunchAcceptButton();

    bool bDoButtonSound = true;
    if (m_eMode == Mode.MainMenu)
    {
      Wheel wheel = null;
      MainMenu eMainSelection = MainMenu.Play;
      // The selection is computed in the loop's step from the wheel just read, so the result is
      // the selection of the last wheel in Wheels1, wrapped at 5 entries. With no wheels it stays
      // Play.
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; eMainSelection = (MainMenu)GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), 5), ++ii)
        wheel = m_GamePanel.m_Wheels1[ii];

      if (eMainSelection == MainMenu.Play)
      {
        PlaySFXSound(m_WallSlideSound);
        // Slides the camera to the game menu height. OnWallSlideDone sets the final position when
        // the tween ends.
        m_fTargetCamPosY = -5.4f;
        m_fTargetCamPosZ = -4.2f;
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash ("y", m_fTargetCamPosY, "z", m_fTargetCamPosZ, "time", 1.0f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnWallSlideDone"));
        SetMode(Mode.GameMenu);
      }
      else if (eMainSelection == MainMenu.Highscores)
      {
        m_eReturnHighscoreMode = HighscoreMode.Hidden;
        StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
      }
      else if (eMainSelection == MainMenu.ToggleMusic)
      {
        ToggleMusic();
      }
      else if (eMainSelection == MainMenu.ToggleSounds)
      {
        ToggleSound();
      }
      else if (eMainSelection == MainMenu.MoreGames)
      {
        PlaySFXSound(m_WallSlideSound);
        m_fTargetCamPosY = -5.4f;
        m_fTargetCamPosZ = -4.2f;
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash ("y", m_fTargetCamPosY, "z", m_fTargetCamPosZ, "time", 1.0f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnWallSlideDone"));
        SetMode(Mode.MoreGames);
      }
    }
    else if (m_eMode == Mode.GameMenu)
    {
      // The game's layout comes from the family chosen on the mode wheel, at the chosen
      // difficulty.
      m_GameModeInfo = m_SelectedGameModeInfos[m_iDifficulty];

      PlaySFXSound(m_WallSlideSound);

      if (IsBasicMode())
      {
        // Two-barrel Normal layouts sit lower than one-barrel ones, and the Inverted and Series
        // panel has its own height.
        m_fTargetCamPosY = m_GameModeInfo.m_SeriesB.Length > 0 ? -11.65f : -11.0f;
        m_fTargetCamPosZ = m_GameModeInfo.m_SeriesB.Length > 0 ? -4.4f : -4.2f;
      }
      else
      {
        m_fTargetCamPosY = -11.5f;
        m_fTargetCamPosZ = -4.2f;
      }
      iTween.MoveTo(Camera.main.gameObject, iTween.Hash ("y", m_fTargetCamPosY, "z", m_fTargetCamPosZ, "time", 1.0f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnWallSlideDone"));
      SetMode(Mode.Game);
    }
    else if (m_eMode == Mode.MoreGames)
    {
      int iSelection = 0;
      Wheel wheel = null;
      // Same last-wheel selection as the main menu, wrapped at the number of other games, so it
      // indexes m_OtherGamesInfos directly.
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; iSelection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), m_OtherGamesInfos.Length), ++ii)
        wheel = m_GamePanel.m_Wheels1[ii];

      PlaySFXSound(m_ButtonSound);
      bDoButtonSound = false;

      OpenGameLink(iSelection);
    }
    else
    {
      // Accepting is ignored while the wheels spin, so a result is never judged against half-set
      // values.
      if (!m_bSpinningWheels)
      {
        Wheel wheel;
        WheelInfo wheelInfo;

        float fFinalValue = 0.0f;
        if (IsBasicMode())
        {
          int value = 0;

          // Top
          float fValueA = 0.0f;
          Operator eCurrentOp = Operator.Add;
          for (int ii = 0 ; ii < m_GameModeInfo.m_SeriesA.Length ; ++ii)
          {
            wheel = m_GamePanel.m_Wheels1[ii];
            wheelInfo = m_GameModeInfo.m_SeriesA[ii];

            value = 0;
            if (wheelInfo.m_Numbers.Length > 0)
            {
              // Maps the wheel angle to a slot. An angle of -72 gives round(72 / 36) = 2, and with
              // three numbers GetLoopingSelection(2, 3) is slot 2. A value list shorter than 10
              // repeats around the wheel.
              int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), wheelInfo.m_Numbers.Length);
              value = wheelInfo.m_Values[selection];
            }
            else if (wheelInfo.m_RandomNumbers.Length > 0)
            {
              int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), wheelInfo.m_RandomNumbers.Length);
              value = wheelInfo.m_Values[selection];
            }
            else if (wheelInfo.m_Operators.Length > 0)
            {
              int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), wheelInfo.m_Operators.Length);
              eCurrentOp = wheelInfo.m_Operators[selection];
            }

              // Zero values leave the running result unchanged; negative numbers count, as in
              // StartRound.
              if (value != 0)
                if (eCurrentOp == Operator.Add)
                  fValueA += value;
                else if (eCurrentOp == Operator.Subtract)
                  fValueA -= value;
                else if (eCurrentOp == Operator.Multiply)
                  fValueA *= value;
                else if (eCurrentOp == Operator.Divide)
                  fValueA /= value;
          }

          // Bottom
          float fValueB = 0.0f;
          eCurrentOp = Operator.Add;
          for (int ii = 0 ; ii < m_GameModeInfo.m_SeriesB.Length ; ++ii)
          {
            wheel = m_GamePanel.m_Wheels2[ii];
            wheelInfo = m_GameModeInfo.m_SeriesB[ii];

            value = 0;
            if (wheelInfo.m_Numbers.Length > 0)
            {
              int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), wheelInfo.m_Numbers.Length);
              value = wheelInfo.m_Values[selection];
            }
            else if (wheelInfo.m_RandomNumbers.Length > 0)
            {
              int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), wheelInfo.m_RandomNumbers.Length);
              value = wheelInfo.m_Values[selection];
            }
            else if (wheelInfo.m_Operators.Length > 0)
            {
              int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), wheelInfo.m_Operators.Length);
              eCurrentOp = wheelInfo.m_Operators[selection];
            }

              if (value != 0)
                if (eCurrentOp == Operator.Add)
                  fValueB += value;
                else if (eCurrentOp == Operator.Subtract)
                  fValueB -= value;
                else if (eCurrentOp == Operator.Multiply)
                  fValueB *= value;
                else if (eCurrentOp == Operator.Divide)
                  fValueB /= value;
          }

          // The operator wheel's slot combines the two barrel results. For a one-barrel layout,
          // the top result alone is the answer.
          fFinalValue = fValueA;
          if (m_GameModeInfo.m_SeriesB.Length > 0)
          {
            wheel = m_GamePanel.m_OperatorWheel;
            int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), m_GameModeInfo.m_Operators.m_Operators.Length);
            eCurrentOp = m_GameModeInfo.m_Operators.m_Operators[selection];
            if (eCurrentOp == Operator.Add)
              fFinalValue += fValueB;
            else if (eCurrentOp == Operator.Subtract)
              fFinalValue -= fValueB;
            else if (eCurrentOp == Operator.Multiply)
              fFinalValue *= fValueB;
            else if (eCurrentOp == Operator.Divide)
              fFinalValue /= fValueB;
          }
        }
        else if (IsInvertedMode())
        {
          // In Inverted and Series games, the player's answer is the candidate at the answer
          // wheel's slot.
          wheel = m_GamePanel.m_Wheels2[0];
          int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), 10);
          fFinalValue = m_InvertedWheelInfo.m_Values[selection];
        }
        else if (IsSeriesMode())
        {
          wheel = m_GamePanel.m_Wheels2[0];
          int selection = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), 10);
          fFinalValue = m_SeriesWheelInfo.m_Values[selection];
        }

        // Exact comparison: a fractional result from division can never equal the whole-number
        // target.
        if (fFinalValue == m_fRoundValue)
        {
          PlaySFXSound(m_SuccessSound);
          SpawnNumberParticles();
          ++m_iSuccess;
          UpdateScorePanels();

          if (!IsCasualMode())
          {
            float fTimeBonus = 0.0f;
            if (IsBasicMode())
              fTimeBonus = m_TimeBonusNormal[m_iDifficulty];
            else if (IsInvertedMode())
              fTimeBonus = m_TimeBonusInverted[m_iDifficulty];
            else if (IsSeriesMode())
              fTimeBonus = m_TimeBonusSeries[m_iDifficulty];

            // Adds the difficulty's time bonus without going past the full game time. With 50 s
            // left and a 15 s bonus, the clock shows 60, not 65.
            m_fGameTimer = Mathf.Min(m_fGameTimer + fTimeBonus, GetGameModeTime());
          }

          // Normal mode draws the next target at once. The other modes spin the wheels for a new
          // question.
          if (IsBasicMode())
            StartRound();
          else
            StartCoroutine("StartSpin");
        }
        else
        {
          if (!IsCasualMode())
          {
            ++m_iFailures;

            GameObject      skull = null;
            ParticleEmitter dust = null;
            // The failure count picks which skull and dust emitter to animate. UpdateInputs blocks
            // taps once three failures are reached, so the count here stays in 1 to 3.
            if (m_iFailures == 1)
            {
              skull = m_GamePanel.m_CounterSkull1;
              dust = m_GamePanel.m_CounterDust1;
            }
            else if (m_iFailures == 2)
            {
              skull = m_GamePanel.m_CounterSkull2;
              dust = m_GamePanel.m_CounterDust2;
            }
            else if (m_iFailures == 3)
            {
              skull = m_GamePanel.m_CounterSkull3;
              dust = m_GamePanel.m_CounterDust3;
            }

            iTween.RotateTo(skull, iTween.Hash("z", 0, "time", 2, "easetype", iTween.EaseType.linear));
            StartCoroutine_Auto(DoSkullDust(dust));

            m_SkullTurnSoundSource.Play();

            SpawnSkullParticles(skull.transform);

            // Third failure: the game is marked ended so the clock stops, and dragging is
            // released. After two seconds the form opens if at least one answer was right;
            // otherwise the player goes straight back to the game menu.
            if (m_iFailures == 3)
            {
              m_bGameModeEnded = true;
              m_SelectedWheel = null;
              PlaySFXSound(m_GameEndedSound);
              bDoButtonSound = false;
              PlaySFXSound(m_ButtonSound);
              yield return new WaitForSeconds(2.0f);
              if (m_iSuccess > 0)
              {
                PlaySFXSound(m_OverlayButtonSound);
                // SetHighscoreMode(Submit) runs before PostLocalScore, so the new-highscore
                // message compares against the earlier best.
                StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Submit));
                PostLocalScore();
                SavePlayerInfo();
              }
              else
              {
                GoToGameMenu();
              }
            }
          }
        }
      }
    }

    if (bDoButtonSound)
      PlaySFXSound(m_ButtonSound);
  }

  /// <summary>
  /// From a game, goes back to the game menu. From any other screen, disposes of any server request
  /// and returns to the main menu.
  /// </summary>
  public virtual void OnBack()
  {
    PunchBackButton();

    PlaySFXSound(m_ButtonSound);
    if (m_eMode == Mode.Game)
    {
      GoToGameMenu();
    }
    else
    {
      if (m_HSController.m_www != null)
        m_HSController.m_www.Dispose();

      GoToMainMenu();
    }
  }

  public virtual void GoToMainMenu()
  {
    SetMode(Mode.MainMenu);

    PlaySFXSound(m_WallSlideSound);
    m_fTargetCamPosY = 0.0f;
    m_fTargetCamPosZ = -4.2f;
    iTween.MoveTo(Camera.main.gameObject, iTween.Hash ("y", m_fTargetCamPosY, "z", m_fTargetCamPosZ, "time", 1.0f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnWallSlideDone"));
  }

  /// <summary>
  /// Stops any spin first; otherwise the spin flag would keep the wheels turning and the spin sound
  /// playing after leaving the game.
  /// </summary>
  public virtual void GoToGameMenu()
  {
    if (m_bSpinningWheels)
    {
      StopCoroutine("StartSpin");

      m_bSpinningWheels = false;
      m_WheelSpinSound.Stop();
      PlaySFXSound(m_WheelSpinStop);
    }

    SetMode(Mode.GameMenu);

    PlaySFXSound(m_WallSlideSound);
    m_fTargetCamPosY = -5.4f;
    m_fTargetCamPosZ = -4.2f;
    iTween.MoveTo(Camera.main.gameObject, iTween.Hash ("y", m_fTargetCamPosY, "z", m_fTargetCamPosZ, "time", 1.0f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnWallSlideDone"));
  }

  /// <summary>
  /// iTween callback named by every camera slide. It sets the camera's y and z to the stored
  /// targets and marks the game started, so the clock may run. It then shows the first unseen
  /// tutorial hint or starts play, and OnHintOK continues the hint chain.
  /// </summary>
  public virtual void OnWallSlideDone()
  {
    Vector3 vPos = Camera.main.transform.position;
    vPos.y = m_fTargetCamPosY;
    Camera.main.transform.position = vPos;

    vPos = Camera.main.transform.position;
    vPos.z = m_fTargetCamPosZ;
    Camera.main.transform.position = vPos;

    m_bGameModeStarted = true;

    // Tutorial
    if (m_eMode == Mode.Game)
    {
      // Only one hint is shown per arrival, in this priority. When a hint is shown, StartGame
      // waits until OnHintOK.
      if (!m_PlayerInfo.m_bSeenOperatorHint)
      {
        PlaySFXSound(m_OverlayButtonSound);
        ShowOperatorHint();
      }
      else if (m_GameModeInfo.m_SeriesB.Length > 0 && !m_PlayerInfo.m_bSeenDoubleBarrelHint)
      {
        PlaySFXSound(m_OverlayButtonSound);
        ShowDoubleBarrelHint();
      }
      else if (IsInvertedMode() && !m_PlayerInfo.m_bSeenNoCalculatorHint)
      {
        PlaySFXSound(m_OverlayButtonSound);
        ShowNoCalculatorHint();
      }
      else
        StartGame();
    }
    else if (m_eMode == Mode.GameMenu)
    {
      // In the game menu, the challenge hint and the back-button flash can both start on the same
      // arrival.
      if (!m_PlayerInfo.m_bSeenNormalChallengeHint)
      {
        PlaySFXSound(m_OverlayButtonSound);
        ShowNormalChallengeHint();
      }
      
      if (!m_PlayerInfo.m_bSeenBackButtonHint)
      {
        m_fButtonHintTimer = Game.ButtonHintDuration;
        m_bButtonHintOn = false;

        m_PlayerInfo.m_bSeenBackButtonHint = true;
        SavePlayerInfo();
      }
    }
    else if (m_eMode == Mode.MoreGames)
    {
      if (!m_PlayerInfo.m_bSeenBackButtonHint)
      {
        m_fButtonHintTimer = Game.ButtonHintDuration;
        m_bButtonHintOn = false;

        m_PlayerInfo.m_bSeenBackButtonHint = true;
        SavePlayerInfo();
      }
    }
  }

  /// <summary>
  /// Challenge games start the clock here. Normal mode also starts the ticking sound here, while
  /// the other modes start it when their first spin stops. Modes other than Normal begin by
  /// spinning for the first question.
  /// </summary>
  public virtual void StartGame()
  {
    if (!IsCasualMode())
    {
      m_bTimerActive = true;

      if (IsBasicMode())
        m_TimerSound.Play();
    }

    if (!IsBasicMode())
      StartCoroutine("StartSpin");
  }

  /// <summary>
  /// Symbols shown on operator wheels and in help text. An operator not listed here gives an empty
  /// string.
  /// </summary>
  public virtual string GetOperatorText(Operator eOp)
  {
    return eOp == Operator.Add ? "+" :
           eOp == Operator.Subtract ? "-" :
           eOp == Operator.Multiply ? "x" :
           eOp == Operator.Divide ? "÷" : string.Empty;
  }

  /// <summary>
  /// The order of calls matters. UpdateSpin can stop a spin and set values from the wheel angles
  /// before UpdateWheels moves the wheels, so they snap to the very slots the values were written
  /// to. UpdateGame starts as a new coroutine each frame and runs to its first yield inside that
  /// call. Escape, the Android back key, quits.
  /// </summary>
  public virtual void Update()
  {
    UpdateSetupWheels();
    UpdateSpin();
    UpdateInputs();
    UpdateWheels();
    StartCoroutine_Auto(UpdateGame());

    if (Input.GetKeyDown (KeyCode.Escape))
      Application.Quit();
  }

  /// <summary>
  /// Input is ignored while the highscore overlay or a hint is open, and in a challenge game once
  /// time is out or three failures are reached. Mouse input goes first; touches are used only when
  /// no mouse button went down or up, or is held, this frame. When no touch is moving, the selected
  /// wheel is dropped, with the end sound only if this drag played the start sound.
  /// </summary>
  public virtual void UpdateInputs()
  {
    // Cleared every frame and set by MouseMove. UpdateGame uses it to fade the wheel sound.
    m_bHasMovedWheel = false;

    if (m_eHighscoreMode == HighscoreMode.Hidden && !m_HintPanel.active)
    {
      if (m_eMode == Mode.GameMenu || m_eMode == Mode.MoreGames || m_eMode == Mode.MainMenu || IsCasualMode() || (m_fGameTimer > 0 && m_iFailures < 3))
      {
        if (Input.GetMouseButtonDown(0))
        {
          MouseDown(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
          if (m_SelectedWheel && m_bPlayWheelEndSound)
            PlaySFXSound(m_WheelEndSound);

          m_SelectedWheel = null;
        }
        else
        {
          for (int ii = 0 ; ii < Input.touchCount ; ++ii)
          {
            Touch touch = Input.GetTouch (ii);
            if (touch.phase == TouchPhase.Began)
              MouseDown(touch.position);
          }
        }

        if (Input.GetMouseButton(0))
        {
          MouseMove(Input.mousePosition);
        }
        else
        {
          bool bTouchMoved = false;
          for (int ii = 0 ; ii < Input.touchCount ; ++ii)
          {
            Touch touch = Input.GetTouch (ii);
            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
            {
              MouseMove(touch.position);
              bTouchMoved = true;
            }
          }

          if (!bTouchMoved)
          {
            if (m_SelectedWheel && m_bPlayWheelEndSound)
              PlaySFXSound(m_WheelEndSound);

            m_SelectedWheel = null;
          }
        }
      }
    }
  }

  /// <summary>
  /// Wraps any slot index, negative ones included, into 0 to iMax-1. For i -3 and iMax 10: 10 - 3 =
  /// 7. For i -10: 10 - 0 = 10, and the final modulo gives 0. For i 13 and iMax 6 the result is 1.
  /// </summary>
  public virtual int GetLoopingSelection(int i, int iMax)
  {
    if (i < 0)
      i = iMax - Mathf.Abs(i) % iMax;

    return i % iMax;
  }

  /// <summary>
  /// Each frame, refreshes the five visible text slots of every wheel from its value list around
  /// the current selection. It also reads the game-menu choice, then either spins the wheels or
  /// snaps them to the nearest slot.
  /// </summary>
  public virtual void UpdateWheels()
  {
    if (m_eMode == Mode.Game)
    {
      if (IsBasicMode() || IsInvertedMode())
      {
        for (int ii = 0 ; ii < m_GameModeInfo.m_SeriesA.Length ; ++ii)
        {
          Wheel wheel = m_GamePanel.m_Wheels1[ii];
          float fPos = -wheel.m_fAngle;
          int iSelection = Mathf.RoundToInt(fPos / 36.0f);

          WheelInfo wheelInfo = m_GameModeInfo.m_SeriesA[ii];
          SetWheelTexts(iSelection, wheel.m_WheelTexts, wheelInfo.m_ValuesText, false);
        }
      }
      else if (IsSeriesMode())
      {
        for (int ii = 0 ; ii < 5 ; ++ii)
        {
          Wheel wheel = m_GamePanel.m_Wheels1[ii];
          float fPos = -wheel.m_fAngle;
          int iSelection = Mathf.RoundToInt(fPos / 36.0f);

          WheelInfo wheelInfo = m_SeriesWheelInfos[ii];
          SetWheelTexts(iSelection, wheel.m_WheelTexts, wheelInfo.m_ValuesText, true);
        }
      }

      if (IsBasicMode())
      {
        for (int ii = 0 ; ii < m_GameModeInfo.m_SeriesB.Length ; ++ii)
        {
          Wheel wheel = m_GamePanel.m_Wheels2[ii];
          float fPos = -wheel.m_fAngle;
          int iSelection = Mathf.RoundToInt(fPos / 36.0f);

          WheelInfo wheelInfo = m_GameModeInfo.m_SeriesB[ii];
          SetWheelTexts(iSelection, wheel.m_WheelTexts, wheelInfo.m_ValuesText, false);
        }

        if (m_GameModeInfo.m_SeriesB.Length > 0)
        {
          Wheel wheel = m_GamePanel.m_OperatorWheel;
          float fPos = -wheel.m_fAngle;
          int iSelection = Mathf.RoundToInt(fPos / 36.0f);

          WheelInfo wheelInfo = m_GameModeInfo.m_Operators;
          SetWheelTexts(iSelection, wheel.m_WheelTexts, wheelInfo.m_ValuesText, false);
        }
      }
      else if (IsInvertedMode())
      {
        Wheel wheel = m_GamePanel.m_Wheels2[0];
        float fPos = -wheel.m_fAngle;
        int iSelection = Mathf.RoundToInt(fPos / 36.0f);

        SetWheelTexts(iSelection, wheel.m_WheelTexts, m_InvertedWheelInfo.m_ValuesText, true);
      }
      else if (IsSeriesMode())
      {
        Wheel wheel = m_GamePanel.m_Wheels2[0];
        float fPos = -wheel.m_fAngle;
        int iSelection = Mathf.RoundToInt(fPos / 36.0f);

        SetWheelTexts(iSelection, wheel.m_WheelTexts, m_SeriesWheelInfo.m_ValuesText, true);
      }
    }
    else if (m_eMode == Mode.MainMenu)
    {
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels1[ii];
        float fPos = -wheel.m_fAngle;
        int iSelection = Mathf.RoundToInt(fPos / 36.0f);

        SetWheelTexts(iSelection, wheel.m_WheelTexts, m_MenuTexts, false);
        SetWheelIcons(iSelection, wheel.m_WheelIcons, m_MenuIcons);
      }
    }
    else if (m_eMode == Mode.GameMenu)
    {
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels1[ii];
        float fPos = -wheel.m_fAngle;
        int iSelection = Mathf.RoundToInt(fPos / 36.0f);

        SetWheelTexts(iSelection, wheel.m_WheelTexts, m_MenuDifficultyTexts, false);
        SetWheelIcons(iSelection, wheel.m_WheelIcons, m_MenuDifficultyIcons);
      }

      // Captured before the mode is re-read, so it tells whether the previous mode was Normal.
      bool bIsBasicMode = IsBasicMode();
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels1[ii];
        // The mode comes from the last wheel of Wheels1, wrapped at 6 modes. The difficulty comes
        // from Wheels2, wrapped at the current list length.
        m_eGameMode = (GameMode)GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), 6);
      }

      for (int ii = 0 ; ii < m_GamePanel.m_Wheels2.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels2[ii];
        m_iDifficulty = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), m_SelectedDifficultyTexts.Length);
      }

      if (m_eGameMode != m_eGameModeForDifficulty)
      {
        // Normal lists have one entry per icon frame, while the others use every second frame, so
        // the difficulty wheel is turned to the matching entry. From Normal index 7 it moves to
        // index 3 of the shorter list, whose icon is frame 6. From index 3 of the shorter list it
        // moves to Normal index 6.
        if (IsBasicMode() != bIsBasicMode)
        {
          Wheel wheel = m_GamePanel.m_Wheels2[0];
          if (bIsBasicMode)
            wheel.SetAngle(Mathf.FloorToInt(m_iDifficulty / 2.0f) * -36.0f);
          else
            wheel.SetAngle(m_iDifficulty * 2.0f * -36.0f);
        }

        UpdateSelectedGameMode();

        // The difficulty is read again, because the list length and perhaps the wheel angle have
        // changed.
        for (int ii = 0 ; ii < m_GamePanel.m_Wheels2.Length ; ++ii)
        {
          Wheel wheel = m_GamePanel.m_Wheels2[ii];
          m_iDifficulty = GetLoopingSelection(Mathf.RoundToInt(-wheel.m_fAngle / 36.0f), m_SelectedDifficultyTexts.Length);
        }

        m_eGameModeForDifficulty = m_eGameMode;
      }

      for (int ii = 0 ; ii < m_GamePanel.m_Wheels2.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels2[ii];
        float fPos = -wheel.m_fAngle;
        int iSelection = Mathf.RoundToInt(fPos / 36.0f);

        SetWheelTexts(iSelection, wheel.m_WheelTexts, m_SelectedDifficultyTexts, false);
        SetWheelIcons(iSelection, wheel.m_WheelIcons, m_SelectedDifficultyIcons);
      }
    }
    else if (m_eMode == Mode.MoreGames)
    {
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels1[ii];
        float fPos = -wheel.m_fAngle;
        int iSelection = Mathf.RoundToInt(fPos / 36.0f);

        SetWheelTexts(iSelection, wheel.m_WheelTexts, m_MoreGamesTexts, false);
        SetWheelIcons(iSelection, wheel.m_WheelIcons, m_MoreGamesIcons);
      }
    }

    if (m_bSpinningWheels)
    {
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels1[ii];
        // While spinning, each wheel's angle grows by its speed in degrees per second times the
        // frame time, and no snapping happens.
        wheel.SetAngle(wheel.m_fAngle + wheel.m_fSpinSpeed * Time.deltaTime);
      }

      for (int ii = 0 ; ii < m_GamePanel.m_Wheels2.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels2[ii];
        wheel.SetAngle(wheel.m_fAngle + wheel.m_fSpinSpeed * Time.deltaTime);
      }
    }
    else
    {
      // Snapping skips the wheel being dragged; SnapWheel checks this.
      for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels1[ii];
        SnapWheel(wheel);
      }

      for (int ii = 0 ; ii < m_GamePanel.m_Wheels2.Length ; ++ii)
      {
        Wheel wheel = m_GamePanel.m_Wheels2[ii];
        SnapWheel(wheel);
      }
      if (m_GamePanel.m_OperatorWheel)
        SnapWheel(m_GamePanel.m_OperatorWheel);
    }
  }

  /// <summary>
  /// Points m_SelectedGameModeInfos at the mode family's infos and builds the difficulty labels
  /// from their names. Normal icons use frames 0, 1, 2 and so on. Inverted and Series use 0, 2, 4
  /// and so on, the frames of every second Normal difficulty.
  /// </summary>
  public virtual void UpdateSelectedGameMode()
  {
    if (IsBasicMode())
    {
      m_SelectedGameModeInfos = m_GameModeInfos;
      m_SelectedDifficultyTexts = new string[m_SelectedGameModeInfos.Length];
      m_SelectedDifficultyIcons = new int[m_SelectedGameModeInfos.Length];
      for (int ii = 0 ; ii < m_SelectedDifficultyTexts.Length ; ++ii)
      {
        m_SelectedDifficultyTexts[ii] = m_SelectedGameModeInfos[ii].m_szName;
        m_SelectedDifficultyIcons[ii] = ii;
      }
    }
    else if (IsInvertedMode())
    {
      m_SelectedGameModeInfos = m_InvertedGameModeInfos;
      m_SelectedDifficultyTexts = new string[m_SelectedGameModeInfos.Length];
      m_SelectedDifficultyIcons = new int[m_SelectedGameModeInfos.Length];
      for (int ii = 0 ; ii < m_SelectedDifficultyTexts.Length ; ++ii)
      {
        m_SelectedDifficultyTexts[ii] = m_SelectedGameModeInfos[ii].m_szName;
        m_SelectedDifficultyIcons[ii] = ii * 2;
      }
    }
    else if (IsSeriesMode())
    {
      m_SelectedGameModeInfos = m_SeriesGameModeInfos;
      m_SelectedDifficultyTexts = new string[m_SelectedGameModeInfos.Length];
      m_SelectedDifficultyIcons = new int[m_SelectedGameModeInfos.Length];
      for (int ii = 0 ; ii < m_SelectedDifficultyTexts.Length ; ++ii)
      {
        m_SelectedDifficultyTexts[ii] = m_SelectedGameModeInfos[ii].m_szName;
        m_SelectedDifficultyIcons[ii] = ii * 2;
      }
    }
  }

  /// <summary>
  /// Writes the five visible texts of a wheel, at slots iSelection-2 to iSelection+2. The physical
  /// slot wraps at 10 and the text index at texts.Length, so lists of other lengths repeat: with 6
  /// texts and iSelection 12, slot 2 shows text 0. With dynamic size, each text is 0.7 minus 0.1
  /// per character beyond the first: '123' gets 0.5, '-456' gets 0.4, and an empty text keeps 0.7.
  /// </summary>
  public virtual void SetWheelTexts(int iSelection, Array wheelTexts, string[] texts, bool bDynamicTextSize)
  {
    Transform   wheelText = null;
    string      szText = null;

    int iTextSizeOffset = 1;
    float fDynamicTextSizeMultiplier = 0.1f;
    wheelText = (Transform)wheelTexts[GetLoopingSelection(iSelection - 2, 10)];
    szText = texts[GetLoopingSelection(iSelection - 2, texts.Length)];
    GetSpriteText(wheelText.gameObject, "Text").Text = szText;

    if (bDynamicTextSize)
      GetSpriteText(wheelText.gameObject, "Text").SetCharacterSize(0.7f - Mathf.Max(szText.Length - iTextSizeOffset, 0) * fDynamicTextSizeMultiplier);

    wheelText = (Transform)wheelTexts[GetLoopingSelection(iSelection - 1, 10)];
    szText = texts[GetLoopingSelection(iSelection - 1, texts.Length)];
    GetSpriteText(wheelText.gameObject, "Text").Text = szText;

    if (bDynamicTextSize)
      GetSpriteText(wheelText.gameObject, "Text").SetCharacterSize(0.7f - Mathf.Max(szText.Length - iTextSizeOffset, 0) * fDynamicTextSizeMultiplier);

    wheelText = (Transform)wheelTexts[GetLoopingSelection(iSelection, 10)];
    szText = texts[GetLoopingSelection(iSelection, texts.Length)];
    GetSpriteText(wheelText.gameObject, "Text").Text = szText;

    if (bDynamicTextSize)
      GetSpriteText(wheelText.gameObject, "Text").SetCharacterSize(0.7f - Mathf.Max(szText.Length - iTextSizeOffset, 0) * fDynamicTextSizeMultiplier);

    wheelText = (Transform)wheelTexts[GetLoopingSelection(iSelection + 1, 10)];
    szText = texts[GetLoopingSelection(iSelection + 1, texts.Length)];
    GetSpriteText(wheelText.gameObject, "Text").Text = szText;

    if (bDynamicTextSize)
      GetSpriteText(wheelText.gameObject, "Text").SetCharacterSize(0.7f - Mathf.Max(szText.Length - iTextSizeOffset, 0) * fDynamicTextSizeMultiplier);

    wheelText = (Transform)wheelTexts[GetLoopingSelection(iSelection + 2, 10)];
    szText = texts[GetLoopingSelection(iSelection + 2, texts.Length)];
    GetSpriteText(wheelText.gameObject, "Text").Text = szText;

    if (bDynamicTextSize)
      GetSpriteText(wheelText.gameObject, "Text").SetCharacterSize(0.7f - Mathf.Max(szText.Length - iTextSizeOffset, 0) * fDynamicTextSizeMultiplier);
  }

  /// <summary>
  /// Same five-slot pattern as SetWheelTexts, setting the sprite frame of each visible icon.
  /// </summary>
  public virtual void SetWheelIcons(int iSelection, Array wheelIcons, int[] icons)
  {
    Transform   wheelIcon = null;
    int     iIcon;

    wheelIcon = (Transform)wheelIcons[GetLoopingSelection(iSelection - 2, 10)];
    iIcon = icons[GetLoopingSelection(iSelection - 2, icons.Length)];
    SetSpriteFrame(GetPackedSprite(wheelIcon.gameObject, "Icon").gameObject, iIcon);

    wheelIcon = (Transform)wheelIcons[GetLoopingSelection(iSelection - 1, 10)];
    iIcon = icons[GetLoopingSelection(iSelection - 1, icons.Length)];
    SetSpriteFrame(GetPackedSprite(wheelIcon.gameObject, "Icon").gameObject, iIcon);

    wheelIcon = (Transform)wheelIcons[GetLoopingSelection(iSelection, 10)];
    iIcon = icons[GetLoopingSelection(iSelection, icons.Length)];
    SetSpriteFrame(GetPackedSprite(wheelIcon.gameObject, "Icon").gameObject, iIcon);

    wheelIcon = (Transform)wheelIcons[GetLoopingSelection(iSelection + 1, 10)];
    iIcon = icons[GetLoopingSelection(iSelection + 1, icons.Length)];
    SetSpriteFrame(GetPackedSprite(wheelIcon.gameObject, "Icon").gameObject, iIcon);

    wheelIcon = (Transform)wheelIcons[GetLoopingSelection(iSelection + 2, 10)];
    iIcon = icons[GetLoopingSelection(iSelection + 2, icons.Length)];
    SetSpriteFrame(GetPackedSprite(wheelIcon.gameObject, "Icon").gameObject, iIcon);
  }

  /// <summary>
  /// Eases an idle wheel toward the nearest multiple of 36 degrees: at 50 degrees the target is 36,
  /// and at 55 it is 72. The wheel under the finger is left alone.
  /// </summary>
  public virtual void SnapWheel(Wheel wheel)
  {
    if (wheel != m_SelectedWheel)
    {
      float fTargetAngle = Mathf.RoundToInt(wheel.m_fAngle / 36.0f) * 36.0f;
      if (fTargetAngle != wheel.m_fAngle)
        wheel.SetAngle(Maths.DeltaInterpolateTo(wheel.m_fAngle, fTargetAngle, Time.deltaTime, 20));
    }
  }

  /// <summary>
  /// Started as a new coroutine every frame. It drains the challenge clock; when the clock reaches
  /// zero it sets m_bGameModeEnded before yielding, so later frames skip this branch during the
  /// two-second wait. It also turns the clock needle, fades the wheel sound and flashes the button
  /// hint.
  /// </summary>
  public virtual IEnumerator UpdateGame()
  {
    if (m_eMode == Mode.Game && !IsCasualMode())
    {
      if (m_bGameModeStarted && !m_bGameModeEnded && m_bTimerActive)
      {
        m_fGameTimer = Mathf.Max(m_fGameTimer - Time.deltaTime, 0.0f);
        if (m_fGameTimer == 0)
        {
          m_bGameModeEnded = true;
          PlaySFXSound(m_GameEndedSound);
          m_SelectedWheel = null;
          yield return new WaitForSeconds(2.0f);
          if (m_iSuccess > 0)
          {
            PlaySFXSound(m_OverlayButtonSound);
            StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Submit));
            PostLocalScore();
            SavePlayerInfo();
          }
          else
          {
            GoToGameMenu();
          }
        }
      }

      if (m_GamePanel.m_TimeNeedle)
      {
        // The needle runs from 360 degrees at full time down to 180 at zero. With 30 of 60 seconds
        // left, it points at 270.
        Vector3 eulerAngles = new Vector3(180.0f + m_fGameTimer/ GetGameModeTime() * 180.0f, -90.0f, 90.0f);
        Quaternion quat = m_GamePanel.m_TimeNeedle.transform.localRotation;
        quat.eulerAngles = eulerAngles;
        m_GamePanel.m_TimeNeedle.transform.localRotation = quat;
      }
    }

    // The wheel sound fades toward full volume while a wheel moved this frame and toward silence
    // otherwise. At 5 per second, a full fade takes 0.2 s.
    if (m_PlayerInfo.m_bSound)
      m_WheelSound.volume = Mathf.MoveTowards(m_WheelSound.volume, m_bHasMovedWheel ? 1.0f : 0.0f, 5.0f * Time.deltaTime);

    // Tutorial
    if (m_fButtonHintTimer > 0)
    {
      bool bWasOn = m_bButtonHintOn;
      m_fButtonHintTimer = Mathf.Max(m_fButtonHintTimer - Time.deltaTime, 0.0f);
      // The hint is on when the number of remaining flash phases is odd. With 3 s and 0.25 s
      // phases, 2.9 s gives ceil(11.6) = 12, so off, and 2.7 s gives 11, so on. At 0 it ends off.
      // Visibility only changes when the phase changes.
      m_bButtonHintOn = (Mathf.CeilToInt(m_fButtonHintTimer / Game.ButtonHintFlashDuration) % 2 != 0);
      if (m_bButtonHintOn != bWasOn)
        m_GamePanel.transform.Find("ButtonHint").gameObject.SetActiveRecursively(m_bButtonHintOn);
    }
  }

  /// <summary>
  /// Casts a ray through the pointer and keeps the nearest hit. It skips the screenshot area, and
  /// in Inverted and Series games it skips every wheel but the answer wheel, or all wheels while
  /// they spin. The nearest hit either triggers accept or back, or becomes the dragged wheel; a hit
  /// without a Wheel component leaves no wheel selected.
  /// </summary>
  public virtual void MouseDown(Vector3 position)
  {
    Transform   t = null;
    float       fMinDist = 999999.0f;
    Ray         r = Camera.main.ScreenPointToRay(position);
    RaycastHit[] aHits = Physics.RaycastAll(r, 1000.0f);
    for (int ii = 0 ; ii < aHits.Length ; ++ii)
    {
      RaycastHit h = aHits[ii];

      if (m_GamePanel.m_AskFriendScreenshotArea && h.transform == m_GamePanel.m_AskFriendScreenshotArea.transform)
        continue;

      Wheel w = (Wheel)h.transform.GetComponent(typeof(Wheel));
      if (w && m_eMode == Mode.Game && !IsBasicMode() && (w != m_GamePanel.m_Wheels2[0] || m_bSpinningWheels))
        continue;

      if (h.distance < fMinDist)
      {
        t = h.transform;
        fMinDist = h.distance;
      }
    }

    if (t)
    {
      if (m_GamePanel.m_AcceptButton && t == m_GamePanel.m_AcceptButton.transform)
        StartCoroutine_Auto(OnAccept());
      else if (m_GamePanel.m_BackButton && t == m_GamePanel.m_BackButton.transform)
        OnBack();
      else
      {
        m_SelectedWheel = (Wheel)t.GetComponent(typeof(Wheel));
        // The start point is taken on the near clip plane, the same plane MouseMove samples, so
        // the first move compares like with like.
        m_vInputPos = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, Camera.main.nearClipPlane));
        // Arms the wheel start sound for the first real movement of this drag.
        m_bPlayWheelStartSound = true;
      }
    }
  }

  /// <summary>
  /// Turns the selected wheel by the drag since the last sample times m_fWheelDragFactor. Vertical
  /// wheels follow y and the others x, and dragging up or right lowers the angle. The start sound
  /// plays once per drag on the first nonzero move, and only then is the end sound armed for
  /// release.
  /// </summary>
  public virtual void MouseMove(Vector3 position)
  {
    if (m_SelectedWheel)
    {
      Vector3 vInputPos = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, Camera.main.nearClipPlane));
      Vector3 vInputMove = vInputPos - m_vInputPos;
      m_vInputPos = vInputPos;

      if (m_SelectedWheel.m_bVertical)
      {
        m_SelectedWheel.SetAngle(m_SelectedWheel.m_fAngle - vInputMove.y * m_fWheelDragFactor);
        m_bHasMovedWheel = vInputMove.y != 0;
        if (vInputMove.y != 0 && m_bPlayWheelStartSound)
        {
          PlaySFXSound(m_WheelStartSound);
          m_bPlayWheelStartSound = false;
          m_bPlayWheelEndSound = true;
        }
      }
      else
      {
        m_SelectedWheel.SetAngle(m_SelectedWheel.m_fAngle - vInputMove.x * m_fWheelDragFactor);
        m_bHasMovedWheel = vInputMove.x != 0;
        if (vInputMove.x != 0 && m_bPlayWheelStartSound)
        {
          PlaySFXSound(m_WheelStartSound);
          m_bPlayWheelStartSound = false;
          m_bPlayWheelEndSound = true;
        }
      }
    }
  }

  /// <summary>
  /// One-shot clips play only while sounds are switched on.
  /// </summary>
  public virtual void PlaySFXSound(AudioClip clip)
  {
    if (m_PlayerInfo.m_bSound)
      m_SFXSoundSource.PlayOneShot(clip);
  }

  /// <summary>
  /// Zeroes the z angle, then tweens it to 90 degrees over 0.5 s as press feedback. SetMode zeroes
  /// it again when a panel is entered.
  /// </summary>
  public virtual void PunchBackButton()
  {
    Quaternion quat = m_GamePanel.m_BackButton.transform.localRotation;
    Vector3 angles = quat.eulerAngles;
    angles.z = 0;
    quat.eulerAngles = angles;
    m_GamePanel.m_BackButton.transform.localRotation = quat;
    iTween.RotateTo(m_GamePanel.m_BackButton, iTween.Hash("z", 90, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
  }

  public virtual void ToggleMusic()
  {
    SetMusicOn(!m_PlayerInfo.m_bMusic);
  }

  public virtual void ToggleSound()
  {
    SetSoundsOn(!m_PlayerInfo.m_bSound);
  }

  /// <summary>
  /// Saves at once so the choice survives a restart, then applies it to volumes and menu entries.
  /// </summary>
  public virtual void SetMusicOn(bool bOn)
  {
    m_PlayerInfo.m_bMusic = bOn;
    SavePlayerInfo();
    ApplyOptions();
  }

  public virtual void SetSoundsOn(bool bOn)
  {
    m_PlayerInfo.m_bSound = bOn;
    SavePlayerInfo();
    ApplyOptions();
  }

  /// <summary>
  /// Music plays on this object's own AudioSource. The wheel-drag sound is set to zero here, and
  /// UpdateGame fades it up only when sounds are on. The main menu's toggle entries are rewritten,
  /// so the wheel shows the new state on the next UpdateWheels.
  /// </summary>
  public virtual void ApplyOptions()
  {
    audio.volume = m_PlayerInfo.m_bMusic ? 1.0f : 0.0f;
    m_SFXSoundSource.volume = m_PlayerInfo.m_bSound ? 1.0f : 0.0f;
    m_SkullTurnSoundSource.volume = m_PlayerInfo.m_bSound ? 1.0f : 0.0f;
    m_TimerSound.volume = m_PlayerInfo.m_bSound ? 1.0f : 0.0f;
    m_WheelSound.volume = 0.0f;
    m_WheelSpinSound.volume = m_PlayerInfo.m_bSound ? 1.0f : 0.0f;

    m_MenuTexts[(int)MainMenu.ToggleMusic] = m_PlayerInfo.m_bMusic ? "Music: On" : "Music: Off";
    m_MenuTexts[(int)MainMenu.ToggleSounds] = m_PlayerInfo.m_bSound ? "Sounds: On" : "Sounds: Off";
    m_MenuIcons[(int)MainMenu.ToggleMusic] = m_PlayerInfo.m_bMusic ? 16 : 17;
    m_MenuIcons[(int)MainMenu.ToggleSounds] = m_PlayerInfo.m_bSound ? 21 : 22;
  }

  public virtual void SavePlayerInfo()
  {
    m_PlayerInfo.SavePlayerInfo();
  }

  /// <summary>
  /// Number particles are parented to the panel's particle point, so they stay with the panel.
  /// </summary>
  public virtual void SpawnNumberParticles()
  {
    Transform newParticles = (Transform)Instantiate(m_GamePanel.m_NumberParticles);
    newParticles.parent = m_GamePanel.m_NumberParticlesPoint;
    newParticles.localPosition = Vector3.zero;
  }

  /// <summary>
  /// Skull particles are only placed at the skull's world position and are not parented.
  /// </summary>
  public virtual void SpawnSkullParticles(Transform skull)
  {
    Transform newParticles = (Transform)Instantiate(m_GamePanel.m_SkullParticles);
    newParticles.position = skull.position;
  }

  /// <summary>
  /// Normal mode in either its casual or challenge variant. IsInvertedMode and IsSeriesMode follow
  /// the same pattern, and each of the six modes named in these three methods falls in exactly one
  /// of them.
  /// </summary>
  public virtual bool IsBasicMode()
  {
    return m_eGameMode == GameMode.NormalCasual || m_eGameMode == GameMode.NormalChallenge;
  }

  public virtual bool IsInvertedMode()
  {
    return m_eGameMode == GameMode.InvertedCasual || m_eGameMode == GameMode.InvertedChallenge;
  }

  public virtual bool IsSeriesMode()
  {
    return m_eGameMode == GameMode.SeriesCasual || m_eGameMode == GameMode.SeriesChallenge;
  }

  /// <summary>
  /// Starts a question spin. It pauses the clock, refills the wheels with new candidates and gives
  /// each wheel a random speed. Wheels1 alternate direction starting positive, and Wheels2
  /// alternate starting negative. UpdateSpin ends the spin.
  /// </summary>
  public virtual void StartSpin()
  {
    m_bTimerActive = false;

    m_bSpinningWheels = true;
    m_WheelSpinSound.Play();
    m_fSpinTime = 0.0f;

    SetupWheels();

    for (int ii = 0 ; ii < m_GamePanel.m_Wheels1.Length ; ++ii)
    {
      Wheel wheel = m_GamePanel.m_Wheels1[ii];
      wheel.m_fSpinSpeed = (ii % 2 != 0 ? -1 : 1) * UnityEngine.Random.Range(m_fWheelSpinSpeedMin, m_fWheelSpinSpeedMax);
    }

    for (int ii = 0 ; ii < m_GamePanel.m_Wheels2.Length ; ++ii)
    {
      Wheel wheel = m_GamePanel.m_Wheels2[ii];
      wheel.m_fSpinSpeed =  (ii % 2 == 0 ? -1 : 1) * UnityEngine.Random.Range(m_fWheelSpinSpeedMin, m_fWheelSpinSpeedMax);
    }
  }

  /// <summary>
  /// After 2 s of spinning, each frame sets the question from where the wheels are now and checks
  /// it; the spin stops only when the numbers pass. Inverted needs a whole result below 999 in
  /// size. Series needs all ten drawn series to be valid, with distinct answers, and the chosen
  /// series to be valid too. A failing frame keeps the wheels turning and tries again next frame.
  /// </summary>
  public virtual void UpdateSpin()
  {
    if (m_bSpinningWheels)
    {
      m_fSpinTime += Time.deltaTime;
      if (m_fSpinTime > 2.0f)
      {
        m_bNumbersValid = false;

        // Candidates are refilled before each attempt, so every retry uses a fresh draw.
        if (IsSeriesMode() || IsInvertedMode())
          SetupWheels();

        SetSpinValues();

        m_bNumbersValid = true;

        if (IsInvertedMode())
        {
          if (Mathf.Abs(m_fRoundValue) >= 999 || m_fRoundValue - Mathf.RoundToInt(m_fRoundValue) != 0)
            m_bNumbersValid = false;
        }
        else if (IsSeriesMode())
        {
          for (int ii = 0 ; ii < m_Series.length ; ++ii)
          {
            float[] values = (float[])m_Series[ii];
            float value = values[5];
            if (Mathf.Abs(value) >= 999 || value - Mathf.RoundToInt(value) != 0)
            {
              m_bNumbersValid = false;
              break;
            }
            if (values[0] == values[1] && values[0] == values[2] && values[0] == values[3] && values[0] == values[4] && values[0] == values[5])
            {
              m_bNumbersValid = false;
              break;
            }
          }

          if (m_bNumbersValid)
          {
            // Rejects the draw when two of the ten series share their sixth value, since the
            // answer wheel would then show the same number twice.
            for (int ii = 0 ; ii < m_Series.length ; ++ii)
              for (int jj = 0 ; jj < m_Series.length ; ++jj)
              {
                float[] values1 = (float[])m_Series[ii];
                float[] values2 = (float[])m_Series[jj];
                if (ii != jj && values1[5] == values2[5])
                {
                  m_bNumbersValid = false;
                  break;
                }
              }
          }

          if (m_bNumbersValid)
          {
            float value = m_FinalSeries[5];
            if (Mathf.Abs(value) >= 999 || value - Mathf.RoundToInt(value) != 0)
              m_bNumbersValid = false;
            else if (m_FinalSeries[0] == m_FinalSeries[1] && m_FinalSeries[0] == m_FinalSeries[2] && m_FinalSeries[0] == m_FinalSeries[3] && m_FinalSeries[0] == m_FinalSeries[4] && m_FinalSeries[0] == m_FinalSeries[5])
              m_bNumbersValid = false;
          }
        }

        // Success stops the spin sound, restarts the clock and resets the ask-friends check for
        // the new question. The wheels snap in UpdateWheels later in this same frame.
        if (m_bNumbersValid)
        {
          m_bSpinningWheels = false;
          m_WheelSpinSound.Stop();
          PlaySFXSound(m_WheelSpinStop);

          m_bTimerActive = true;
          m_bHelpAskedFacebook = false;
          m_GamePanel.m_AskFriendsButtonCheck.SetActiveRecursively(false);

          if (!IsCasualMode())
            m_TimerSound.Play();
        }
      }
    }
  }

  /// <summary>
  /// Sets m_fRoundValue from the wheels' resting slots. Angles are rounded the way SnapWheel snaps,
  /// so the values match what the player sees once the wheels stop. Inverted computes the
  /// equation's result and, if no candidate equals it, writes it into a random answer slot. Series
  /// picks a final series, writes its first five values into each top wheel's resting slot, and
  /// puts its sixth in a random answer slot unless it is already present.
  /// </summary>
  public virtual void SetSpinValues()
  {
    float fValue = 0.0f;
    if (IsInvertedMode())
    {
      fValue = GetInvertedResult();
      if (!IsResultAlreadyInList(fValue, m_InvertedResults))
      {
        int selection = Maths.RandomInt(10);
        m_InvertedResults[selection] = fValue;
        m_InvertedWheelInfo.m_Values[selection] = (int)fValue;
        m_InvertedWheelInfo.m_ValuesText[selection] = string.Empty + fValue;
      }
    }
    else if (IsSeriesMode())
    {
      Array series = GetSeriesArray();
      Array seriesInfo = GetSeriesInfo();
      int selection = Maths.RandomInt(series.length);
      m_FinalSeries = (float[])series[selection];
      print(seriesInfo[selection]);

      for (int ii = 0 ; ii < 5 ; ++ii)
      {
        Wheel w = m_GamePanel.m_Wheels1[ii];

        // An angle of -110 rounds to -108, which is slot 3. That slot of top wheel ii gets element
        // ii of the chosen series.
        float fPos = Mathf.RoundToInt(w.m_fAngle / 36.0f) * 36.0f;
        int iSelection = GetLoopingSelection(Mathf.RoundToInt(-fPos / 36.0f), 10);

        fValue = m_FinalSeries[ii];
        // The answer choice at the same slot index is overwritten too.
        m_SeriesResults[iSelection] = fValue;
        m_SeriesWheelInfos[ii].m_Values[iSelection] = (int)fValue;
        m_SeriesWheelInfos[ii].m_ValuesText[iSelection] = string.Empty + fValue;
      }

      fValue = m_FinalSeries[5];
      if (!IsResultAlreadyInList(fValue, m_SeriesResults))
      {
        selection = Maths.RandomInt(10);
        m_SeriesResults[selection] = fValue;
        m_SeriesWheelInfo.m_Values[selection] = (int)fValue;
        m_SeriesWheelInfo.m_ValuesText[selection] = string.Empty + fValue;
      }
    }

    m_fRoundValue = fValue;
    print(m_fRoundValue);
  }

  /// <summary>
  /// Builds one six-term series; each step applies eOp1 with fValue1 and then eOp2 with fValue2.
  /// The series is dropped if any partial result is fractional or 999 or more in size, or if all
  /// six terms are equal. Start 3, Add 4, Add 0 gives 3, 7, 11, 15, 19, 23. A kept series goes into
  /// seriesArray, and its parameters [start, op1, value1, op2, value2] go into seriesInfo at the
  /// same index.
  /// </summary>
  public virtual void AddSeries(Array seriesArray, Array seriesInfo, float fStart, Operator eOp1, float fValue1, Operator eOp2, float fValue2, bool bAddBackward)
  {
    float[] seriesValues = new float[6];
    seriesValues[0] = fStart;
    float fTempValue = fStart;
    for (int ii = 1 ; ii < 6 ; ++ii)
    {
      if (eOp1 == Operator.Add)
        fTempValue += fValue1;
      else if (eOp1 == Operator.Subtract)
        fTempValue -= fValue1;
      else if (eOp1 == Operator.Multiply)
        fTempValue *= fValue1;
      else if (eOp1 == Operator.Divide)
        fTempValue /= fValue1;

      if (Mathf.Abs(fTempValue) >= 999 || fTempValue - Mathf.RoundToInt(fTempValue) != 0)
        return;

      if (eOp2 == Operator.Add)
        fTempValue += fValue2;
      else if (eOp2 == Operator.Subtract)
        fTempValue -= fValue2;
      else if (eOp2 == Operator.Multiply)
        fTempValue *= fValue2;
      else if (eOp2 == Operator.Divide)
        fTempValue /= fValue2;

      if (Mathf.Abs(fTempValue) >= 999 || fTempValue - Mathf.RoundToInt(fTempValue) != 0)
        return;

      seriesValues[ii] = fTempValue;
    }

    if (seriesValues[0] == seriesValues[1] && seriesValues[0] == seriesValues[2] && seriesValues[0] == seriesValues[3] && seriesValues[0] == seriesValues[4] && seriesValues[0] == seriesValues[5])
      return;

    seriesArray.Add(seriesValues);
    Array seriesInfoValues = new Array();
    seriesInfoValues.Add(fStart);
    seriesInfoValues.Add(eOp1);
    seriesInfoValues.Add(fValue1);
    seriesInfoValues.Add(eOp2);
    seriesInfoValues.Add(fValue2);
    seriesInfo.Add(seriesInfoValues);

    // Add reverse series
    if (bAddBackward)
    {
      // The backward copy reverses the terms and records the inverse operators in swapped order,
      // since undoing a step undoes eOp2 first. Start 2 with x2 then +3 gives 2, 7, 17. Reversed,
      // it is 17, 7, 2, described as -3 then ÷2.
      float[] seriesValues2 = new float[6];
      for (int ii = 0 ; ii < 6 ; ++ii)
        seriesValues2[ii] = seriesValues[5 - ii];

      seriesArray.Add(seriesValues2);

      Array seriesInfoValues2 = new Array();
      seriesInfoValues2.Add(seriesValues2[0]);
      if (eOp2 == Operator.Add)
        seriesInfoValues2.Add(Operator.Subtract);
      else if (eOp2 == Operator.Subtract)
        seriesInfoValues2.Add(Operator.Add);
      else if (eOp2 == Operator.Multiply)
        seriesInfoValues2.Add(Operator.Divide);
      else if (eOp2 == Operator.Divide)
        seriesInfoValues2.Add(Operator.Multiply);
      seriesInfoValues2.Add(fValue2);
      if (eOp1 == Operator.Add)
        seriesInfoValues2.Add(Operator.Subtract);
      else if (eOp1 == Operator.Subtract)
        seriesInfoValues2.Add(Operator.Add);
      else if (eOp1 == Operator.Multiply)
        seriesInfoValues2.Add(Operator.Divide);
      else if (eOp1 == Operator.Divide)
        seriesInfoValues2.Add(Operator.Multiply);
      seriesInfoValues2.Add(fValue1);
      seriesInfo.Add(seriesInfoValues2);
    }
  }

  /// <summary>
  /// Fills the five difficulty pools with every parameter combination in fixed ranges, and
  /// AddSeries discards the invalid ones. Beginner uses starts and steps of 1 to 9, Intermediate 10
  /// to 29, Advanced 30 to 49 plus multiplying series, Expert 50 to 98 plus mixed multiply-and-add
  /// series. Master holds mixed series added both forward and backward. Negative starts and steps
  /// widen each pool.
  /// </summary>
  public virtual void SetupSeries()
  {
    for (int ii = 1 ; ii < 10 ; ++ii)
      for (int jj = 1 ; jj < 10 ; ++jj)
      {
        AddSeries(m_BeginnerSeries, m_BeginnerSeriesInfo, ii, Operator.Add, jj, Operator.Add, 0, false);
        AddSeries(m_BeginnerSeries, m_BeginnerSeriesInfo, ii, Operator.Subtract, jj, Operator.Add, 0, false);

        AddSeries(m_BeginnerSeries, m_BeginnerSeriesInfo, -ii, Operator.Add, jj, Operator.Add, 0, false);
        AddSeries(m_BeginnerSeries, m_BeginnerSeriesInfo, -ii, Operator.Subtract, jj, Operator.Add, 0, false);
      }
    for (int ii = 10 ; ii < 30 ; ++ii)
      for (int jj = 10 ; jj < 30 ; ++jj)
      {
        AddSeries(m_IntermediateSeries, m_IntermediateSeriesInfo, ii, Operator.Add, jj, Operator.Add, 0, false);
        AddSeries(m_IntermediateSeries, m_IntermediateSeriesInfo, ii, Operator.Subtract, jj, Operator.Add, 0, false);

        AddSeries(m_IntermediateSeries, m_IntermediateSeriesInfo, -ii, Operator.Add, jj, Operator.Add, 0, false);
        AddSeries(m_IntermediateSeries, m_IntermediateSeriesInfo, -ii, Operator.Subtract, jj, Operator.Add, 0, false);
      }
    for (int ii = 30 ; ii < 50 ; ++ii)
      for (int jj = 30 ; jj < 50 ; ++jj)
      {
        AddSeries(m_AdvancedSeries, m_AdvancedSeriesInfo, ii, Operator.Add, jj, Operator.Add, 0, false);
        AddSeries(m_AdvancedSeries, m_AdvancedSeriesInfo, ii, Operator.Subtract, jj, Operator.Add, 0, false);

        AddSeries(m_AdvancedSeries, m_AdvancedSeriesInfo, -ii, Operator.Add, jj, Operator.Add, 0, false);
        AddSeries(m_AdvancedSeries, m_AdvancedSeriesInfo, -ii, Operator.Subtract, jj, Operator.Add, 0, false);
      }
    // Multiplying by 2 to 4 for five steps grows fast: 9 x 4 five times reaches 9216, so AddSeries
    // keeps only combinations that stay below 999, such as start 3 x 3, which runs from 3 to 729.
    for (int ii = 2 ; ii < 10 ; ++ii)
      for (int jj = 2 ; jj < 5 ; ++jj)
      {
        AddSeries(m_AdvancedSeries, m_AdvancedSeriesInfo, ii, Operator.Multiply, jj, Operator.Add, 0, false);
        AddSeries(m_AdvancedSeries, m_AdvancedSeriesInfo, ii, Operator.Multiply, -jj, Operator.Add, 0, false);

        AddSeries(m_AdvancedSeries, m_AdvancedSeriesInfo, -ii, Operator.Multiply, jj, Operator.Add, 0, false);
        AddSeries(m_AdvancedSeries, m_AdvancedSeriesInfo, -ii, Operator.Multiply, -jj, Operator.Add, 0, false);
      }

    for (int ii = 50 ; ii < 99 ; ++ii)
      for (int jj = 50 ; jj < 99 ; ++jj)
      {
        AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, ii, Operator.Add, jj, Operator.Add, 0, false);
        AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, ii, Operator.Subtract, jj, Operator.Add, 0, false);

        AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, -ii, Operator.Add, jj, Operator.Add, 0, false);
        AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, -ii, Operator.Subtract, jj, Operator.Add, 0, false);
      }
    for (int ii = 1 ; ii < 20 ; ++ii)
      for (int jj = 2 ; jj < 5 ; ++jj)
        for (int kk = 1 ; kk < 30 ; ++kk)
        {
          // Mixed steps multiply first and then add or subtract. Start 1 with x2 then +1 gives 1,
          // 3, 7, 15, 31, 63.
          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, ii, Operator.Multiply, jj, Operator.Add, kk, false);
          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, ii, Operator.Multiply, jj, Operator.Subtract, kk, false);

          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, -ii, Operator.Multiply, jj, Operator.Add, kk, false);
          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, -ii, Operator.Multiply, jj, Operator.Subtract, kk, false);
        }
    for (int ii = 1 ; ii < 20 ; ++ii)
      for (int jj = 1 ; jj < 30 ; ++jj)
        for (int kk = 2 ; kk < 5 ; ++kk)
        {
          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, ii, Operator.Add, jj, Operator.Multiply, kk, false);
          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, ii, Operator.Subtract, jj, Operator.Multiply, kk, false);

          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, -ii, Operator.Add, jj, Operator.Multiply, kk, false);
          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, -ii, Operator.Subtract, jj, Operator.Multiply, kk, false);

          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, ii, Operator.Add, jj, Operator.Multiply, -kk, false);
          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, ii, Operator.Subtract, jj, Operator.Multiply, -kk, false);

          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, -ii, Operator.Add, jj, Operator.Multiply, -kk, false);
          AddSeries(m_ExpertSeries, m_ExpertSeriesInfo, -ii, Operator.Subtract, jj, Operator.Multiply, -kk, false);
        }

    for (int ii = 20 ; ii < 40 ; ++ii)
      for (int jj = 20 ; jj < 40 ; ++jj)
        for (int kk = 2 ; kk < 5 ; ++kk)
        {
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, ii, Operator.Add, jj, Operator.Multiply, kk, true);
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, ii, Operator.Subtract, jj, Operator.Multiply, kk, true);

          AddSeries(m_MasterSeries, m_MasterSeriesInfo, -ii, Operator.Add, jj, Operator.Multiply, kk, true);
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, -ii, Operator.Subtract, jj, Operator.Multiply, kk, true);

          AddSeries(m_MasterSeries, m_MasterSeriesInfo, ii, Operator.Add, jj, Operator.Multiply, -kk, true);
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, ii, Operator.Subtract, jj, Operator.Multiply, -kk, true);

          AddSeries(m_MasterSeries, m_MasterSeriesInfo, -ii, Operator.Add, jj, Operator.Multiply, -kk, true);
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, -ii, Operator.Subtract, jj, Operator.Multiply, -kk, true);
        }
    for (int ii = 1 ; ii < 20 ; ++ii)
      for (int jj = 2 ; jj < 5 ; ++jj)
        for (int kk = 1 ; kk < 20 ; ++kk)
        {
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, ii, Operator.Multiply, jj, Operator.Add, kk, true);
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, ii, Operator.Multiply, jj, Operator.Subtract, kk, true);

          AddSeries(m_MasterSeries, m_MasterSeriesInfo, -ii, Operator.Multiply, jj, Operator.Add, kk, true);
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, -ii, Operator.Multiply, jj, Operator.Subtract, kk, true);

          AddSeries(m_MasterSeries, m_MasterSeriesInfo, ii, Operator.Multiply, -jj, Operator.Add, kk, true);
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, ii, Operator.Multiply, -jj, Operator.Subtract, kk, true);

          AddSeries(m_MasterSeries, m_MasterSeriesInfo, -ii, Operator.Multiply, -jj, Operator.Add, kk, true);
          AddSeries(m_MasterSeries, m_MasterSeriesInfo, -ii, Operator.Multiply, -jj, Operator.Subtract, kk, true);
        }
  }

  /// <summary>
  /// Draws ten series, with replacement, from the current difficulty's pool, and keeps each one's
  /// parameters alongside. The same series can be drawn twice; UpdateSpin's distinct-answer check
  /// rejects such a draw.
  /// </summary>
  public virtual void SetupDifficultySeries()
  {
    m_Series.Clear();
    m_SeriesInfo.Clear();

    for (int ii = 0 ; ii < 10 ; ++ii)
    {
      Array seriesArray = GetSeriesArray();
      Array seriesInfoArray = GetSeriesInfo();
      int selection = Maths.RandomInt(seriesArray.length);
      m_Series.Add(seriesArray[selection]);
      m_SeriesInfo.Add(seriesInfoArray[selection]);
    }
  }

  /// <summary>
  /// Series pools exist for difficulties 0 to 4; any other index gives null. GetSeriesInfo maps the
  /// same way.
  /// </summary>
  public virtual Array GetSeriesArray()
  {
    return m_iDifficulty == 0 ?  m_BeginnerSeries :
           m_iDifficulty == 1 ?  m_IntermediateSeries :
           m_iDifficulty == 2 ?  m_AdvancedSeries :
           m_iDifficulty == 3 ?  m_ExpertSeries :
           m_iDifficulty == 4 ?  m_MasterSeries : null;
  }

  public virtual Array GetSeriesInfo()
  {
    return m_iDifficulty == 0 ?  m_BeginnerSeriesInfo :
           m_iDifficulty == 1 ?  m_IntermediateSeriesInfo :
           m_iDifficulty == 2 ?  m_AdvancedSeriesInfo :
           m_iDifficulty == 3 ?  m_ExpertSeriesInfo :
           m_iDifficulty == 4 ?  m_MasterSeriesInfo : null;
  }

  /// <summary>
  /// Every mode and difficulty gets 60 seconds. The starting clock, the bonus cap and the needle
  /// scale all use this value.
  /// </summary>
  public virtual float GetGameModeTime()
  {
    return 60.0f;
  }

  /// <summary>
  /// Evaluates the top wheels at the slots they will snap to, with the same left-to-right rules as
  /// StartRound and OnAccept.
  /// </summary>
  public virtual float GetInvertedResult()
  {
    float         value = 0;
    int         ii;
    Wheel       wheel = null;
    WheelInfo     wheelInfo = null;
    int         selection;
    float fValue = 0.0f;
    Operator eOp = Operator.Add;
    for (ii = 0 ; ii < m_GameModeInfo.m_SeriesA.Length ; ++ii)
    {
      wheel = m_GamePanel.m_Wheels1[ii];
      wheelInfo = m_GameModeInfo.m_SeriesA[ii];
      float fPos = Mathf.RoundToInt(wheel.m_fAngle / 36.0f) * 36.0f;

      value = 0;
      if (wheelInfo.m_Numbers.Length > 0)
      {
        selection = GetLoopingSelection(Mathf.RoundToInt(-fPos / 36.0f), wheelInfo.m_Numbers.Length);
        value = wheelInfo.m_Values[selection % wheelInfo.m_Numbers.Length];
      }
      else if (wheelInfo.m_RandomNumbers.Length > 0)
      {
        selection = GetLoopingSelection(Mathf.RoundToInt(-fPos / 36.0f), wheelInfo.m_RandomNumbers.Length);
        value = wheelInfo.m_Values[selection % wheelInfo.m_RandomNumbers.Length];
      }
      else if (wheelInfo.m_Operators.Length > 0)
      {
        selection = GetLoopingSelection(Mathf.RoundToInt(-fPos / 36.0f), wheelInfo.m_Operators.Length);
        eOp = wheelInfo.m_Operators[selection % wheelInfo.m_Operators.Length];
      }

      if (value != 0)
        if (eOp == Operator.Add)
          fValue += value;
        else if (eOp == Operator.Subtract)
          fValue -= value;
        else if (eOp == Operator.Multiply)
          fValue *= value;
        else if (eOp == Operator.Divide)
          fValue /= value;
    }

    return fValue;
  }

  /// <summary>
  /// Same evaluation with a random slot on each wheel. It supplies the other candidates on the
  /// Inverted answer wheel.
  /// </summary>
  public virtual float GetRandomInvertedResult()
  {
    float       value = 0.0f;
    int       ii;
    Wheel     wheel = null;
    WheelInfo   wheelInfo = null;
    float fValue = 0.0f;
    Operator eOp = Operator.Add;
    for (ii = 0 ; ii < m_GameModeInfo.m_SeriesA.Length ; ++ii)
    {
      wheel = m_GamePanel.m_Wheels1[ii];
      wheelInfo = m_GameModeInfo.m_SeriesA[ii];

      value = 0;
      if (wheelInfo.m_Numbers.Length > 0)
        value = wheelInfo.m_Values[Maths.RandomInt(wheelInfo.m_Numbers.Length)];
      else if (wheelInfo.m_RandomNumbers.Length > 0)
        value = wheelInfo.m_Values[Maths.RandomInt(wheelInfo.m_RandomNumbers.Length)];
      else if (wheelInfo.m_Operators.Length > 0)
        eOp = wheelInfo.m_Operators[Maths.RandomInt(wheelInfo.m_Operators.Length)];

      if (value != 0)
        if (eOp == Operator.Add)
          fValue += value;
        else if (eOp == Operator.Subtract)
          fValue -= value;
        else if (eOp == Operator.Multiply)
          fValue *= value;
        else if (eOp == Operator.Divide)
          fValue /= value;
    }

    return fValue;
  }

  /// <summary>
  /// The list holds the results as boxed floats.
  /// </summary>
  public virtual bool IsResultAlreadyInList(float fResult, Array results)
  {
    for (int ii = 0 ; ii < results.length ; ++ii)
      if (fResult == (float)results[ii])
        return true;

    return false;
  }

  /// <summary>
  /// Each filter button toggles its menu; pressing it again returns to the board.
  /// </summary>
  public virtual void OnHighscoresDifficulty()
  {
    PlaySFXSound(m_OverlayButtonSound);

    if (m_eHighscoreMode != HighscoreMode.MenuDifficulty)
      StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.MenuDifficulty));
    else
      StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresMode()
  {
    PlaySFXSound(m_OverlayButtonSound);

    if (m_eHighscoreMode != HighscoreMode.MenuMode)
      StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.MenuMode));
    else
      StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresTime()
  {
    PlaySFXSound(m_OverlayButtonSound);

    if (m_eHighscoreMode != HighscoreMode.MenuTime)
      StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.MenuTime));
    else
      StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  /// <summary>
  /// Each menu entry sets the board's filter and reloads the board.
  /// </summary>
  public virtual void OnHighscoresDifficultyBeginner()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 0;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyBeginnerPlus()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 1;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyIntermediate()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 2;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyIntermediatePlus()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 3;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyAdvanced()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 4;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyAdvancedPlus()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 5;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyExpert()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 6;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyExpertPlus()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 7;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyMaster()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 8;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresDifficultyMasterPlus()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreDifficulty = 9;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresModeNormal()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreMode = (int)GameMode.NormalChallenge;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresModeInverted()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreMode = (int)GameMode.InvertedChallenge;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresModeSeries()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreMode = (int)GameMode.SeriesChallenge;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  /// <summary>
  /// -1 shows the local scores; 0 to 3 ask the server for that period.
  /// </summary>
  public virtual void OnHighscoresTimeYours()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreTime = -1;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresTimeToday()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreTime = 0;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresTimeWeek()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreTime = 1;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresTimeMonth()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreTime = 2;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  public virtual void OnHighscoresTimeAllTime()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_iHighscoreTime = 3;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  /// <summary>
  /// Closes the overlay and slides back to the game menu.
  /// </summary>
  public virtual void OnHighscoresOK()
  {
    PlaySFXSound(m_OverlayButtonSound);
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Hidden));
    GoToGameMenu();
  }

  /// <summary>
  /// Returns to the state the board was opened from, either hidden or the submit form.
  /// </summary>
  public virtual void OnHighscoresClose()
  {
    PlaySFXSound(m_OverlayButtonSound);
    StartCoroutine_Auto(SetHighscoreMode(m_eReturnHighscoreMode));
  }

  public virtual void OnHighscoresPostScore()
  {
    StartCoroutine_Auto(PostScore());
  }

  /// <summary>
  /// Posts the score under the entered name. While posting, the form's other buttons are hidden; on
  /// error they return after 3 s so the player can retry. On success, after 1 s, the score is
  /// marked posted and the board opens on today's server scores for the mode and difficulty just
  /// played, with Close leading back to the form.
  /// </summary>
  public virtual IEnumerator PostScore()
  {
    if (m_HighscoreName.Text == string.Empty || m_HighscoreName.Text == "Enter name...")
    {
      PlaySFXSound(m_ErrorSound);
    }
    else
    {
      m_HighscoresPanel.transform.Find("SubmitForm/ButtonHighscores").gameObject.SetActiveRecursively(false);
      m_HighscoresPanel.transform.Find("SubmitForm/ButtonOK").gameObject.SetActiveRecursively(false);

      PlaySFXSound(m_OverlayButtonSound);
      m_HighscoresPanel.transform.Find("SubmitForm/ButtonSubmit").gameObject.SetActiveRecursively(false);
      m_HighscoresPanel.transform.Find("SubmitForm/PostMessage").gameObject.SetActiveRecursively(true);
      m_HighscoreSubmitResultMessage.Text = "Posting score...";

      m_HighscoresPanel.transform.Find("SubmitForm/SyncPost").gameObject.SetActiveRecursively(true);
      m_HSController.postScore(m_HighscoreName.Text, m_iSuccess, (int)m_eGameMode, m_iDifficulty);

      yield return m_HSController.m_www;

      if (!string.IsNullOrEmpty(m_HSController.m_www.error))
      {
        m_HighscoresPanel.transform.Find("SubmitForm/SyncPost").gameObject.SetActiveRecursively(false);
        PlaySFXSound(m_ErrorSound);
        m_HighscoreSubmitResultMessage.Text = "There was an error posting the score to the server.";
        yield return new WaitForSeconds(3.0f);
        m_HighscoresPanel.transform.Find("SubmitForm/ButtonSubmit").gameObject.SetActiveRecursively(true);
        m_HighscoresPanel.transform.Find("SubmitForm/PostMessage").gameObject.SetActiveRecursively(false);
        m_HighscoresPanel.transform.Find("SubmitForm/ButtonHighscores").gameObject.SetActiveRecursively(true);
        m_HighscoresPanel.transform.Find("SubmitForm/ButtonOK").gameObject.SetActiveRecursively(true);
      }
      else
      {
        m_HighscoresPanel.transform.Find("SubmitForm/SyncPost").gameObject.SetActiveRecursively(false);
        m_HighscoreSubmitResultMessage.Text = "Score posted!";
        yield return new WaitForSeconds(1.0f);
        m_bScorePosted = true;
        m_iHighscoreMode = (int)m_eGameMode;
        m_iHighscoreDifficulty = m_iDifficulty;
        m_iHighscoreTime = 0;
        m_eReturnHighscoreMode = HighscoreMode.Submit;
        StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
      }
    }
  }

  /// <summary>
  /// Ignored while a post is pending or after one has succeeded. Without a valid session it asks
  /// for a login and marks the login as being for this post, so facebookLogin calls this method
  /// again. Otherwise it posts a text with the count, mode and difficulty, and an image chosen by
  /// mode number and difficulty.
  /// </summary>
  public virtual void OnHighscoresPostFacebook()
  {
    if (m_bScorePostedFacebook || m_bPostingOnFacebook)
      return;

    PlaySFXSound(m_OverlayButtonSound);

    bool bValid = FacebookAndroid.isSessionValid();
    if (!bValid)
    {
      m_bLoginForPost = true;
      FacebookAndroid.loginWithRequestedPermissions(new string[] { "publish_stream", "email", "user_birthday" });
    }
    else
    {
      string szLink = "I correctly entered " + m_iSuccess + " answer" + (m_iSuccess <= 1 ? string.Empty : "s") + " in Qallamath. ";
      if (IsBasicMode())
        szLink += "(Normal Mode - " + GetDifficultyName(m_iDifficulty) + ")\n";
      else if (IsInvertedMode())
        szLink += "(Inverted Mode - " + GetDifficultyName(m_iDifficulty) + ")\n";
      else if (IsSeriesMode())
        szLink += "(Series Mode - " + GetDifficultyName(m_iDifficulty) + ")\n";
      szLink += "Can you do better?";

      m_HighscoresPanel.transform.Find("SubmitForm/SyncFacebook").gameObject.SetActiveRecursively(true);
      m_bPostingOnFacebook = true;
      int iGameMode = (int)m_eGameMode;
      Facebook.instance.postMessageWithLinkAndLinkToImage(szLink, "http://social.example/qallamath", "Qallamath", "http://media.example/qallamath/images/SocialPost_" + iGameMode + "_" + m_iDifficulty + ".jpg", string.Empty, OnFacebookPostHandler);
    }
  }

  public virtual void OnFacebookPostHandler(string error, object result)
  {
    StartCoroutine_Auto(DoFacebookPostHandler(error, result));
  }

  /// <summary>
  /// The pending flag is cleared only after the error message has shown for 3 s, so no retry can
  /// start earlier. On success the form is redrawn and shows the check mark.
  /// </summary>
  public virtual IEnumerator DoFacebookPostHandler(string error, object result)
  {
    if (error != null)
    {
      m_HighscoresPanel.transform.Find("SubmitForm/SyncFacebook").gameObject.SetActiveRecursively(false);
      PlaySFXSound(m_ErrorSound);
      GetSpriteText(m_HighscoresPanel, "SubmitForm/PostSocialLabel").Text = "Error posting on facebook.";
      yield return new WaitForSeconds(3.0f);
      GetSpriteText(m_HighscoresPanel, "SubmitForm/PostSocialLabel").Text = "Share your score to friends";
    }
    else
    {
      m_HighscoresPanel.transform.Find("SubmitForm/SyncFacebook").gameObject.SetActiveRecursively(false);
      m_bScorePostedFacebook = true;
      StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Submit));
    }

    m_bPostingOnFacebook = false;
  }

  public virtual void OnHighscoresPostTwitter()
  {
  }

  /// <summary>
  /// Returns the PlayerInfo list for a challenge mode and a difficulty of 0 to 9. Casual modes and
  /// other indices give null. The list returned is the PlayerInfo field itself, so PostLocalScore's
  /// changes are saved with PlayerInfo.
  /// </summary>
  public virtual Array GetLocalScores(int iMode, int iDifficulty)
  {
    Array scores = null;
    if (iMode == (int)GameMode.NormalChallenge)
    {
      if (iDifficulty == 0) scores = m_PlayerInfo.m_Normal0Scores;
      else if (iDifficulty == 1) scores = m_PlayerInfo.m_Normal1Scores;
      else if (iDifficulty == 2) scores = m_PlayerInfo.m_Normal2Scores;
      else if (iDifficulty == 3) scores = m_PlayerInfo.m_Normal3Scores;
      else if (iDifficulty == 4) scores = m_PlayerInfo.m_Normal4Scores;
      else if (iDifficulty == 5) scores = m_PlayerInfo.m_Normal5Scores;
      else if (iDifficulty == 6) scores = m_PlayerInfo.m_Normal6Scores;
      else if (iDifficulty == 7) scores = m_PlayerInfo.m_Normal7Scores;
      else if (iDifficulty == 8) scores = m_PlayerInfo.m_Normal8Scores;
      else if (iDifficulty == 9) scores = m_PlayerInfo.m_Normal9Scores;
    }
    else if (iMode == (int)GameMode.InvertedChallenge)
    {
      if (iDifficulty == 0) scores = m_PlayerInfo.m_Inverted0Scores;
      else if (iDifficulty == 1) scores = m_PlayerInfo.m_Inverted1Scores;
      else if (iDifficulty == 2) scores = m_PlayerInfo.m_Inverted2Scores;
      else if (iDifficulty == 3) scores = m_PlayerInfo.m_Inverted3Scores;
      else if (iDifficulty == 4) scores = m_PlayerInfo.m_Inverted4Scores;
      else if (iDifficulty == 5) scores = m_PlayerInfo.m_Inverted5Scores;
      else if (iDifficulty == 6) scores = m_PlayerInfo.m_Inverted6Scores;
      else if (iDifficulty == 7) scores = m_PlayerInfo.m_Inverted7Scores;
      else if (iDifficulty == 8) scores = m_PlayerInfo.m_Inverted8Scores;
      else if (iDifficulty == 9) scores = m_PlayerInfo.m_Inverted9Scores;
    }
    else if (iMode == (int)GameMode.SeriesChallenge)
    {
      if (iDifficulty == 0) scores = m_PlayerInfo.m_Series0Scores;
      else if (iDifficulty == 1) scores = m_PlayerInfo.m_Series1Scores;
      else if (iDifficulty == 2) scores = m_PlayerInfo.m_Series2Scores;
      else if (iDifficulty == 3) scores = m_PlayerInfo.m_Series3Scores;
      else if (iDifficulty == 4) scores = m_PlayerInfo.m_Series4Scores;
      else if (iDifficulty == 5) scores = m_PlayerInfo.m_Series5Scores;
      else if (iDifficulty == 6) scores = m_PlayerInfo.m_Series6Scores;
      else if (iDifficulty == 7) scores = m_PlayerInfo.m_Series7Scores;
      else if (iDifficulty == 8) scores = m_PlayerInfo.m_Series8Scores;
      else if (iDifficulty == 9) scores = m_PlayerInfo.m_Series9Scores;
    }

    return scores;
  }

  /// <summary>
  /// Inserts the score and keeps the list in descending order with at most 20 entries. With 20
  /// scores already stored, the 21st after sorting, the lowest, is removed. The caller saves
  /// PlayerInfo afterwards.
  /// </summary>
  public virtual void PostLocalScore()
  {
    if (m_iSuccess > 0)
    {
      Array localScores = GetLocalScores((int)m_eGameMode, m_iDifficulty);
      localScores.Add(m_iSuccess);
      localScores.Sort();
      localScores.Reverse();
      if (localScores.length > 20)
        localScores.RemoveAt(20);
    }
  }

  /// <summary>
  /// Opens the stored link for the more-games entry at iGame.
  /// </summary>
  public virtual void OpenGameLink(int iGame)
  {
    OtherGameInfo info = m_OtherGamesInfos[iGame];

    Application.OpenURL(info.m_szAndroidLink);
  }

  /// <summary>
  /// Both social buttons open the same page.
  /// </summary>
  public virtual void OnMenuFacebook()
  {
    PlaySFXSound(m_OverlayButtonSound);
    Application.OpenURL("http://social.example/qallamath");
  }

  public virtual void OnMenuTwitter()
  {
    PlaySFXSound(m_OverlayButtonSound);
    Application.OpenURL("http://social.example/qallamath");
  }

  /// <summary>
  /// Resumes the action that asked for the login, chosen by m_bLoginForPost.
  /// </summary>
  public virtual void facebookLogin()
  {
    if (m_bLoginForPost)
      OnHighscoresPostFacebook();
    else
      OnAskFriends();
  }

  public virtual void facebookLoginFailed(string error)
  {
  }

  /// <summary>
  /// Opens the board from the submit form, filtered to the mode and difficulty just played, with
  /// Close leading back to the form.
  /// </summary>
  public virtual void OnHighscoresHighscores()
  {
    PlaySFXSound(m_OverlayButtonSound);
    m_eReturnHighscoreMode = HighscoreMode.Submit;
    m_iHighscoreMode = (int)m_eGameMode;
    m_iHighscoreDifficulty = m_iDifficulty;
    StartCoroutine_Auto(SetHighscoreMode(HighscoreMode.Highscores));
  }

  /// <summary>
  /// Names for difficulty indices 0 to 9; any other value gives an empty string.
  /// </summary>
  public virtual string GetDifficultyName(int iDifficulty)
  {
    return iDifficulty == 0 ? "Beginner" :
           iDifficulty == 1 ? "Beginner+" :
           iDifficulty == 2 ? "Intermediate" :
           iDifficulty == 3 ? "Intermediate+" :
           iDifficulty == 4 ? "Advanced" :
           iDifficulty == 5 ? "Advanced+" :
           iDifficulty == 6 ? "Expert" :
           iDifficulty == 7 ? "Expert+" :
           iDifficulty == 8 ? "Master" :
           iDifficulty == 9 ? "Master+" : string.Empty;
  }

  public virtual string GetHighscoreModeName(int iHighscoreMode)
  {
    return iHighscoreMode == (int)GameMode.NormalChallenge ? "Normal" : iHighscoreMode == (int)GameMode.InvertedChallenge ? "Inverted" : iHighscoreMode == (int)GameMode.SeriesChallenge ? "Series" : string.Empty;
  }

  public virtual string GetHighscoreTimeName(int iHighscoreTime)
  {
    return iHighscoreTime == -1 ? "Your Best" : iHighscoreTime == 0 ? "Daily Best" : iHighscoreTime == 1 ? "Weekly Best" : iHighscoreTime == 2 ? "Monthly Best" : iHighscoreTime == 3 ? "All Time Best" : string.Empty;
  }

  /// <summary>
  /// Emits dust for 2 s, the same length as the skull's rotate tween in OnAccept.
  /// </summary>
  public virtual IEnumerator DoSkullDust(ParticleEmitter dust)
  {
    dust.emit = true;
    yield return new WaitForSeconds(2.0f);
    dust.emit = false;
  }

  /// <summary>
  /// Closes the hint. During a game it continues the hint chain that OnWallSlideDone began.
  /// </summary>
  public virtual void OnHintOK()
  {
    PlaySFXSound(m_OverlayButtonSound);
    HideHint();

    // In the game menu the hint is only information. During a game, the next pending hint is
    // shown, or play starts unless it has already, as when friends were asked for help.
    if (m_eMode != Mode.GameMenu)
    {
      if (m_GameModeInfo.m_SeriesB.Length > 0 && !m_PlayerInfo.m_bSeenDoubleBarrelHint)
        ShowDoubleBarrelHint();
      else if (IsInvertedMode() && !m_PlayerInfo.m_bSeenNoCalculatorHint)
      {
        PlaySFXSound(m_OverlayButtonSound);
        ShowNoCalculatorHint();
      }
      else if (!m_bHelpAskedFacebook)
        StartGame();
    }
  }

  /// <summary>
  /// While the hint panel is open, UpdateInputs ignores wheel input.
  /// </summary>
  public virtual void ShowHint(string szTitle, string szMessage)
  {
    m_HintPanel.SetActiveRecursively(true);
    m_HintTitle.Text = szTitle;
    m_HintMessage.Text = szMessage;
  }

  public virtual void HideHint()
  {
    m_HintPanel.SetActiveRecursively(false);
  }

  public virtual void ShowOperatorHint()
  {
    ShowHint("Order of Operations", "In Qallamath, the operators (plus, minus, multiply and divide) do not have precedence and are applied as they come.\n2+1x2 will therefore equal 6, not 4.");
    // Each Show...Hint method marks its hint as seen and saves at once, so each hint appears only
    // once per player.
    m_PlayerInfo.m_bSeenOperatorHint = true;
    SavePlayerInfo();
  }

  public virtual void ShowDoubleBarrelHint()
  {
    ShowHint("Double Barrel", "When playing with 2 barrels, each barrel will be calculated separately and the central operator will combine the 2 results.");
    m_PlayerInfo.m_bSeenDoubleBarrelHint = true;
    SavePlayerInfo();
  }

  public virtual void ShowNoCalculatorHint()
  {
    ShowHint("No Calculator", "When playing Invert mode, take pride in your mental abilities, do not use your calculator.  Ancient civilizations did not need it, nor do you.");
    m_PlayerInfo.m_bSeenNoCalculatorHint = true;
    SavePlayerInfo();
  }

  public virtual void OnAskFriends()
  {
    StartCoroutine_Auto(DoAskFriends());
  }

  /// <summary>
  /// A coroutine so the screenshot is taken once the frame is drawn, before the JPEG encoding. It
  /// needs a game in progress, no spin, and no help already asked this round.
  /// </summary>
  public virtual IEnumerator DoAskFriends()
  {
    if (!m_bHelpAskedFacebook && !m_bSpinningWheels && m_eMode == Mode.Game)
    {
      PlaySFXSound(m_OverlayButtonSound);
      bool bValid = FacebookAndroid.isSessionValid();
      if (!bValid)
      {
        m_bLoginForPost = false;
        FacebookAndroid.loginWithRequestedPermissions(new string[] { "publish_stream", "email", "user_birthday" });
      }
      else
      {
        // The screen-space corners of the area's bounds give the capture rectangle. With corners
        // at (100, 200) and (500, 600), the image is 400 by 400 pixels.
        Vector3 vMin = Camera.main.WorldToScreenPoint(m_GamePanel.m_AskFriendScreenshotArea.bounds.min);
        Vector3 vMax = Camera.main.WorldToScreenPoint(m_GamePanel.m_AskFriendScreenshotArea.bounds.max);
        int iWidth = (int)(vMax.x - vMin.x);
        int iHeight = (int)(vMax.y - vMin.y);
        Texture2D tex = new Texture2D(iWidth, iHeight, TextureFormat.RGB24, false);
        yield return new WaitForEndOfFrame();
        tex.ReadPixels(new Rect(vMin.x, vMin.y, iWidth, iHeight), 0, 0, false);
        yield return null;
        // Encodes at quality 75, and the texture is destroyed once its bytes have been taken.
        JPGEncoder pJPEGEncoder = new JPGEncoder(tex, 75.0f);
        pJPEGEncoder.doEncoding();
        byte[] buffer = pJPEGEncoder.GetBytes();
        Object.Destroy(tex);
        
        m_GamePanel.transform.Find("SyncFacebook").gameObject.SetActiveRecursively(true);
        // The description text tells friends what the puzzle is, since the image alone shows only
        // the wheels.
        string szDescription = GetAskHelpDescription();
        Facebook.instance.postImage(buffer, szDescription, OnAskFriendsPostHandler);
      }
    }
  }

  public virtual void OnAskFriendsPostHandler(string error, object result)
  {
    DoAskFriendsPostHandler(error, result);
  }

  /// <summary>
  /// Runs directly, not as a coroutine. Success marks help as asked for this round, shows the check
  /// mark and, once per player, an explanation hint; the flag is reset when a new round begins.
  /// </summary>
  public virtual void DoAskFriendsPostHandler(string error, object result)
  {
    if (error != null)
    {
      m_GamePanel.transform.Find("SyncFacebook").gameObject.SetActiveRecursively(false);
      PlaySFXSound(m_ErrorSound);
    }
    else
    {
      m_GamePanel.transform.Find("SyncFacebook").gameObject.SetActiveRecursively(false);
      m_bHelpAskedFacebook = true;
      m_GamePanel.m_AskFriendsButtonCheck.SetActiveRecursively(true);

      if (!m_PlayerInfo.m_bSeenAskFriendsHint)
        ShowAskFriendsHint();
    }
  }

  public virtual void ShowAskFriendsHint()
  {
    ShowHint("You've Asked For Help", "When asking your friends for help, a screenshot and description is sent to your facebook wall so that people can help you.  Visit your facebook page to see your friend's comments.");
    m_PlayerInfo.m_bSeenAskFriendsHint = true;
    SavePlayerInfo();
  }

  public virtual void ShowNormalChallengeHint()
  {
    ShowHint("Normal vs. Challenge", "The normal, inverted and series modes have a casual mode where you can play at your own pace and ask friends for help and a challenge mode where you have limited time and attempts and can submit your scores.");
    m_PlayerInfo.m_bSeenNormalChallengeHint = true;
    SavePlayerInfo();
  }

  /// <summary>
  /// The three casual variants: no clock, no failures, no score submission, and asking friends is
  /// allowed.
  /// </summary>
  public virtual bool IsCasualMode()
  {
    return m_eGameMode == GameMode.NormalCasual || m_eGameMode == GameMode.InvertedCasual || m_eGameMode == GameMode.SeriesCasual;
  }

  /// <summary>
  /// Builds the text posted with the screenshot. Lists are joined with commas and ' and ' before
  /// the last item, so 1, 2, 3 becomes '1, 2 and 3'. Normal mode lists the target and every wheel's
  /// values. Inverted lists the equation as set on the wheels and the ten candidates. Series lists
  /// the first five terms and the candidate next numbers.
  /// </summary>
  public virtual string GetAskHelpDescription()
  {
    int     ii;
    int     jj;
    Wheel     wheel = null;
    WheelInfo   wheelInfo = null;

    string szDesc = string.Empty;
    szDesc += "I need help to solve this in Qallamath!\n(Click the image and ...See More for full details)\n";

    if (IsBasicMode())
    {
      szDesc += "Normal Mode - " + GetDifficultyName (m_iDifficulty) + "\n";
      szDesc += "Desired value: " + m_fRoundValue + "\n";
      szDesc += "===============\n";

      for (ii = 0 ; ii < m_GameModeInfo.m_SeriesA.Length ; ++ii)
      {
        szDesc += "Wheel " + (ii + 1) + ": ";
        wheelInfo = m_GameModeInfo.m_SeriesA[ii];
        for (jj = 0 ; jj < wheelInfo.m_ValuesText.Length ; ++jj)
        {
          if (jj > 0)
            szDesc += jj >= wheelInfo.m_ValuesText.Length - 1 ? " and " : ", ";
          szDesc += wheelInfo.m_ValuesText[jj];
        }
        szDesc += "\n";
      }
      szDesc += "===============\n";

      if (m_GameModeInfo.m_SeriesB.Length > 0)
      {
        szDesc += "Operator Wheel: ";
        wheelInfo = m_GameModeInfo.m_Operators;
        for (jj = 0 ; jj < wheelInfo.m_ValuesText.Length ; ++jj)
        {
          if (jj > 0)
            szDesc += jj >= wheelInfo.m_ValuesText.Length - 1 ? " and " : ", ";
          szDesc += wheelInfo.m_ValuesText[jj];
        }
        szDesc += "\n";
        szDesc += "===============\n";
        
        for (ii = 0 ; ii < m_GameModeInfo.m_SeriesB.Length ; ++ii)
        {
          szDesc += "Wheel " + (ii + 1) + ": ";
          wheelInfo = m_GameModeInfo.m_SeriesB[ii];
          for (jj = 0 ; jj < wheelInfo.m_ValuesText.Length ; ++jj)
          {
            if (jj > 0)
              szDesc += jj >= wheelInfo.m_ValuesText.Length - 1 ? " and " : ", ";
            szDesc += wheelInfo.m_ValuesText[jj];
          }
          szDesc += "\n";
        }
        szDesc += "===============\n";
      }
    }
    else if (IsInvertedMode())
    {
      szDesc += "Inverted Mode - " + GetDifficultyName (m_iDifficulty) + "\n";
      szDesc += "Do not use a calculator!\n";
      szDesc += "===============\n";
      
      szDesc += "Equation to solve: \n";
      for (ii = 0 ; ii < m_GameModeInfo.m_SeriesA.Length ; ++ii)
      {
        wheel = m_GamePanel.m_Wheels1[ii];
        wheelInfo = m_GameModeInfo.m_SeriesA[ii];
        // Reads each wheel at the slot it rests on, giving an equation such as '4 + 7 x 2 ' with a
        // space after every item.
        float fPos = Mathf.RoundToInt(wheel.m_fAngle / 36.0f) * 36.0f;

        if (wheelInfo.m_Numbers.Length > 0)
        {
          int selection = GetLoopingSelection(Mathf.RoundToInt(-fPos / 36.0f), wheelInfo.m_Numbers.Length);
          szDesc += wheelInfo.m_ValuesText[selection % wheelInfo.m_Numbers.Length];
        }
        else if (wheelInfo.m_RandomNumbers.Length > 0)
        {
          int selection = GetLoopingSelection(Mathf.RoundToInt(-fPos / 36.0f), wheelInfo.m_RandomNumbers.Length);
          szDesc += wheelInfo.m_ValuesText[selection % wheelInfo.m_RandomNumbers.Length];
        }
        else if (wheelInfo.m_Operators.Length > 0)
        {
          int selection = GetLoopingSelection(Mathf.RoundToInt(-fPos / 36.0f), wheelInfo.m_Operators.Length);
          szDesc += GetOperatorText(wheelInfo.m_Operators[selection % wheelInfo.m_Operators.Length]);
        }
        szDesc += " ";
      }
      szDesc += "\n";
      szDesc += "===============\n";

      szDesc += "Possible answers: \n";
      for (ii = 0 ; ii < m_InvertedResults.length ; ++ii)
      {
        if (ii > 0)
          szDesc += ii >= m_InvertedResults.length - 1 ? " and " : ", ";
        szDesc += m_InvertedResults[ii];
      }
      szDesc += "\n";
      szDesc += "===============\n";
    }
    else if (IsSeriesMode())
    {
      szDesc += "Series Mode - " + GetDifficultyName (m_iDifficulty) + "\n";
      szDesc += "===============\n";

      szDesc += "5 first numbers: \n";
      // m_FinalSeries has six terms; the sixth, which is the answer, is left out.
      for (ii = 0 ; ii < m_FinalSeries.Length - 1 ; ++ii)
      {
        if (ii > 0)
          szDesc += ", ";
        szDesc += string.Empty + m_FinalSeries[ii];
      }
      szDesc += ", ...";
      szDesc += "\n";
      szDesc += "===============\n";

      szDesc += "Possible next numbers: \n";
      for (ii = 0 ; ii < m_SeriesWheelInfo.m_ValuesText.Length ; ++ii)
      {
        if (ii > 0)
          szDesc += ii >= m_SeriesWheelInfo.m_ValuesText.Length - 1 ? " and " : ", ";
        szDesc += m_SeriesWheelInfo.m_ValuesText[ii];
      }
      szDesc += "\n";
      szDesc += "===============\n";
    }

    return szDesc;
  }
}
