/*
 * Records one add or remove request queued during an event dispatch.
 */
using UnityEngine;

[System.Serializable]
public class DTPendingEventListener
{
	public string			m_szEvent;
	public DTMonoBehaviour	m_Listener;
}
