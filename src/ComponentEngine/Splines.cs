using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// Quadratic Bézier curve from st to en bent toward ctrl: B(t) = (1-t)²st + 2(1-t)t ctrl + t²en.
	/// </summary>
	public class QuadBez
	{
		public Vector3 st, en, ctrl;

		public QuadBez(Vector3 st, Vector3 en, Vector3 ctrl)
		{
			this.st = st;
			this.en = en;
			this.ctrl = ctrl;
		}

		public Vector3 Interp(float t)
		{
			float d = 1f - t;
			return d * d * st + 2f * d * t * ctrl + t * t * en;
		}
	}
}

/// <summary>
/// Catmull-Rom spline through pts[1] .. pts[n-2]; the first and last points only shape the ends.
/// t runs from 0 (pts[1]) to 1 (pts[n-2]), each section between two points taking an equal share.
/// </summary>
public class CRSpline
{
	public Vector3[] pts;

	public CRSpline(params Vector3[] pts)
	{
		this.pts = pts;
	}

	// The section t falls in, its four control points and u, the place within it.
	void Section(float t, out Vector3 a, out Vector3 b, out Vector3 c, out Vector3 d, out float u)
	{
		int sections = pts.Length - 3;
		int cur = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
		u = t * sections - cur;
		a = pts[cur];
		b = pts[cur + 1];
		c = pts[cur + 2];
		d = pts[cur + 3];
	}

	public Vector3 Interp(float t)
	{
		Vector3 a, b, c, d;
		float u;
		Section(t, out a, out b, out c, out d, out u);
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	/// <summary>
	/// The direction of travel at t (the derivative over one section).
	/// </summary>
	public Vector3 Velocity(float t)
	{
		Vector3 a, b, c, d;
		float u;
		Section(t, out a, out b, out c, out d, out u);
		return 1.5f * (-a + 3f * b - 3f * c + d) * (u * u) + (2f * a - 5f * b + 4f * c - d) * u + 0.5f * c - 0.5f * a;
	}

	/// <summary>
	/// Draws the curve in the editor and the direction of travel at t.
	/// </summary>
	public void GizmoDraw(float t)
	{
		Gizmos.color = Color.white;
		Vector3 prev = Interp(0);
		for (int i = 1; i <= 20 * (pts.Length - 3); i++)
		{
			Vector3 next = Interp(i / (20f * (pts.Length - 3)));
			Gizmos.DrawLine(prev, next);
			prev = next;
		}
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(Interp(t), Velocity(t));
	}
}
