/*
 * Holds one track's keyframes in load order. The current-frame index starts at -1, before the
 * first index 0.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DTFlashAnimationTrack : ScriptableObject
{
	public UnityScript.Lang.Array m_KeyFrames;

	public int m_iCurrentFrame;

	public DTFlashAnimationKeyFrame m_CurrentFrame;

	public DTFlashAnimationKeyFrame m_NextFrame;

	public DTFlashAnimationTrack()
	{
		m_iCurrentFrame = -1;
		m_KeyFrames =    new UnityScript.Lang.Array();
	}
}
