using System;
using UnityEngine;

/// <summary>
/// A wheel of ten slots, 36 degrees apart about its local x axis. Game fills the slot lists and
/// reads the angle to know which slot faces the player.
/// </summary>
[Serializable]
public class Wheel : MonoBehaviour
{
	public float		m_fAngle;
	public float		m_fSpinSpeed;
	public bool			m_bVertical;

	[NonSerialized]
	public UnityScript.Lang.Array	m_WheelTexts = new UnityScript.Lang.Array();
	[NonSerialized]
	public UnityScript.Lang.Array	m_WheelIcons = new UnityScript.Lang.Array();

	private Quaternion	m_BaseRotation = Quaternion.identity;

	public virtual void Awake()
	{
		m_BaseRotation = transform.localRotation;
	}

	/// <summary>
	/// Turns the wheel from its scene rotation by the angle about its local x axis.
	/// </summary>
	public virtual void SetAngle(float fAngle)
	{
		m_fAngle = fAngle;
		transform.localRotation = m_BaseRotation * Quaternion.AngleAxis(fAngle, new Vector3(1, 0, 0));
	}
}
