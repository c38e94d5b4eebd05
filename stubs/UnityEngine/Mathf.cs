// Part of the stand-in for the Unity engine: Mathf and Random as Unity defines them.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int i) => Math.Abs(i);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		// Critically damped spring towards target (Game Programming Gems 4), as Unity does it.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			// Like Unity's four-argument overload, this reads Time.deltaTime and never clamps the
			// change, which is what Unity's default maxSpeed of Infinity amounts to; Unity's
			// overloads that take maxSpeed or deltaTime do not exist here.
			float deltaTime = Time.deltaTime;
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float originalTo = target;
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTo - current > 0f == output > originalTo)
			{
				output = originalTo;
				// Unity divides by deltaTime here with no guard, which gives NaN when deltaTime is
				// 0; this stub gives 0 instead.
				currentVelocity = deltaTime > 0f ? (output - originalTo) / deltaTime : 0f;
			}
			return output;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		// 0..1, both ends included.
		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

		// min..max, both ends included.
		public static float Range(float min, float max) => min + (max - min) * value;

		// min..max-1; min when max <= min.
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
