using System;
using UnityEngine;

/// <summary>
/// What one wheel holds: fixed numbers, random ranges or operators, and the values and texts
/// drawn from them for a round.
/// </summary>
[Serializable]
public class WheelInfo
{
	public int[]		m_Numbers = new int[0];
	public Vector2[]	m_RandomNumbers = new Vector2[0];
	public Operator[]	m_Operators = new Operator[0];
	public int[]		m_Values = new int[0];
	public string[]		m_ValuesText = new string[0];
}
