/*
 * Holds one wall's parts so Game can switch them. The time needle shows or hides with time mode,
 * and the skulls and both score panels with limited mode. Awake records the skulls' starting
 * rotations so ResetCounters can turn them back and stop their dust. PunchAcceptButton plays the
 * accept button's press turn.
 */
using System;
using UnityEngine;

/// <summary>
/// One wall of the game: its wheels and barrels, buttons, score panels, failure counters, timer
/// needle and particle points, as Game reads them.
/// </summary>
[Serializable]
public class GamePanel : MonoBehaviour
{
	/// <summary>
	/// Empty by default, so a wall without a second set still has arrays to loop over.
	/// </summary>
	public Wheel[]			m_Wheels1 = new Wheel[0];
	public Wheel[]			m_Wheels2 = new Wheel[0];
	public Wheel			m_OperatorWheel;
	public GameObject		m_AcceptButton;
	public GameObject		m_BackButton;
	public Barrel			m_Barrel1;
	public Barrel			m_Barrel2;
	public GameObject		m_ValuePanel;
	public GameObject		m_CurrentScorePanel;
	public GameObject		m_BestScorePanel;
	public GameObject		m_AskFriendsButton;
	public GameObject		m_AskFriendsButtonCheck;
	public GameObject		m_CounterSkull1;
	public GameObject		m_CounterSkull2;
	public GameObject		m_CounterSkull3;
	public ParticleEmitter	m_CounterDust1;
	public ParticleEmitter	m_CounterDust2;
	public ParticleEmitter	m_CounterDust3;
	public GameObject		m_TimeNeedle;
	public Transform		m_NumberParticles;
	public Transform		m_NumberParticlesPoint;
	public Transform		m_SkullParticles;
	public Collider			m_AskFriendScreenshotArea;

	/// <summary>
	/// The skull rotations as Awake found them.
	/// </summary>
	private Quaternion		m_SkullRotation1;
	private Quaternion		m_SkullRotation2;
	private Quaternion		m_SkullRotation3;

	//-----------------------------------------------------------------
	public virtual void Awake()
	{
		// Each failure turns a skull; ResetCounters turns them back to these.
		if (m_CounterSkull1)
		{
			// Recorded before any failure turns them, so ResetCounters restores the laid-out
			// angles, 180 on z in the example scene.
			m_SkullRotation1 = m_CounterSkull1.transform.localRotation;
			m_SkullRotation2 = m_CounterSkull2.transform.localRotation;
			m_SkullRotation3 = m_CounterSkull3.transform.localRotation;
		}
	}
	//-----------------------------------------------------------------
	public virtual void SetTimeMode(bool bOn)
	{
		// A wall without a needle ignores the call.
		if (m_TimeNeedle)
			m_TimeNeedle.SetActiveRecursively(bOn);
	}
	//-----------------------------------------------------------------
	public virtual void SetLimitedMode(bool bOn)
	{
		// Shows or hides the skulls and both score panels, children included.
		m_CounterSkull1.SetActiveRecursively(bOn);
		m_CounterSkull2.SetActiveRecursively(bOn);
		m_CounterSkull3.SetActiveRecursively(bOn);
		m_CurrentScorePanel.SetActiveRecursively(bOn);
		m_BestScorePanel.SetActiveRecursively(bOn);
	}
	//-----------------------------------------------------------------
	public virtual void ResetCounters()
	{
		m_CounterSkull1.transform.localRotation = m_SkullRotation1;
		m_CounterSkull2.transform.localRotation = m_SkullRotation2;
		m_CounterSkull3.transform.localRotation = m_SkullRotation3;
		// Stops the dust that goes with a turned skull.
		m_CounterDust1.emit = false;
		m_CounterDust2.emit = false;
		m_CounterDust3.emit = false;
	}
	//-----------------------------------------------------------------
	public virtual void PunchAcceptButton()
	{
		// The same press effect as Game.PunchBackButton: back upright, then a 90 degree turn on z.
		Quaternion quat = m_AcceptButton.transform.localRotation;
		Vector3 angles = quat.eulerAngles;
		// Only z is cleared; any x and y tilt stays.
		angles.z = 0;
		quat.eulerAngles = angles;
		m_AcceptButton.transform.localRotation = quat;
		iTween.RotateTo(m_AcceptButton, iTween.Hash("z", 90, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
	}
}
