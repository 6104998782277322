using System;

/// <summary>
/// An entry of the More Games wheel: its name, icon frame and store link.
/// </summary>
[Serializable]
public class OtherGameInfo
{
	public string	m_szName;
	public int		m_iIcon;
	public string	m_szAndroidLink;
}
