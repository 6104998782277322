using System;

/// <summary>
/// One difficulty of a mode: the wheels of the top barrel, those of the bottom barrel (none for a
/// single barrel) and the central operator wheel that combines the two.
/// </summary>
[Serializable]
public class GameModeInfo
{
	public string		m_szName;
	public WheelInfo[]	m_SeriesA = new WheelInfo[0];
	public WheelInfo[]	m_SeriesB = new WheelInfo[0];
	public WheelInfo	m_Operators = new WheelInfo();
}
