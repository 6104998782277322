/*
 * Draws values at random without replacement: m_Values holds the full set, m_HatValues holds the
 * values not yet drawn, and each GetRandomValue removes its pick from the hat. Example: with
 * values a, b, c, three draws return each value once in some order.
 */
using UnityEngine;

[System.Serializable]
public class RandomHat : ScriptableObject 
{
	/// <summary>
	/// When true, an empty hat is refilled from m_Values on the next draw; when false,
	/// GetRandomValue returns null until Reset is called.
	/// </summary>
	public bool							m_bAutoRefills = true;
	
	public UnityScript.Lang.Array		m_Values = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array		m_HatValues = new UnityScript.Lang.Array();

	//-----------------------------------------------------------------
	public virtual void AddValue (object newValue)
	{
		m_Values.push(newValue);
	}
	//-----------------------------------------------------------------
	public virtual void Reset ()
	{
		m_HatValues.Clear();
		for (int i = 0; i < m_Values.length; ++i)
		{
			m_HatValues.Add(m_Values[i]);
		}
	}
	//-----------------------------------------------------------------
	public virtual object GetRandomValue ()
	{
		if (m_HatValues.length == 0)
		{
			if (m_bAutoRefills && m_Values.length > 0)
			{
				for (int i = 0; i < m_Values.length; ++i)
				{
					m_HatValues.Add(m_Values[i]);
				}
			}
			else
			{
				return null;
			}
		}
		int iIndex = Mathf.FloorToInt(Random.Range(0, m_HatValues.length));
		object result = m_HatValues[iIndex];
		m_HatValues.RemoveAt(iIndex);
		return result;
	}
	//-----------------------------------------------------------------
	public virtual bool IsEmpty ()
	{
		return (m_HatValues.length == 0);
	}
	//-----------------------------------------------------------------
	public virtual int GetTotalNbValues ()
	{
		return m_Values.length;
	}
}
