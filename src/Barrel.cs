/*
 * Lays out a barrel of up to seven wheels along the local x axis, and moves its side pieces and
 * walls to follow the outer wheels. Awake records how far each side piece and wall sits from wheel
 * 1 or wheel 3. SetNbWheels reuses those offsets, so Awake must run first. SetNbWheels then spaces
 * the wheels around x = 0 and places the left pieces against wheel 1 and the right pieces against
 * the last wheel shown.
 */
using System;
using UnityEngine;


[Serializable]
public class Barrel : MonoBehaviour
{
	public GameObject m_Wheel1;

	public GameObject m_Wheel2;

	public GameObject m_Wheel3;

	public GameObject m_Wheel4;

	public GameObject m_Wheel5;

	public GameObject m_Wheel6;

	public GameObject m_Wheel7;

	public GameObject m_LeftSide;

	public GameObject m_RightSide;

	public GameObject m_LeftWall;

	public GameObject m_RightWall;

	public float m_fWheelSpacing;

	private float m_fLeftSidePos;

	private float m_fRightSidePos;

	private float m_fLeftWallPos;

	private float m_fRightWallPos;

	public virtual void Awake()
	{
		// The offsets are taken before SetNbWheels moves any wheel. The right-hand offsets are
		// measured from wheel 3, and SetNbWheels adds them to the last wheel shown.
		m_fLeftSidePos = m_LeftSide.transform.localPosition.x - m_Wheel1.transform.localPosition.x;
		m_fRightSidePos = m_RightSide.transform.localPosition.x - m_Wheel3.transform.localPosition.x;
		m_fLeftWallPos = m_LeftWall.transform.localPosition.x - m_Wheel1.transform.localPosition.x;
		m_fRightWallPos = m_RightWall.transform.localPosition.x - m_Wheel3.transform.localPosition.x;
	}

	public virtual void SetNbWheels(int iWheels)
	{
		// Wheel 1 is never switched off, and wheels past the count are hidden but still
		// repositioned below.
		m_Wheel2.SetActiveRecursively(iWheels >= 2);
		m_Wheel3.SetActiveRecursively(iWheels >= 3);
		m_Wheel4.SetActiveRecursively(iWheels >= 4);
		m_Wheel5.SetActiveRecursively(iWheels >= 5);
		m_Wheel6.SetActiveRecursively(iWheels >= 6);
		m_Wheel7.SetActiveRecursively(iWheels >= 7);

		// Puts wheel 1 at (iWheels - 1) / 2 spacings, so the wheels shown are centred on 0, one
		// spacing apart. With spacing 2 and 5 wheels, fStartPos = 2 - (-2 / 2f) * 2 = 4, which
		// gives wheels at 4, 2, 0, -2 and -4.
		float fStartPos = m_fWheelSpacing - (3 - iWheels) / 2f * m_fWheelSpacing;
		float fOriX;

        //Wheel 1
		fOriX = fStartPos - 0 * m_fWheelSpacing;
		var vWheel1Pos = m_Wheel1.transform.localPosition;
		vWheel1Pos.x = fOriX;
		m_Wheel1.transform.localPosition = vWheel1Pos;

        //Wheel 2
		fOriX = fStartPos - 1 * m_fWheelSpacing;
		var vWheel2Pos = m_Wheel2.transform.localPosition;
		vWheel2Pos.x = fOriX;
		m_Wheel2.transform.localPosition = vWheel2Pos;

        //Wheel 3
		fOriX = fStartPos - 2 * m_fWheelSpacing;
		var vWheel3Pos = m_Wheel3.transform.localPosition;
		vWheel3Pos.x = fOriX;
		m_Wheel3.transform.localPosition = vWheel3Pos;

        //Wheel 4
		fOriX = fStartPos - 3 * m_fWheelSpacing;
		var vWheel4Pos = m_Wheel4.transform.localPosition;
		vWheel4Pos.x = fOriX;
		m_Wheel4.transform.localPosition = vWheel4Pos;

        //Wheel 5
		fOriX = fStartPos - 4 * m_fWheelSpacing;
		var vWheel5Pos = m_Wheel5.transform.localPosition;
		vWheel5Pos.x = fOriX;
		m_Wheel5.transform.localPosition = vWheel5Pos;

        //Wheel 6
		fOriX = fStartPos - 5 * m_fWheelSpacing;
		var vWheel6Pos = m_Wheel6.transform.localPosition;
		vWheel6Pos.x = fOriX;
		m_Wheel6.transform.localPosition = vWheel6Pos;

        //Wheel 7
		fOriX = fStartPos - 6 * m_fWheelSpacing;
		var vWheel7Pos = m_Wheel7.transform.localPosition;
		vWheel7Pos.x = fOriX;
		m_Wheel7.transform.localPosition = vWheel7Pos;

        //Left Side
		fOriX = m_Wheel1.transform.localPosition.x + m_fLeftSidePos;
		var vLeftSidePos = m_LeftSide.transform.localPosition;
		vLeftSidePos.x = fOriX;
		m_LeftSide.transform.localPosition = vLeftSidePos;

        //Right Side
		fOriX = fStartPos - (iWheels - 1) * m_fWheelSpacing + m_fRightSidePos;
		var vRightSidePos = m_RightSide.transform.localPosition;
		vRightSidePos.x = fOriX;
		m_RightSide.transform.localPosition = vRightSidePos;

        //Left Wall
		fOriX = m_Wheel1.transform.localPosition.x + m_fLeftWallPos;
		var vLeftWallPos = m_LeftWall.transform.localPosition;
		vLeftWallPos.x = fOriX;
		m_LeftWall.transform.localPosition = vLeftWallPos;

        //Right Wall
		fOriX = fStartPos - (iWheels - 1) * m_fWheelSpacing + m_fRightWallPos;
		var vRightWallPos = m_RightWall.transform.localPosition;
		vRightWallPos.x = fOriX;
		m_RightWall.transform.localPosition = vRightWallPos;
	}
}
