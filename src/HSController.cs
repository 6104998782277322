using System;
using UnityEngine;

/// <summary>
/// Client of the highscore server. Each call starts one request in m_www, which the caller waits
/// on; getScores answers "name~score~name~score..." best first.
/// </summary>
[Serializable]
public class HSController : MonoBehaviour
{
	// The server's address, set in the scene.
	public string	m_szURL;

	[NonSerialized]
	public WWW		m_www;

	//-----------------------------------------------------------------
	public virtual void getScores(int iMode, int iDifficulty, int iTime)
	{
		m_www = new WWW(m_szURL + "getScores?mode=" + iMode + "&difficulty=" + iDifficulty + "&time=" + iTime);
	}
	//-----------------------------------------------------------------
	public virtual void postScore(string szName, int iScore, int iMode, int iDifficulty)
	{
		m_www = new WWW(m_szURL + "postScore?name=" + Uri.EscapeDataString(szName) + "&score=" + iScore + "&mode=" + iMode + "&difficulty=" + iDifficulty);
	}
}
