using UnityEngine;
using System;

/// <summary>
/// Static float helpers for frame-rate independent smoothing, angle wrapping and rounding; every
/// member is static so no instance is needed.
/// </summary>
[Serializable]
public class Maths 
{
	[NonSerialized]
	public static float	EPSILON = .00001f;
	[NonSerialized]
	public static float	PI_ON_180 = (Mathf.PI / 180f);
	[NonSerialized]
	public static float	TWO_PI = (Mathf.PI * 2f);
	[NonSerialized]
	public static float	BigNumber = 16777214;
	
	//-----------------------------------------------------------------
	// Delta-time-wise version of Mathf.MoveTowards
	public static float InterpolateNumber (float fActualValue, float fTargetValue, float fSpeed, float fDeltaTime) 
	{
		// Steps at a constant rate and clamps so the value lands exactly on the target instead of
		// overshooting it. Example: actual 0, target 1, speed 4, delta 0.5 gives 1, not 2.
		if (fTargetValue > fActualValue)
		{
			fActualValue = Mathf.Min(fActualValue + (fSpeed * fDeltaTime), fTargetValue);
			return fActualValue;
		}
		else if (fTargetValue < fActualValue)
		{
			fActualValue = Mathf.Max(fActualValue - (fSpeed * fDeltaTime), fTargetValue);
			return fActualValue;
		}
		// else == fTargetValue
		return fTargetValue;
	}
	//-----------------------------------------------------------------
	// Delta-time-wise interpolation to the target
	// The move speed is a percentage, helps smooth out movement
	// unlike "InterpolateNumber" where the motion is robotic 
	// constant speed.
	public static float DeltaInterpolateTo (float fActualValue, float fTargetValue, float fDeltaTime, float fInterpSpeed) 
	{
		// A zero delta time means no time has passed, so the value stays put; this also skips the
		// division-free math below for paused frames.
		if (fDeltaTime == 0)
			return fActualValue;

		// avoid hopping in between two values when close to target
		if (Mathf.Abs(fTargetValue - fActualValue) < .0001f)
			return fTargetValue;
		
		// The step is a fraction of the remaining distance, so it shrinks as the value nears the
		// target. Example: actual 0, target 10, speed 5, delta 0.1 gives a move of 5.
		float fUnSmoothMoveToTarget = fTargetValue - fActualValue;
		float fSmoothMoveToTarget = fInterpSpeed * fUnSmoothMoveToTarget;
		float fMove = fSmoothMoveToTarget * fDeltaTime;
		
		// clamp overflow move
		// Comparing squares avoids two Abs calls while still clamping a move whose size exceeds
		// the remaining gap, which a large speed times delta would cause.
		if ((fMove * fMove) > (fUnSmoothMoveToTarget * fUnSmoothMoveToTarget))
			fMove = fUnSmoothMoveToTarget;
		
		// avoid hop from one pixel to another if move is too small to be displayed
		if (Mathf.Abs(fMove) <= .0001f)
			return fTargetValue;
		
		return fActualValue + fMove;
	}
	//-----------------------------------------------------------------
	public static bool Approximately (float a, float b)
	{
		// The tolerance is 0.1, far looser than EPSILON, so this suits coarse checks such as
		// angles or positions only.
		return (Mathf.Abs(a - b) < .1f);
	}
	//-----------------------------------------------------------------
	// Takes a normalized direction, returned angle is in range [0 , 360]
	public static float GetAngleZFromDir (Vector3 vDir)
	{
		// Acos of x gives only 0 to 180 degrees; a negative y flips it to the lower half so the
		// full circle is covered. Example: direction (0, -1) gives 270. The direction must be
		// normalized or Acos returns NaN for x outside [-1, 1].
		float fAngle = Mathf.Acos(vDir.x) * Mathf.Rad2Deg;
		if (vDir.y < 0)
			fAngle = 360 - fAngle;
		return fAngle;
	}
	//-----------------------------------------------------------------
	public static float GetAngleYFromDir (Vector3 vDir)
	{
		// Same as the Z version but uses the z component to pick the half of the circle, for
		// directions in the XZ plane.
		float fAngle = Mathf.Acos(vDir.x) * Mathf.Rad2Deg;
		if (vDir.z < 0)
			fAngle = 360 - fAngle;
		return fAngle;
	}
	//-----------------------------------------------------------------
	// Takes angles in range [0 , 360]
	// returned value is in [-180 , 180] and has the sign depending on rotation
	// orientation
	// Basically what those functions do is taking angle values in [0 , 360] and
	// considering they are in range [-180 ,180] (for example turning by -90° will
	// result in an angle of 270°, then this function will return a value of -90°)
	public static float GetShortestAngleBetween (float fAngleA, float fAngleB)
	{
		// Inputs are wrapped with %, which keeps the sign, so negative angles stay negative; the
		// shift below then brings the difference into [-180, 180]. Example: A 350, B 10 gives A
		// -10 and a result of 20.
		fAngleA = fAngleA % 360;
		fAngleB = fAngleB % 360;
		
		if (fAngleA - fAngleB < -180)
			fAngleA += 360;
		else if (fAngleA - fAngleB > 180)
			fAngleA -= 360;
		
		return fAngleB - fAngleA;
	}
	//-----------------------------------------------------------------
	public static int RandomInt (int iRange)
	{
		// Returns 0 to iRange - 1; the int range leaves out its upper bound.
		return UnityEngine.Random.Range(0, iRange);
	}
	//-----------------------------------------------------------------
	public static float Clamp (float fNumber, float fMin, float fMax)
	{
		return Mathf.Clamp(fNumber, fMin, fMax);
	}
	//-----------------------------------------------------------------
	public static float Round (float fNumber, float fRoundPrecision)
	{
		// fRoundPrecision is the step to round to and must not be zero. Example: 3.27 with
		// precision 0.5 gives 6.54, rounded to 7, divided by 2 gives 3.5.
		float fInvRoundPrecision = 1/fRoundPrecision;
		float fTranslatedNumber = fNumber * fInvRoundPrecision;
		return (Mathf.RoundToInt(fTranslatedNumber) / fInvRoundPrecision);
	}
}
