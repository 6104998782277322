/*
 * Carries an event name and the sending DTMonoBehaviour. Both stay null until Init and SetSender
 * are called.
 */
using System;
using UnityEngine;

[Serializable]
public class DTEvent
{
	private string m_szName;

	private DTMonoBehaviour m_Sender;

	public virtual void Init(string szName) 
	{
		m_szName = szName;
	}

	public virtual string GetName() 
	{
		return m_szName;
	}

	public virtual void SetSender(DTMonoBehaviour sender) 
	{
		m_Sender = sender;
	}

	public virtual DTMonoBehaviour GetSender() 
	{
		return m_Sender;
	}
}
