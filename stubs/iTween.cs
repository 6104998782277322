// Stand-in for the tween plug-in (iTween): MoveTo and RotateTo with the keys the game's scripts
// pass. Tweens advance with the host's frames and end by sending their oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
	}

	class Tween
	{
		public GameObject m_Target;
		public bool m_bRotate;
		public bool m_bLocal;
		public Vector3 m_vFrom;
		public Vector3 m_vTo;
		public float m_fTime;
		public float m_fElapsed;
		public EaseType m_eEase;
		public GameObject m_CompleteTarget;
		public string m_szComplete;
	}

	static List<Tween> s_Tweens = new List<Tween>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// x, y and z are world positions.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, args, false);
	}

	// x, y and z are euler angles, local with "islocal".
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Add(target, args, true);
	}

	// A new tween of the same kind on an object replaces the running one.
	static void Add(GameObject target, Hashtable args, bool bRotate)
	{
		Tween tween = new Tween { m_Target = target, m_bRotate = bRotate };
		tween.m_bLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.m_vFrom = tween.m_vTo = Read(tween);
		if (args.ContainsKey("x")) tween.m_vTo.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) tween.m_vTo.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) tween.m_vTo.z = Convert.ToSingle(args["z"]);
		tween.m_fTime = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.m_eEase = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.m_CompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		tween.m_szComplete = args["oncomplete"] as string;
		s_Tweens.RemoveAll(other => other.m_Target == target && other.m_bRotate == bRotate);
		s_Tweens.Add(tween);
	}

	static Vector3 Read(Tween tween)
	{
		Transform transform = tween.m_Target.transform;
		if (tween.m_bRotate)
			return (tween.m_bLocal ? transform.localRotation : transform.rotation).eulerAngles;
		return tween.m_bLocal ? transform.localPosition : transform.position;
	}

	static void Write(Tween tween, float fRatio)
	{
		Vector3 vValue;
		Transform transform = tween.m_Target.transform;
		if (tween.m_bRotate)
		{
			// Each angle turns the shorter way round.
			vValue = new Vector3(Turn(tween.m_vFrom.x, tween.m_vTo.x, fRatio), Turn(tween.m_vFrom.y, tween.m_vTo.y, fRatio), Turn(tween.m_vFrom.z, tween.m_vTo.z, fRatio));
			if (tween.m_bLocal)
				transform.localRotation = Quaternion.Euler(vValue);
			else
				transform.rotation = Quaternion.Euler(vValue);
			return;
		}
		vValue = tween.m_vFrom + (tween.m_vTo - tween.m_vFrom) * fRatio;
		if (tween.m_bLocal)
			transform.localPosition = vValue;
		else
			transform.position = vValue;
	}

	static float Turn(float fFrom, float fTo, float fRatio)
	{
		float fDelta = ((fTo - fFrom) % 360 + 540) % 360 - 180;
		return fFrom + fDelta * fRatio;
	}

	// Called by the host once a frame.
	internal static void Step(float fDeltaTime)
	{
		foreach (Tween tween in s_Tweens.ToArray())
		{
			if (!tween.m_Target)
			{
				s_Tweens.Remove(tween);
				continue;
			}
			tween.m_fElapsed += fDeltaTime;
			float t = tween.m_fTime <= 0 ? 1 : Math.Min(tween.m_fElapsed / tween.m_fTime, 1);
			Write(tween, tween.m_eEase == EaseType.easeInQuad ? t * t : tween.m_eEase == EaseType.easeOutQuad ? t * (2 - t) : t);
			if (t >= 1 && s_Tweens.Remove(tween) && tween.m_szComplete != null && tween.m_CompleteTarget)
				tween.m_CompleteTarget.SendMessage(tween.m_szComplete);
		}
	}

	internal static void Clear()
	{
		s_Tweens.Clear();
	}
}
