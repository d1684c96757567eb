/*
 * Curves from 0..1 to a value, one per TweenMethod from Linear to Sine. The ease curves go from 0
 * to 1; Triangle, Parabolic, Bell and Sine go out and back to 0; the Back curves overshoot.
 */
using UnityEngine;

namespace WhiteCat
{
	public static class Interpolation
	{
		/// <summary>
		/// Overshoot of the Back curves: with this value BackIn dips to about -0.1 near t = 0.42
		/// before rising to 1 at t = 1, and BackOut peaks near 1.1.
		/// </summary>
		private const float back = 1.70158f;

		public static float Linear(float t) { return t; }

		public static float Square(float t) { return t < 0.5f ? 0f : 1f; }

		public static float Random(float t) { return UnityEngine.Random.value; }

		public static float EaseIn(float t) { return t * t; }

		public static float EaseOut(float t) { return t * (2f - t); }

		public static float EaseInEaseOut(float t) { return t * t * (3f - 2f * t); }

		public static float EaseInStrong(float t) { return t * t * t; }

		public static float EaseOutStrong(float t) { t = 1f - t; return 1f - t * t * t; }

		public static float EaseInEaseOutStrong(float t)
		{
			// The two halves meet at t = 0.5, where both give 0.5: 4 · 0.125 on the left and
			// EaseOutStrong(0) · 0.5 + 0.5 on the right.
			return t < 0.5f ? 4f * t * t * t : EaseOutStrong(2f * t - 1f) * 0.5f + 0.5f;
		}

		private static float BackIn(float t) { return t * t * ((back + 1f) * t - back); }

		private static float BackOut(float t) { return 1f - BackIn(1f - t); }

		public static float BackInEaseOut(float t)
		{
			// Each half is its curve fitted into half the time and half the range, so at t = 0.25
			// BackIn(0.5) · 0.5 ≈ -0.044 and the value dips below 0 first.
			return t < 0.5f ? BackIn(2f * t) * 0.5f : EaseOut(2f * t - 1f) * 0.5f + 0.5f;
		}

		public static float EaseInBackOut(float t)
		{
			return t < 0.5f ? EaseIn(2f * t) * 0.5f : BackOut(2f * t - 1f) * 0.5f + 0.5f;
		}

		public static float BackInBackOut(float t)
		{
			return t < 0.5f ? BackIn(2f * t) * 0.5f : BackOut(2f * t - 1f) * 0.5f + 0.5f;
		}

		public static float Triangle(float t) { return t < 0.5f ? 2f * t : 2f - 2f * t; }

		public static float Parabolic(float t) { return 4f * t * (1f - t); }

		public static float Bell(float t) { return (1f - Mathf.Cos(2f * Mathf.PI * t)) * 0.5f; }

		/// <summary>
		/// Sine runs one full period, reaching 1 at t = 0.25 and -1 at t = 0.75, so unlike Bell it
		/// leaves the 0..1 range.
		/// </summary>
		public static float Sine(float t) { return Mathf.Sin(2f * Mathf.PI * t); }
	}
}
