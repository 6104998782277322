/*
 * Builds tracks of DTFlashAnimationKeyFrame2 from a raw string array. It works like
 * DTFlashAnimation, but each full record is longer and adds a transform point, brightness and a
 * tween flag. Any earlier tracks and keyframes are destroyed before the new ones are built.
 * Element 0 is the duration, and each later element is a '|'-separated list of ','-separated
 * keyframe records.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DTFlashAnimation2 : ScriptableObject
{
	public float m_fDuration;

	public UnityScript.Lang.Array m_Tracks;

	public DTFlashAnimation2()
	{
		m_Tracks =    new UnityScript.Lang.Array();
	}

	public virtual void LoadData(UnityScript.Lang.Array trackDatas)
	{
		int i = 0;
		int j = 0;
		DTFlashAnimationTrack2 track = null;
		DTFlashAnimationKeyFrame2 keyFrame = null;

		for (i = 0; i < m_Tracks.length; i++)
		{
			track = m_Tracks[i] as DTFlashAnimationTrack2;
			for (j = 0; j < track.m_KeyFrames.length; j++)
			{
				keyFrame = (DTFlashAnimationKeyFrame2)track.m_KeyFrames[j];
				UnityEngine.Object.Destroy(keyFrame);
			}
			UnityEngine.Object.Destroy(track);
		}
		m_Tracks.Clear();

		m_fDuration = Convert.ToSingle(trackDatas[0]);
		for (i = 1; i < trackDatas.length; i++)
		{
			track = (DTFlashAnimationTrack2)ScriptableObject.CreateInstance(typeof(DTFlashAnimationTrack2));
			string szTrackData = (string)trackDatas[i];
			string[] keyFrameDatas = szTrackData.Split('|');
			for (j = 0; j < keyFrameDatas.Length; j++)
			{
				keyFrame = (DTFlashAnimationKeyFrame2)ScriptableObject.CreateInstance(typeof(DTFlashAnimationKeyFrame2));
				string[] values = keyFrameDatas[j].Split(',');
				int iNbValues = values.Length;
				int iIndex = 0;
				// The time always comes first. A 12-value record such as
				// "1,arm,0,0,3,4,90,1,1,0.5,0,1" fills every field with no events, while anything
				// from 2 to 11 values makes everything after the time an event name.
				keyFrame.m_fTime = UnityBuiltins.parseFloat(values[iIndex++]);
				if (iIndex < iNbValues)
				{
					// A full record needs eleven values after the time; shorter segments hold only
					// event names.
					if (iNbValues > 11)
					{
						keyFrame.m_szObjectName = values[iIndex++];
						keyFrame.m_fTransformX = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fTransformY = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fPosX = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fPosY = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fRot = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fScaleX = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fScaleY = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fAlpha = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fBrightness = UnityBuiltins.parseFloat(values[iIndex++]);
						// Any value other than zero turns tweening on, so both "1" and "2" count
						// as true.
						keyFrame.m_bTween = UnityBuiltins.parseFloat(values[iIndex++]) != 0;
					}
					if (iIndex < iNbValues)
					{
						keyFrame.m_Events = new UnityScript.Lang.Array();
						while (iIndex < iNbValues)
						{
							keyFrame.m_Events.Add(values[iIndex++]);
						}
					}
				}
				track.m_KeyFrames.Add(keyFrame);
			}
			m_Tracks.Add(track);
		}
	}
}
