/*
 * Holds one keyframe parsed by DTFlashAnimation2.LoadData. The object name stays an empty string,
 * and the other fields keep their defaults, unless the record has all twelve values. m_Events
 * stays null when the record has no events.
 */
using System;
using UnityEngine;

[Serializable]
public class DTFlashAnimationKeyFrame2 : ScriptableObject
{
	public float m_fTime;

	public string m_szObjectName;

	public float m_fTransformX;

	public float m_fTransformY;

	public float m_fPosX;

	public float m_fPosY;

	public float m_fRot;

	public float m_fScaleX;

	public float m_fScaleY;

	public float m_fAlpha;

	public float m_fBrightness;

	public bool m_bTween;

	public UnityScript.Lang.Array m_Events;

	public DTFlashAnimationKeyFrame2()
	{
		m_szObjectName = string.Empty;
	}
}
