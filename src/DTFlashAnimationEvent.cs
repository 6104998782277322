/*
 * Adds an event-type string to DTEvent. The two-argument Init sets the type and passes the name to
 * the base Init.
 */
using System;
using UnityEngine;

[Serializable]
public class DTFlashAnimationEvent : DTEvent
{
	private string m_szEventType;

	public virtual void Init(string szName, string szEventType)
	{
		base.Init(szName);
		m_szEventType = szEventType;
	}

	public virtual string GetEventType()
	{
		return m_szEventType;
	}
}
