/*
 * Drives the game from a console. Main builds a Scene, runs 1.5 seconds of frames and prints the
 * view. It then passes lines, read on a background thread, to Player.Run, and steps one frame
 * whenever no line is waiting. Player turns each command into mouse input, a key press or a
 * message to Game, then runs frames through Host.RunFrame so the game can react. Mouse commands
 * look up the wall nearest the camera, search it for a named object and press at that object's
 * screen point.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the engine's part: runs the frames, turns typed commands into mouse input and button
/// presses, and prints what the camera shows.
/// </summary>
public class Player
{
	/// <summary>
	/// One frame at 60 per second; RunFrames steps by it and passes it to every frame.
	/// </summary>
	public const float	FrameTime = 1 / 60f;

	public Scene		m_Scene;
	public bool			m_bRealTime;

	public Player(Scene scene, bool bRealTime)
	{
		m_Scene = scene;
		m_bRealTime = bRealTime;
	}
	//-----------------------------------------------------------------
	public void RunFrames(float fSeconds)
	{
		// The loop steps a float: fSeconds equal to FrameTime gives exactly one frame, 1.5 gives
		// about 90, and zero or a negative value gives none. The loop also stops as soon as the
		// game sets Application.m_bQuit.
		for (float fTime = 0; fTime < fSeconds && !Application.m_bQuit; fTime += FrameTime)
		{
			Host.RunFrame(FrameTime);
			// Sleeping about one frame's length keeps the console run near screen speed; without
			// it the frames run as fast as the machine allows.
			if (m_bRealTime)
				Thread.Sleep(16);
		}
	}
	//-----------------------------------------------------------------
	// Runs one command, lets slides and snaps end, and tells what the camera shows.
	public string Run(string szLine)
	{
		// The line splits into at most two pieces, the command word and the rest, so a text given
		// to "type" keeps its inner spaces. A blank line leaves no words and falls through to the
		// help text.
		string[] words = szLine.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string szArgument = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words.Length > 0 ? words[0] : string.Empty)
		{
			case "turn":
				string[] turn = szArgument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				int iSlots = 0;
				// Needs a wheel name and a signed whole number of slots, as in "turn Top1 -3".
				// Turn fails when the current wall has no active wheel of that name.
				if (turn.Length != 2 || !int.TryParse(turn[1], out iSlots) || !Turn(turn[0], iSlots))
					return "No wheel to turn: " + szArgument;
				break;
			case "accept":
			case "back":
				if (!Click(words[0] == "accept" ? "ButtonAccept" : "ButtonBack"))
					return "No " + words[0] + " button here.";
				break;
			case "press":
				// GetMethod with EmptyTypes finds only a public method without parameters on
				// Game's type, so such a name is refused before SendMessage is tried.
				if (m_Scene.m_Game.GetType().GetMethod(szArgument, Type.EmptyTypes) == null)
					return "No button calls " + szArgument;
				m_Scene.m_Game.gameObject.SendMessage(szArgument);
				break;
			case "type":
				// A locked field keeps its text, yet the command still runs its frames and shows
				// the view.
				if (m_Scene.m_NameField.controlIsEnabled)
					m_Scene.m_NameField.Text = szArgument;
				break;
			case "wait":
				float fSeconds;
				// The invariant culture makes "0.5" parse the same whatever the machine's locale.
				if (!float.TryParse(szArgument, NumberStyles.Float, CultureInfo.InvariantCulture, out fSeconds))
					return "Wait how long?";
				RunFrames(fSeconds);
				return Show();
			case "quit":
				// Escape is added to the keys down and one frame runs; the reply depends on
				// whether the game quit during that frame.
				Input.m_KeysDown.Add(KeyCode.Escape);
				RunFrames(FrameTime);
				return Application.m_bQuit ? "Bye." : Show();
			default:
				return "Commands: turn WHEEL N, accept, back, press METHOD, type TEXT, wait SECONDS, quit";
		}
		// wait and quit return earlier, so they skip this pause.
		RunFrames(1.5f);
		return Show();
	}
	//-----------------------------------------------------------------
	// The active wall that the camera faces.
	public GamePanel CurrentWall()
	{
		Camera camera = Camera.main;
		GamePanel wall = null;
		// Only active panels closer to the camera's height than orthographicSize count, and the
		// nearest wins. With the camera at y 0 and size 2.5, MainMenu at 0 is chosen and GameMenu
		// at -5.4 is out of range. The method returns null when no active wall is in range.
		foreach (GamePanel panel in m_Scene.m_Panels)
			if (panel.gameObject.active && Mathf.Abs(panel.transform.position.y - camera.transform.position.y) < camera.orthographicSize && (wall == null || Mathf.Abs(panel.transform.position.y - camera.transform.position.y) < Mathf.Abs(wall.transform.position.y - camera.transform.position.y)))
				wall = panel;
		return wall;
	}
	//-----------------------------------------------------------------
	static Transform Find(Transform parent, string szName)
	{
		// Searches depth first in child order and returns the first active match. An inactive
		// child is never returned, but its own children are still searched.
		foreach (Transform child in parent)
		{
			if (child.gameObject.active && child.name == szName)
				return child;
			Transform found = Find(child, szName);
			if (found)
				return found;
		}
		return null;
	}
	//-----------------------------------------------------------------
	void Press(Vector3 vScreen, bool bHeld)
	{
		Input.mousePosition = vScreen;
		Input.m_bMouseHeld = bHeld;
		// One frame lets the game read the new mouse state before the next change.
		RunFrames(FrameTime);
	}
	//-----------------------------------------------------------------
	bool Click(string szButton)
	{
		GamePanel wall = CurrentWall();
		Transform button = wall ? Find(wall.transform, szButton) : null;
		if (!button)
			return false;
		Vector3 vScreen = Camera.main.WorldToScreenPoint(button.position);
		// Held, then released on the same point: two frames in all.
		Press(vScreen, true);
		Press(vScreen, false);
		return true;
	}
	//-----------------------------------------------------------------
	// Drags the wheel by that many slots, up for a vertical wheel and right for a horizontal one.
	bool Turn(string szWheel, int iSlots)
	{
		GamePanel wall = CurrentWall();
		Transform transform = wall ? Find(wall.transform, szWheel) : null;
		Wheel wheel = transform ? transform.GetComponent<Wheel>() : null;
		if (!wheel)
			return false;
		Camera camera = Camera.main;
		Vector3 vScreen = camera.WorldToScreenPoint(transform.position);
		// Slots become degrees at 36 per slot, then world units once divided by the drag factor.
		// Multiplying by pixels per unit (pixelHeight over the view height, 2 × orthographicSize)
		// gives pixels. For example, with a factor of 36 one slot is one unit, which at size 2.5
		// is a fifth of pixelHeight.
		float fPixels = iSlots * 36.0f / m_Scene.m_Game.m_fWheelDragFactor * camera.pixelHeight / (2 * camera.orthographicSize);
		Press(vScreen, true);
		// Ten held steps of a tenth each, then a release, make twelve frames per turn. A negative
		// slot count drags down or left.
		for (int i = 0; i < 10; ++i)
		{
			if (wheel.m_bVertical)
				vScreen.y += fPixels / 10;
			else
				vScreen.x += fPixels / 10;
			Press(vScreen, true);
		}
		Press(vScreen, false);
		return true;
	}
	//-----------------------------------------------------------------
	// Each active text of the wall and of the open overlays, and each active wheel with the slot
	// facing the camera in brackets between its neighbours.
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		GamePanel wall = CurrentWall();
		if (wall)
			Describe("[" + wall.name + "]", wall.transform, text);
		if (m_Scene.m_Highscores.active)
			Describe("[Highscores]", m_Scene.m_Highscores.transform, text);
		if (m_Scene.m_Hint.active)
			Describe("[Hint]", m_Scene.m_Hint.transform, text);
		// TrimEnd drops the last line break; with nothing active the result is an empty string.
		return text.ToString().TrimEnd();
	}
	//-----------------------------------------------------------------
	static void Describe(string szTitle, Transform parent, StringBuilder text)
	{
		text.AppendLine(szTitle);
		// The same indent is passed down at every depth, so nested texts print flat under the
		// title.
		Describe(parent, text, "  ");
	}
	//-----------------------------------------------------------------
	static void Describe(Transform parent, StringBuilder text, string szIndent)
	{
		foreach (Transform child in parent)
		{
			// Skipping here also hides the whole subtree of an inactive child.
			if (!child.gameObject.active)
				continue;
			Wheel wheel = child.GetComponent<Wheel>();
			SpriteText spriteText = child.GetComponent<SpriteText>();
			UITextField field = child.GetComponent<UITextField>();
			// A child named Text prints under its parent's name, so the score panels read "Score:
			// 0" and "Best: 0".
			string szName = child.name == "Text" ? parent.name : child.name;
			if (wheel)
			{
				// Only a wheel whose ten slots are filled is printed, and no wheel is searched
				// below, since its slot texts appear on this one line.
				if (wheel.m_WheelTexts.length == 10)
				{
					// Converts the angle to a slot at 36 degrees each, negated. An m_fAngle of -72
					// gives slot 2, printed as slot 1 [slot 2] slot 3.
					int iFront = Mathf.RoundToInt(-wheel.m_fAngle / 36.0f);
					text.AppendLine(szIndent + szName + ": " + SlotText(wheel, iFront - 1) + " [" + SlotText(wheel, iFront) + "] " + SlotText(wheel, iFront + 1));
				}
				continue;
			}
			// The checks run in order: a non-empty sprite text, a text field, the needle, then a
			// skull, so an empty sprite text falls through. A skull reads "turned" when its z
			// angle lies within 90 degrees of 0; the scene lays skulls at 180, which reads "-".
			if (spriteText && spriteText.Text != string.Empty)
				text.AppendLine(szIndent + szName + ": " + spriteText.Text.Replace("\n", " / "));
			else if (field)
				text.AppendLine(szIndent + szName + ": " + field.Text + (field.controlIsEnabled ? string.Empty : " (locked)"));
			else if (child.name == "TimeNeedle")
			{
				// The needle points up when the time is full and sweeps down through the right.
				Vector3 vNeedle = child.localRotation * new Vector3(1, 0, 0);
				// Gives the degrees of the needle's local x axis from straight up,
				// counter-clockwise, in 0 to 360: up is 0, left 90, down 180 and right 270.
				float fAngle = (float)(Math.Atan2(-vNeedle.x, vNeedle.y) * 180 / Math.PI + 360) % 360;
				// Angles under 90 are raised by 360, so up reads 60 s, right 30 s and down 0 s, at
				// three degrees per second.
				text.AppendLine(szIndent + "Time left: " + Mathf.RoundToInt(((fAngle < 90 ? fAngle + 360 : fAngle) - 180) / 3) + " s");
			}
			else if (child.name.StartsWith("Skull"))
				text.AppendLine(szIndent + szName + ": " + (Mathf.Abs(Mathf.Abs(child.localRotation.eulerAngles.z - 180) - 180) < 90 ? "turned" : "-"));
			// Every other active child, printed or not, is searched for texts below it.
			Describe(child, text, szIndent);
		}
	}
	//-----------------------------------------------------------------
	static string SlotText(Wheel wheel, int iSlot)
	{
		// Wraps the index into 0 to 9, so -1 becomes 9 and 10 becomes 0.
		Transform slot = (Transform)wheel.m_WheelTexts[((iSlot % 10) + 10) % 10];
		SpriteText text = slot.Find("Text").GetComponent<SpriteText>();
		return text.Text;
	}
}

public static class Program
{
	// Starts the highscore stand-in, lays out the scene and plays it until quit or the end of
	// input. PlayerPrefs live in a file beside the program.
	public static void Main(string[] args)
	{
		// The server stays alive for the whole run and is disposed when the loop ends.
		using (HighscoreServer server = new HighscoreServer())
		{
			// Set before the scene is built and any frame runs, so every pref the game reads or
			// writes goes to this file.
			PlayerPrefs.UseFile(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
			Player player = new Player(new Scene(server.m_szURL), true);
			// The first printed view shows the scene after 1.5 s of play.
			player.RunFrames(1.5f);
			Console.WriteLine(player.Show());

			BlockingCollection<string> commands = new BlockingCollection<string>();
			// ReadLine blocks, so it runs on its own thread; as a background thread it does not
			// keep the process alive once the game quits.
			new Thread(() =>
			{
				string szLine;
				while ((szLine = Console.ReadLine()) != null)
					commands.Add(szLine);
				// The end of input marks the queue complete; the loop below ends once the queue is
				// also empty.
				commands.CompleteAdding();
			}) { IsBackground = true }.Start();

			// The frames go on between commands.
			while (!Application.m_bQuit && !commands.IsCompleted)
			{
				string szCommand;
				// TryTake does not wait, so when no command is queued the else branch keeps the
				// game running one frame at a time.
				if (commands.TryTake(out szCommand))
				{
					if (szCommand.Trim() == string.Empty)
						continue;
					Console.WriteLine("> " + szCommand);
					Console.WriteLine(player.Run(szCommand));
				}
				else
					player.RunFrames(Player.FrameTime);
			}
		}
	}
}
