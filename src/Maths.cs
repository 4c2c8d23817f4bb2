using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Maths{
	//convert a float between two preset and known numbers instead towards another two preset and knownnumbers
	public static float GetFloatAsBetween(float knownFloat, float knownMin, float knownMax, float newMin, float newMax)
	{
		// Linear remap, e.g. 0.25 from 0..1 onto 1000..9999 gives 3249.75; equal knownMin and
		// knownMax divide by zero.
		return newMin + (knownFloat - knownMin) * (newMax - newMin) / (knownMax - knownMin);
	}

	//turn a float between 0 and 1 as 0 - any other values if we don't want it to be 0 then 1 then stay at 1 or stay at 0, else will return somewhere in-between
	public static float GetAsZeroToOne(float current, float Time1, float Time2)
	{
		// Position of current between Time1 and Time2, clamped to 0..1; equal times divide by
		// zero.
		float timerFloat = (current - Time1) / (Time2 - Time1);
		if (timerFloat < 0)
			timerFloat = 0;
		if (timerFloat > 1)
			timerFloat = 1;
		return timerFloat;
	}

	public static float WrapAngle(float angle)
	{
		// Takes off only a single 360, so 800 becomes 440; values within ±360 are unchanged.
		if (angle > 360f)
			angle -= 360f;
		else if (angle < -360f)
			angle += 360f;
		return angle;
	}

	public static IEnumerable<T> Randomize<T>(this IEnumerable<T> source)
	{
		System.Random rnd = new System.Random();
		// OrderBy is lazy, so each enumeration draws new keys and gives a different order.
		return source.OrderBy<T, int>((item) => rnd.Next());
	}


	public static T GetRandomEnum<T>()
	{
		System.Array A = Enum.GetValues(typeof(T));
		T V = (T)A.GetValue(UnityEngine.Random.Range(0, A.Length));
		return V;
	}

	public static float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
	{
		Vector2 diference = vec2 - vec1;
		// Vector2.Angle is unsigned 0..180, so the sign is set by whether vec2 is below vec1.
		float sign = (vec2.y < vec1.y)? -1.0f : 1.0f;
		return Vector2.Angle(Vector2.right, diference) * sign;
	}

}
