/*
 * Stores raw track-data arrays by animation name, in the same array type that
 * DTFlashAnimation2.LoadData takes. Adding a name that is already stored makes Hashtable.Add
 * throw. Looking up a name that is missing logs a warning and returns null, so callers must check
 * the result.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DTFlashAnimationContainer2 : DTMonoBehaviour
{
	private System.Collections.Hashtable m_Anims;

	public DTFlashAnimationContainer2()
	{
		m_Anims =    new System.Collections.Hashtable();
	}

	public virtual void Awake()
	{
	}

	public virtual void AddAnimation(string szAnimName, UnityScript.Lang.Array trackDatas)
	{
		m_Anims.Add(szAnimName, trackDatas);
	}

	public virtual UnityScript.Lang.Array GetAnimation(string szAnimName)
	{
		UnityScript.Lang.Array anim;
		if (m_Anims.ContainsKey(szAnimName))
		{
			anim = m_Anims[szAnimName] as UnityScript.Lang.Array;
		}
		else
		{
			Debug.LogWarning(this + ": The default animation " + szAnimName + " was not found.");
			anim = null;
		}
		return anim;
	}
}
