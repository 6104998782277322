/*
 * Turns a raw array of strings into tracks of keyframe objects. Element 0 of the input is the
 * duration, and each later element is one track string. LoadData first destroys the tracks and
 * keyframes it built earlier, so reloading replaces the old set and does not pile up new
 * instances.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DTFlashAnimation : ScriptableObject
{
	public float m_fDuration;

	public UnityScript.Lang.Array m_Tracks;

	public DTFlashAnimation()
	{
		m_Tracks =    new UnityScript.Lang.Array();
	}

	public virtual void LoadData(UnityScript.Lang.Array trackDatas)
	{
		int i = 0;
		int j = 0;
		DTFlashAnimationTrack track = null;
		DTFlashAnimationKeyFrame keyFrame = null;

		for (i = 0; i < m_Tracks.length; i++)
		{
			track = m_Tracks[i] as DTFlashAnimationTrack;
			for (j = 0; j < track.m_KeyFrames.length; j++)
			{
				keyFrame = (DTFlashAnimationKeyFrame)track.m_KeyFrames[j];
				UnityEngine.Object.Destroy(keyFrame);
			}
			UnityEngine.Object.Destroy(track);
		}
		m_Tracks.Clear();

		// Input layout: element 0 is the duration, and elements 1 and up are one track each.
		m_fDuration = Convert.ToSingle(trackDatas[0]);
		for (i = 1; i < trackDatas.length; i++)
		{
			track = (DTFlashAnimationTrack)ScriptableObject.CreateInstance(typeof(DTFlashAnimationTrack));
			string szTrackData = (string)trackDatas[i];
			// Keyframes are separated by '|' and their fields by ','.
			string[] keyFrameDatas = szTrackData.Split('|');
			for (j = 0; j < keyFrameDatas.Length; j++)
			{
				keyFrame = (DTFlashAnimationKeyFrame)ScriptableObject.CreateInstance(typeof(DTFlashAnimationKeyFrame));
				string[] values = keyFrameDatas[j].Split(',');
				int iNbValues = values.Length;
				int iIndex = 0;
				// The first field is always the time. For example, "0.5,arm,1,2,0,1,1,1" fills
				// every field and has no events, while "0.5,hit" gives time 0.5 and the single
				// event "hit".
				keyFrame.m_fTime = UnityBuiltins.parseFloat(values[iIndex++]);
				if (iIndex < iNbValues)
				{
					// Eight or more values means a full transform record; anything left after it,
					// or after the time alone, is taken as event names.
					if (iNbValues > 7)
					{
						keyFrame.m_szObjectName = values[iIndex++];
						// Replace rewrites every occurrence, not only a prefix. "zzz_" has to go
						// first, because replacing "z_" inside "zzz_arm" first would give
						// "zzzombie_arm".
						keyFrame.m_szObjectName = keyFrame.m_szObjectName.Replace("zzz_", "zombie_");
						keyFrame.m_szObjectName = keyFrame.m_szObjectName.Replace("z_", "zombie_");
						keyFrame.m_fPosX = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fPosY = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fRot = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fScaleX = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fScaleY = UnityBuiltins.parseFloat(values[iIndex++]);
						keyFrame.m_fAlpha = UnityBuiltins.parseFloat(values[iIndex++]);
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
