/*
 * Holds one shared set of player settings, hint flags and thirty score lists, and copies them to
 * and from PlayerPrefsX keys. GetInstance hands out the single object with field defaults only,
 * LoadPlayerInfo fills it from stored keys, and SavePlayerInfo writes it back. Neither method
 * names the score lists one by one. Both build each field name and its key from a mode name and a
 * digit, then reach the field by reflection, so load and save always use matching keys.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's options, tutorial flags and local scores, kept in PlayerPrefs. One instance.
/// </summary>
[Serializable]
public class PlayerInfo
{
	[NonSerialized]
	private static PlayerInfo m_Instance;

	/// <summary>
	/// The order and spelling here set both the score field names and their PlayerPrefsX keys. A
	/// mode added here needs ten matching fields, m_&lt;Mode&gt;0Scores to m_&lt;Mode&gt;9Scores.
	/// Without them GetField returns null, and load and save throw a NullReferenceException.
	/// </summary>
	private static string[] m_ModeNames = { "Normal", "Inverted", "Series" };

	/// <summary>
	/// These initialisers only matter before LoadPlayerInfo runs. After it, music and sound stay on
	/// only when no key was saved or the saved value is true.
	/// </summary>
	public bool		m_bMusic = true;
	public bool		m_bSound = true;
	public bool		m_bSeenAcceptButtonHint;
	public bool		m_bSeenBackButtonHint;
	public bool		m_bSeenOperatorHint;
	public bool		m_bSeenDoubleBarrelHint;
	public bool		m_bSeenNoCalculatorHint;
	public bool		m_bSeenNormalChallengeHint;
	public bool		m_bSeenAskFriendsHint;

	// The best local scores of each mode and difficulty, best first.
	public UnityScript.Lang.Array	m_Normal0Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal1Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal2Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal3Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal4Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal5Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal6Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal7Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal8Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Normal9Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted0Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted1Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted2Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted3Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted4Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted5Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted6Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted7Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted8Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Inverted9Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series0Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series1Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series2Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series3Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series4Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series5Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series6Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series7Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series8Scores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array	m_Series9Scores = new UnityScript.Lang.Array();

	//-----------------------------------------------------------------
	public static PlayerInfo GetInstance()
	{
		// The first call creates the object with field defaults and reads nothing from
		// PlayerPrefsX, so LoadPlayerInfo must be called before the flags and scores reflect
		// stored data. Every later call returns that same object.
		if (m_Instance == null)
			m_Instance = new PlayerInfo();
		return m_Instance;
	}
	//-----------------------------------------------------------------
	public virtual void LoadPlayerInfo()
	{
		// A new player has music and sound on and has seen no hint.
		m_bMusic = !PlayerPrefsX.HasKey("Music") || PlayerPrefsX.GetBoolean("Music");
		m_bSound = !PlayerPrefsX.HasKey("Sound") || PlayerPrefsX.GetBoolean("Sound");
		m_bSeenAcceptButtonHint = PlayerPrefsX.GetBoolean("SeenAcceptButtonHint");
		m_bSeenBackButtonHint = PlayerPrefsX.GetBoolean("SeenBackButtonHint");
		m_bSeenOperatorHint = PlayerPrefsX.GetBoolean("SeenOperatorHint");
		m_bSeenDoubleBarrelHint = PlayerPrefsX.GetBoolean("SeenDoubleBarrelHint");
		m_bSeenNoCalculatorHint = PlayerPrefsX.GetBoolean("SeenNoCalculatorHint");
		m_bSeenNormalChallengeHint = PlayerPrefsX.GetBoolean("SeenNormalChallengeHint");
		m_bSeenAskFriendsHint = PlayerPrefsX.GetBoolean("SeenAskFriendsHint");

		// Runs for each of the three modes and each difficulty from 0 to 9, joining strings to get
		// the field and key. For example, mode 1 with difficulty 4 gives field m_Inverted4Scores
		// and key Inverted4Scores. That makes 30 lists loaded.
		for (int i = 0; i < m_ModeNames.Length; ++i)
			for (int j = 0; j < 10; ++j)
				GetType().GetField("m_" + m_ModeNames[i] + j + "Scores").SetValue(this, PlayerPrefsX.GetInts(m_ModeNames[i] + j + "Scores"));
	}
	//-----------------------------------------------------------------
	public virtual void SavePlayerInfo()
	{
		// Every key written here is one that LoadPlayerInfo reads. A key renamed in only one of
		// the two methods leaves the other reading or writing a key that never gets set.
		PlayerPrefsX.SetBoolean("Music", m_bMusic);
		PlayerPrefsX.SetBoolean("Sound", m_bSound);
		PlayerPrefsX.SetBoolean("SeenAcceptButtonHint", m_bSeenAcceptButtonHint);
		PlayerPrefsX.SetBoolean("SeenBackButtonHint", m_bSeenBackButtonHint);
		PlayerPrefsX.SetBoolean("SeenOperatorHint", m_bSeenOperatorHint);
		PlayerPrefsX.SetBoolean("SeenDoubleBarrelHint", m_bSeenDoubleBarrelHint);
		PlayerPrefsX.SetBoolean("SeenNoCalculatorHint", m_bSeenNoCalculatorHint);
		PlayerPrefsX.SetBoolean("SeenNormalChallengeHint", m_bSeenNormalChallengeHint);
		PlayerPrefsX.SetBoolean("SeenAskFriendsHint", m_bSeenAskFriendsHint);

		// The field value is cast to UnityScript.Lang.Array before it is stored, so a score field
		// changed to another type throws InvalidCastException here.
		for (int i = 0; i < m_ModeNames.Length; ++i)
			for (int j = 0; j < 10; ++j)
				PlayerPrefsX.SetInts(m_ModeNames[i] + j + "Scores", (UnityScript.Lang.Array)GetType().GetField("m_" + m_ModeNames[i] + j + "Scores").GetValue(this));
	}
}
