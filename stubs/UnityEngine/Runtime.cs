// Stand-in for the engine's (Unity's) runtime services: input, time, application, log, player
// prefs, web requests and coroutine yields, with only the members that the game's scripts call.
// The host sets the input state before each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Only button 0 counts in this stub; Unity also reports buttons 1 and 2.
	/// </summary>
	public enum KeyCode
	{
		Escape,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		// Set by the host before a frame.
		public static Vector3 mousePosition;
		public static bool m_bMouseHeld;
		public static Touch[] touches = new Touch[0];
		public static HashSet<KeyCode> m_KeysDown = new HashSet<KeyCode>();
		internal static bool m_bMouseWasHeld;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && m_bMouseHeld && !m_bMouseWasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !m_bMouseHeld && m_bMouseWasHeld;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && m_bMouseHeld;
		}

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return m_KeysDown.Contains(key);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Application
	{
		// Read by the host, which ends the program.
		public static bool m_bQuit;

		public static void Quit()
		{
			// Only raises the flag for the host to read, where Unity's Quit ends the player
			// itself.
			m_bQuit = true;
		}

		public static void OpenURL(string url)
		{
			// Prints the link where Unity would hand it to the system to open.
			Console.WriteLine("Opening " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}
	}

	// Kept in memory and, once the host names a file, saved to it on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_szFile;

		// Reads the file back if there is one, then saves to it from now on.
		public static void UseFile(string path)
		{
			s_szFile = path;
			s_Values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string szLine in File.ReadAllLines(path))
			{
				string[] parts = szLine.Split('\t');
				string szValue = Uri.UnescapeDataString(parts[2]);
				s_Values[Uri.UnescapeDataString(parts[1])] = parts[0] == "i" ? int.Parse(szValue, CultureInfo.InvariantCulture) : parts[0] == "f" ? float.Parse(szValue, CultureInfo.InvariantCulture) : (object)szValue;
			}
		}

		static void Set(string key, object value)
		{
			s_Values[key] = value;
			// Writes the file on every change, where Unity writes to disk only on PlayerPrefs.Save
			// or when the application quits.
			Save();
		}

		static void Save()
		{
			if (s_szFile == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in s_Values)
			{
				string szType = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				lines.Add(szType + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(s_szFile, lines);
		}

		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }

		public static string GetString(string key)
		{
			return s_Values.TryGetValue(key, out object value) && value is string szValue ? szValue : string.Empty;
		}

		public static int GetInt(string key)
		{
			return s_Values.TryGetValue(key, out object value) && value is int iValue ? iValue : 0;
		}

		public static float GetFloat(string key)
		{
			return s_Values.TryGetValue(key, out object value) && value is float fValue ? fValue : 0;
		}

		public static bool HasKey(string key)
		{
			return s_Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			s_Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			s_Values.Clear();
			Save();
		}
	}

	public class YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal bool m_bDone;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}
	}

	// A real HTTP GET in the background; a disposed request never finishes.
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		volatile bool m_bDone;
		bool m_bDisposed;
		string m_szText = string.Empty;
		string m_szError;

		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage response = await s_Client.GetAsync(url, m_Cancel.Token);
					m_szText = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode)
						m_szError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					m_szError = e.Message;
				}
				m_bDone = true;
			});
		}

		public bool isDone
		{
			get { return m_bDone && !m_bDisposed; }
		}

		public string error
		{
			get { return isDone ? m_szError : null; }
		}

		public string text
		{
			get { return isDone ? m_szText : string.Empty; }
		}

		public void Dispose()
		{
			m_bDisposed = true;
			m_Cancel.Cancel();
		}
	}
}
