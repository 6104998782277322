/*
 * Hands out its values in insertion order and wraps back to the first after the last; m_iIndex
 * marks the next one. Example: a, b, c yields a, b, c, a, b.
 */
using UnityEngine;

[System.Serializable]
public class SequentialArray : ScriptableObject 
{
	public UnityScript.Lang.Array				m_Values = new UnityScript.Lang.Array();
	
	public int								m_iIndex = 0;
	
	//-----------------------------------------------------------------
	public virtual void AddValue (object newValue)
	{
		m_Values.push(newValue);
	}
	//-----------------------------------------------------------------
	public virtual object GetValue ()
	{
		if (m_iIndex == m_Values.length)
			m_iIndex = 0;
	
		object value = m_Values[m_iIndex];
		m_iIndex++;
		return value;
	}
	//-----------------------------------------------------------------
	public virtual int GetNbValues ()
	{
		return m_Values.length;
	}
}
