/*
 * Plays the game end to end by sending text commands (accept, back, turn, press, type, wait, quit)
 * to a Player that runs frames and returns the screen as text, then asserts on "Name: value" lines
 * and on the bracketed front face of each wheel. Each test first calls Start, which clears the
 * host and the saved prefs, marks every hint as seen and builds a Scene aimed at a local
 * HighscoreServer. Console output and error are captured for each test, so printed links, posts
 * and logged errors can be checked. The last group calls Game methods directly and sets its
 * private fields by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

// Each job played through Game in the example's own scene, with the example's commands.
public class GameTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own server and capture,
	/// and Dispose closes them.
	/// </summary>
	HighscoreServer m_Server = new HighscoreServer();
	StringWriter m_Out = new StringWriter();
	TextWriter m_OldOut = Console.Out;
	StringWriter m_Err = new StringWriter();
	TextWriter m_OldErr = Console.Error;
	Scene m_Scene;
	Player m_Player;

	public GameTests()
	{
		// Console is process-wide, so the previous writers are kept and put back in Dispose.
		Console.SetOut(m_Out);
		Console.SetError(m_Err);
	}

	public void Dispose()
	{
		Console.SetOut(m_OldOut);
		Console.SetError(m_OldErr);
		m_Server.Dispose();
	}

	// A new player who has seen every hint, unless told otherwise.
	string Start(bool bSeenHints = true, string szURL = null, Action<Game> setup = null)
	{
		// Everything is cleared before player info is loaded, so the new PlayerInfo starts from
		// empty prefs; the static login event is emptied so no handler from an earlier test's game
		// stays on it.
		Host.Reset();
		PlayerPrefs.DeleteAll();
		FacebookManager.loginSucceededEvent = null;
		PlayerInfo info = PlayerInfo.GetInstance();
		info.LoadPlayerInfo();
		if (bSeenHints)
		{
			// The flags are saved before the Scene is built, so the game created next loads them
			// and no hint panel comes in between the commands.
			info.m_bSeenAcceptButtonHint = info.m_bSeenBackButtonHint = info.m_bSeenOperatorHint = info.m_bSeenDoubleBarrelHint = true;
			info.m_bSeenNoCalculatorHint = info.m_bSeenNormalChallengeHint = info.m_bSeenAskFriendsHint = true;
			info.SavePlayerInfo();
		}
		m_Scene = new Scene(szURL ?? m_Server.m_szURL);
		// setup runs on the new Game before the Player exists and before any frame, so data it
		// replaces, such as a mode's wheels, is in place for the first round.
		if (setup != null)
			setup(m_Scene.m_Game);
		m_Player = new Player(m_Scene, false);
		m_Player.RunFrames(1.5f);
		return m_Player.Show();
	}

	string Do(params string[] commands)
	{
		// Only the screen after the last command is returned; with no commands the result is null.
		string szShown = null;
		foreach (string szCommand in commands)
			szShown = m_Player.Run(szCommand);
		return szShown;
	}

	// Lets the highscore request answer, then the frames go on.
	string WaitForServer()
	{
		// The request finishes on a background task, so this polls for at most 5 s (500 × 10 ms),
		// then runs 0.1 s of frames so the game can read the answer; a request that never ends
		// still moves on after 5 s.
		for (int i = 0; i < 500 && !m_Scene.m_Game.m_HSController.m_www.isDone; ++i)
			Thread.Sleep(10);
		return Do("wait 0.1");
	}

	static string Line(string szShown, string szName)
	{
		// Finds the first trimmed line that begins with the name and ": " and returns the rest, or
		// null when none does; "  Score: 14" with "Score" gives "14". The colon keeps "Name" from
		// matching a line such as "NameX: ".
		string szLine = szShown.Split('\n').Select(line => line.Trim()).FirstOrDefault(line => line.StartsWith(szName + ": "));
		return szLine == null ? null : szLine.Substring(szName.Length + 2);
	}

	static string Front(string szShown, string szWheel)
	{
		string szLine = Line(szShown, szWheel);
		// Gives the text between the first '[' and the first ']' of the line: "Master+ [Beginner]
		// Beginner+" gives "Beginner". A missing line makes szLine null, and the Substring call
		// throws.
		return szLine.Substring(szLine.IndexOf('[') + 1, szLine.IndexOf(']') - szLine.IndexOf('[') - 1);
	}

	static void SetField(Game game, string szName, object value)
	{
		// GetField gives null for a name that is not a private instance field of Game, and
		// SetValue on it then throws.
		typeof(Game).GetField(szName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, value);
	}

	// From the main menu into a game of that mode (wheel slot) and difficulty.
	string Play(int iMode, int iDifficulty)
	{
		// Turns are relative (SolveBeginner turns by differences), so iMode and iDifficulty are
		// steps from where the wheels stand, which Start leaves in place.
		return Do("accept", "turn Mode " + iMode, "turn Difficulty " + iDifficulty, "accept", "wait 2.5");
	}

	// Turns the answer wheel until it shows the value, then accepts.
	string Answer(int iValue)
	{
		// At most ten single steps; the value is compared as text, and if it never comes up the
		// answer is accepted anyway and the score assertion fails.
		for (int i = 0; i < 10 && Front(m_Player.Show(), "Answer1") != iValue.ToString(); ++i)
			Do("turn Answer1 1");
		return Do("accept");
	}

	// Sets the two number wheels of a Beginner round to its target.
	string SolveBeginner(string szShown)
	{
		int iTarget = int.Parse(Line(szShown, "Value"));
		// The first wheel takes as much of the target as a single digit allows and the third the
		// rest. Target 13 with Top1 showing 2 and Top3 showing 7: turn Top1 by 9 − 2 = 7, then
		// Top3 by 4 − 7 = −3.
		int iFirst = Math.Min(iTarget, 9);
		Do("turn Top1 " + (iFirst - int.Parse(Front(szShown, "Top1"))));
		// The screen is read again because Top1 has just turned.
		return Do("turn Top3 " + (iTarget - iFirst - int.Parse(Front(m_Player.Show(), "Top3"))), "accept");
	}

	// Moves a Beginner round's wheels off the target.
	string AnswerWrong()
	{
		string szShown = m_Player.Show();
		// Turning Top3 one step changes the sum, so the accepted answer misses the target.
		if (int.Parse(Front(szShown, "Top1")) + int.Parse(Front(szShown, "Top3")) == int.Parse(Line(szShown, "Value")))
			Do("turn Top3 1");
		return Do("accept");
	}

	//-----------------------------------------------------------------
	[Fact]
	public void StartsOnTheMainMenu()
	{
		string szShown = Start();
		Assert.StartsWith("[MainMenu]", szShown);
		Assert.Equal("More Games [Play] Highscores", Line(szShown, "Menu"));
	}

	[Fact]
	public void MainMenuChoicesLeadWhereTheySay()
	{
		Start();
		Assert.StartsWith("[GameMenu]", Do("accept"));
		Do("back");
		// The menu wheel keeps its place between visits, so each "turn Menu 1" goes one further:
		// Highscores, then Music, Sounds and More Games.
		string szShown = Do("turn Menu 1", "accept");
		Assert.Equal("Your Best", Line(szShown, "TimeLabel"));
		Do("press OnHighscoresClose");
		Assert.Contains("[Music: Off]", Do("turn Menu 1", "accept"));
		Assert.Equal(0, m_Scene.m_Game.audio.volume);
		Assert.Contains("[Sounds: Off]", Do("turn Menu 1", "accept"));
		Assert.Equal(0, m_Scene.m_Game.m_SFXSoundSource.volume);
		Assert.StartsWith("[MoreGames]", Do("turn Menu 1", "accept"));

		// The options last to the next start.
		PlayerInfo.GetInstance().LoadPlayerInfo();
		Assert.False(PlayerInfo.GetInstance().m_bMusic);
	}

	[Fact]
	public void ModeWheelChangesTheDifficultyList()
	{
		Start();
		Assert.Equal("Master+ [Beginner] Beginner+", Line(Do("accept"), "Difficulty"));
		Assert.Equal("Master [Beginner] Intermediate", Line(Do("turn Mode 2"), "Difficulty"));
		// Normal's Advanced (4) is Inverted's third entry and back.
		Do("turn Mode -2", "turn Difficulty 4");
		Assert.Equal("[Advanced]", "[" + Front(Do("turn Mode 4"), "Difficulty") + "]");
		Assert.Equal("Advanced", Front(Do("turn Mode -4"), "Difficulty"));
	}

	[Fact]
	public void NormalRoundScoresTheRightWheelsOnly()
	{
		Start();
		// Mode slot 1 at Beginner; Skull1 shows "-" until a wrong answer turns it.
		string szShown = SolveBeginner(Play(1, 0));
		Assert.Equal("1", Line(szShown, "Score"));
		Assert.Equal("-", Line(szShown, "Skull1"));
		szShown = AnswerWrong();
		Assert.Equal("1", Line(szShown, "Score"));
		Assert.Equal("turned", Line(szShown, "Skull1"));
	}

	[Fact]
	public void NormalRoundTargetCountsNegativeWheelValues()
	{
		// The replaced Beginner mode has one wheel holding only −4, so the target is −4 and
		// accepting the untouched wheel scores.
		Start(true, null, game => game.m_GameModeInfos[0] = new GameModeInfo { m_szName = "Beginner", m_SeriesA = new[] { new WheelInfo { m_Numbers = new[] { -4 } } } });
		string szShown = Play(1, 0);
		Assert.Equal("-4", Line(szShown, "Value"));
		Assert.Equal("1", Line(Do("accept"), "Score"));
	}

	[Fact]
	public void TwoBarrelRoundCombinesTheBarrelsWithTheCentralOperator()
	{
		Start();
		// Difficulty 8 of this mode brings up the two-barrel panel.
		string szShown = Play(1, 8);
		Assert.StartsWith("[ComplexPanel]", szShown);
		int iTarget = int.Parse(Line(szShown, "Value"));
		// Numbers 0-9, + or -, numbers 0-9 on each barrel; + - x in the centre.
		Func<int, int, int, float> barrel = (a, op, b) => op == 0 ? a + b : a - b;
		// a and b each encode one barrel as three digits: hundreds is the first number, tens the +
		// or − slot, units the second number; a = 315 gives 3 − 5 = −2. Tens above 1 are skipped
		// because the operator slot has only two faces.
		for (int a = 0; a < 1000; ++a)
		{
			float fTop = barrel(a / 100, a / 10 % 2, a % 10);
			for (int b = 0; b < 1000; ++b)
			{
				float fBottom = barrel(b / 100, b / 10 % 2, b % 10);
				for (int c = 0; c < 3; ++c)
				{
					if ((c == 0 ? fTop + fBottom : c == 1 ? fTop - fBottom : fTop * fBottom) != iTarget || a / 10 % 10 > 1 || b / 10 % 10 > 1)
						continue;
					// The turn counts are the face values themselves, so this relies on each wheel
					// starting on 0 and the operator wheel on +.
					szShown = Do("turn Top1 " + a / 100, "turn Top2 " + a / 10 % 10, "turn Top3 " + a % 10, "turn Operator " + c,
						"turn Bottom1 " + b / 100, "turn Bottom2 " + b / 10 % 10, "turn Bottom3 " + b % 10, "accept");
					Assert.Equal("1", Line(szShown, "Score"));
					return;
				}
			}
		}
		Assert.Fail("No wheel setting gives " + iTarget);
	}

	[Fact]
	public void InvertedRoundAnswerWheelHoldsTheAnswer()
	{
		Start();
		// Mode slot 3 hides the target behind "Think!", and the answer is taken as the sum of the
		// first and third question wheels.
		string szShown = Play(3, 0);
		Assert.Equal("Think!", Line(szShown, "Value"));
		int iAnswer = int.Parse(Front(szShown, "Question1")) + int.Parse(Front(szShown, "Question3"));
		Assert.Equal("1", Line(Answer(iAnswer), "Score"));
	}

	[Fact]
	public void SeriesRoundAnswerWheelHoldsTheNextNumber()
	{
		Start();
		string szShown = Play(5, 0);
		int iFourth = int.Parse(Front(szShown, "Question4"));
		int iFifth = int.Parse(Front(szShown, "Question5"));
		// The next term of a constant-step series: fourth 3 and fifth 7 give 2 × 7 − 3 = 11.
		Assert.Equal("1", Line(Answer(2 * iFifth - iFourth), "Score"));
	}

	[Fact]
	public void ChallengeEndsOnThreeFailuresAndSavesTheScore()
	{
		Start();
		SolveBeginner(Play(1, 0));
		AnswerWrong();
		AnswerWrong();
		string szShown = AnswerWrong();
		// The third wrong answer turns the last skull; a second later the submit form is up.
		Assert.Equal("turned", Line(szShown, "Skull3"));
		szShown = Do("wait 1");
		Assert.Equal("Submit Your Score!", Line(szShown, "Title"));
		Assert.Equal("You correctly entered [#33dd33]1 [#ffffff]answer. / [#33dd33]New highscore!", Line(szShown, "SubmitMessage"));
		// The local list is saved as text under a key made from the mode and difficulty.
		Assert.Equal("1", PlayerPrefs.GetString("Normal0Scores"));

		szShown = Do("press OnHighscoresHighscores");
		Assert.Equal("Your Best", Line(szShown, "TimeLabel"));
		Assert.Equal("Local", Line(szShown, "Name"));
		Assert.Equal("1", Line(szShown, "Score"));
	}

	[Fact]
	public void ChallengeEndsOnTimeWithoutAScoreBackToTheMenu()
	{
		Start();
		Play(1, 0);
		// Play already waited 2.5 s, so 60.5 s after starting the round is still on and by 65.5 s
		// it has ended; with no right answer nothing is saved and the game menu returns.
		Assert.StartsWith("[SimplePanel]", Do("wait 58"));
		Assert.StartsWith("[GameMenu]", Do("wait 5"));
		Assert.Equal(0, PlayerInfo.GetInstance().m_Normal0Scores.length);

		SolveBeginner(Do("accept", "wait 1"));
		string szShown = Do("wait 64");
		Assert.Equal("Submit Your Score!", Line(szShown, "Title"));
		Assert.Equal("1", PlayerPrefs.GetString("Normal0Scores"));
	}

	[Fact]
	public void HighscoreBoardFiltersAndListsTheServersScores()
	{
		Start();
		HSController controller = m_Scene.m_Game.m_HSController;
		// The controller keeps one request in m_www, which WaitForServer watches, so each post is
		// let finish before the next.
		controller.postScore("Zed", 9, 1, 0);
		WaitForServer();
		controller.postScore("Amy", 14, 1, 0);
		WaitForServer();

		string szShown = Do("turn Menu 1", "accept");
		// The board's first view shows "No score yet." although the server holds two scores; the
		// Today filter shows both.
		Assert.Equal("No score yet.", Line(szShown, "BoardMessage"));
		szShown = Do("press OnHighscoresTime");
		Assert.NotNull(Line(szShown, "MenuTime"));
		Do("press OnHighscoresTimeToday");
		szShown = WaitForServer();
		Assert.Equal("Daily Best", Line(szShown, "TimeLabel"));
		Assert.Equal("14", Line(szShown, "Score"));
		// Amy's line must come at or before Zed's, so the higher score is listed first.
		Assert.InRange(szShown.IndexOf("Name: Amy"), 0, szShown.IndexOf("Name: Zed"));

		szShown = Do("press OnHighscoresMode", "press OnHighscoresModeSeries");
		Assert.Equal("Series", Line(szShown, "ModeLabel"));
		Assert.Equal("No score yet.", Line(WaitForServer(), "BoardMessage"));
		// In Series mode the difficulty menu uses MenuDifficultySimple in place of MenuDifficulty.
		szShown = Do("press OnHighscoresDifficulty");
		Assert.NotNull(Line(szShown, "MenuDifficultySimple"));
		Assert.Null(Line(szShown, "MenuDifficulty"));
	}

	[Fact]
	public void HighscoreBoardTellsOfAServerError()
	{
		// A loopback address on port 1, where the request is expected to fail, so the board shows
		// its error message.
		Start(true, "http://127.0.0.1:1/");
		Do("turn Menu 1", "accept", "press OnHighscoresTimeAllTime");
		Assert.Equal("There was an error getting the scores from the server.", Line(WaitForServer(), "BoardMessage"));
	}

	// A finished challenge with one right answer, on the submit form.
	string FinishChallenge()
	{
		SolveBeginner(Play(1, 0));
		AnswerWrong();
		AnswerWrong();
		AnswerWrong();
		return Do("wait 1");
	}

	[Fact]
	public void SubmittingNeedsANameThenPostsAndLists()
	{
		Start();
		string szShown = FinishChallenge();
		Assert.Equal("Enter name...", Line(szShown, "Name"));
		// Pressing submit with no name, and then with a blank one, leaves the form up and starts
		// no request.
		Do("press OnHighscoresPostScore", "type  ", "press OnHighscoresPostScore");
		Assert.Equal("Submit", Line(m_Player.Show(), "ButtonSubmit"));
		Assert.Null(m_Scene.m_Game.m_HSController.m_www);

		Do("type Kim", "press OnHighscoresPostScore");
		// The local server may answer within the press's frames, and the form then gives way to
		// the board, so the message is read from its text.
		WaitForServer();
		// The message is read from its text object because the form may already have given way to
		// the board.
		Assert.Equal("Score posted!", m_Scene.m_Game.m_HighscoreSubmitResultMessage.Text);
		szShown = Do("wait 1.5");
		Assert.Equal("Daily Best", Line(WaitForServer(), "TimeLabel"));
		Assert.Equal("Kim", Line(m_Player.Show(), "Name"));
		szShown = Do("press OnHighscoresClose");
		Assert.Null(Line(szShown, "ButtonSubmit"));
		// After closing, the name field keeps the posted name and shows it as locked, and the
		// submit button is gone.
		Assert.Equal("Kim (locked)", Line(szShown, "Name"));
	}

	[Fact]
	public void SharingPostsTheScoreAndAskingFriendsPostsAScreenshot()
	{
		Start(true, null, game =>
		{
			// Only the ask-friends hint is left unseen, so asking friends brings up its panel.
			PlayerInfo.GetInstance().m_bSeenAskFriendsHint = false;
			PlayerInfo.GetInstance().SavePlayerInfo();
		});
		FinishChallenge();
		string szShown = Do("press OnHighscoresPostFacebook");
		Assert.Contains("Posted: I correctly entered 1 answer in", m_Out.ToString());
		Assert.Equal("Shared", Line(szShown, "CheckFacebook"));

		// "turn Mode -1" goes from slot 1 to slot 0 before starting the round in which friends are
		// asked.
		Do("press OnHighscoresOK", "turn Mode -1", "accept", "press OnAskFriends");
		szShown = m_Player.Show();
		// FF-D8-FF is the start of a JPEG file.
		Assert.Matches("Posted image: [0-9]+ bytes, starting FF-D8-FF", m_Out.ToString());
		// The stubbed ReadPixels logs an error when the screen is read outside the end of a frame,
		// so none may appear.
		Assert.DoesNotContain("the screen was read", m_Err.ToString());
		Assert.Contains("Desired value: " + Line(szShown, "Value"), m_Out.ToString());
		Assert.Equal("Asked", Line(szShown, "AskFriendsCheck"));
		Assert.Equal("You've Asked For Help", Line(szShown, "Title"));
	}

	[Fact]
	public void MoreGamesAndMenuPagesOpenTheirLinks()
	{
		Start();
		Do("turn Menu -1", "accept", "turn Games 2", "accept");
		Assert.Contains("Opening http://market.example/details?id=example.tiledrop", m_Out.ToString());
		Do("press OnMenuFacebook");
		Do("press OnMenuTwitter");
		// Splitting on the link prefix gives one more piece than it has occurrences, so two links
		// give 3 pieces.
		Assert.Equal(2, m_Out.ToString().Split("Opening http://social.example/").Length - 1);
	}

	[Fact]
	public void TutorialHintsShowOnceEachAndOKGoesOn()
	{
		string szShown = Start(false);
		bool bFlashed = false;
		// The hint flashes, so five frames of 0.1 s are checked and one match is enough.
		for (int i = 0; i < 5; ++i)
			bFlashed |= Line(Do("wait 0.1"), "ButtonHint") == "Press here!";
		Assert.True(bFlashed);
		Assert.Null(Line(Do("wait 1.5"), "ButtonHint"));
		Assert.Equal("Normal vs. Challenge", Line(Do("accept"), "Title"));
		Assert.Null(Line(Do("press OnHintOK"), "Title"));
		// Difficulty 8 shows two hints in turn: order of operations, then double barrel.
		Assert.Equal("Order of Operations", Line(Do("turn Difficulty 8", "accept"), "Title"));
		Assert.Equal("Double Barrel", Line(Do("press OnHintOK"), "Title"));
		szShown = Do("press OnHintOK");
		Assert.DoesNotContain("[Hint]", szShown);
		// The title object keeps the last hint's text though the panel has gone.
		Assert.Equal("Double Barrel", m_Scene.m_Game.m_HintTitle.Text);
		Assert.Equal("No Calculator", Line(Do("back", "turn Mode 2", "accept"), "Title"));
		Assert.DoesNotContain("[Hint]", Do("press OnHintOK", "back", "accept"));

		PlayerInfo.GetInstance().LoadPlayerInfo();
		Assert.True(PlayerInfo.GetInstance().m_bSeenNoCalculatorHint);
	}

	[Fact]
	public void BackButtonStepsBackOneWall()
	{
		Start();
		Play(0, 0);
		Assert.StartsWith("[GameMenu]", Do("back"));
		Assert.StartsWith("[MainMenu]", Do("back"));
		Assert.StartsWith("[MainMenu]", Do("turn Menu -1", "accept", "back"));
	}

	[Fact]
	public void EscapeQuits()
	{
		Start();
		Assert.Equal("Bye.", Do("quit"));
		Assert.True(Application.m_bQuit);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void LoopingSelectionWrapsBothWays()
	{
		Start();
		Game game = m_Scene.m_Game;
		// Wraps both ways: −3 in 10 gives 7, −10 gives 0, 13 gives 3, −4 in 3 gives 2.
		Assert.Equal(7, game.GetLoopingSelection(-3, 10));
		Assert.Equal(0, game.GetLoopingSelection(-10, 10));
		Assert.Equal(3, game.GetLoopingSelection(13, 10));
		Assert.Equal(2, game.GetLoopingSelection(-4, 3));
	}

	[Fact]
	public void AddSeriesKeepsOnlyWholeVaryingSeriesAndTheirReverse()
	{
		Start();
		Game game = m_Scene.m_Game;
		Array series = new Array();
		Array info = new Array();
		// Of these four calls only the first adds a series: 3 plus 4 each step gives six whole,
		// changing terms. The multiply-by-1 series does not change and the divide-by-2 series is
		// not whole.
		game.AddSeries(series, info, 3, Operator.Add, 4, Operator.Add, 0, false);
		game.AddSeries(series, info, 20, Operator.Add, 20, Operator.Multiply, 2, false);
		game.AddSeries(series, info, 5, Operator.Multiply, 1, Operator.Add, 0, false);
		game.AddSeries(series, info, 3, Operator.Divide, 2, Operator.Add, 0, false);
		Assert.Equal(1, series.length);
		Assert.Equal(new[] { 3f, 7f, 11f, 15f, 19f, 23f }, (float[])series[0]);

		// With the last argument true, 2, then ×2 + 1, gives 2, 5, 11, 23, 47, 95, and its reverse
		// goes in at index 2, with the inverse steps (−1, then ÷2) in its info.
		game.AddSeries(series, info, 2, Operator.Multiply, 2, Operator.Add, 1, true);
		Assert.Equal(new[] { 95f, 47f, 23f, 11f, 5f, 2f }, (float[])series[2]);
		Assert.Equal("95,Subtract,1,Divide,2", info[2].ToString());
	}

	[Fact]
	public void WheelsAreEvaluatedLeftToRightWithoutPrecedence()
	{
		WheelInfo numbers = new WheelInfo { m_Numbers = Enumerable.Range(0, 10).ToArray() };
		WheelInfo operators = new WheelInfo { m_Operators = new[] { Operator.Add, Operator.Multiply } };
		Start(true, null, game => game.m_GameModeInfos[0] = new GameModeInfo { m_szName = "Beginner", m_SeriesA = new[] { numbers, operators, numbers, operators, numbers } });
		Play(1, 0);
		// The target is set after the round starts; with Top2 left on + and Top4 turned to ×, 2 +
		// 1 × 2 taken left to right is (2 + 1) × 2 = 6, where precedence would give 4.
		SetField(m_Scene.m_Game, "m_fRoundValue", 6f);
		string szShown = Do("turn Top1 2", "turn Top3 1", "turn Top4 1", "turn Top5 2", "accept");
		Assert.Equal("1", Line(szShown, "Score"));
	}

	[Fact]
	public void LocalScoresStaySortedAndAtMostTwenty()
	{
		Start();
		Game game = m_Scene.m_Game;
		SetField(game, "m_eGameMode", GameMode.SeriesChallenge);
		SetField(game, "m_iDifficulty", 4);
		foreach (int iScore in new[] { 3, 9, 5 })
		{
			SetField(game, "m_iSuccess", iScore);
			game.PostLocalScore();
		}
		// Posted scores 3, 9 and 5 are kept highest first.
		Assert.Equal("9,5,3", PlayerInfo.GetInstance().m_Series4Scores.ToString());
		// m_iSuccess stays 5, so 20 more posts give 23 scores; only 20 are kept, 9 at the top and
		// 5 at the end, so the 3 is dropped.
		for (int i = 0; i < 20; ++i)
			game.PostLocalScore();
		Array scores = game.GetLocalScores(5, 4);
		Assert.Equal(20, scores.length);
		Assert.Equal(9, scores[0]);
		Assert.Equal(5, scores[19]);
	}
}
