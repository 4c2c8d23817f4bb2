/*
 * Shared helpers: a random integer picker that rerolls to avoid repeating its previous result, and
 * exponential damping.
 */
using System;
using UnityEngine;

public static class Helpers
{
	static int lastRandomNumber;
	public static int GenerateRandomNumberNotSameTwice( int min, int max )
	{
		int result = UnityEngine.Random.Range( min, max );
		if( result == lastRandomNumber )
			return GenerateRandomNumberNotSameTwice( min, max );

		lastRandomNumber = result;
		return result;
	}

	// Note that this variant of Damp is time-scale dependent.
	public static float Damp (float source, float smoothing, float dt)
	{
		// Example: source 10, smoothing 0.5 and dt 2 give 10 × 0.25 = 2.5.
		return source * Mathf.Pow (smoothing, dt);
	}

}
