using System;
using UnityEngine;

[Serializable]
public class DTFlashAnimationKeyFrame : ScriptableObject
{
	public float m_fTime;

	/// <summary>
	/// Empty unless the source record had eight or more values.
	/// </summary>
	public string m_szObjectName;

	public float m_fPosX;

	public float m_fPosY;

	public float m_fRot;

	public float m_fScaleX;

	public float m_fScaleY;

	public float m_fAlpha;

	/// <summary>
	/// Null unless the source keyframe had trailing event names.
	/// </summary>
	public UnityScript.Lang.Array m_Events;

	public DTFlashAnimationKeyFrame()
	{
		m_szObjectName = string.Empty;
	}
}
