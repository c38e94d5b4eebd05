// Part of the stand-in for Unity's immediate-mode GUI and input: the GUI event of the current OnGUI pass.
namespace UnityEngine
{
	// Unity's numbering.
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12 }

	public class Event
	{
		public static Event current { get; set; }

		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		// Where the mouse is on the screen, top-left origin.
		internal Vector2 screenPosition;

		// In the current group's space, as Unity gives it.
		public Vector2 mousePosition { get { return GUI.ToLocal(screenPosition); } }

		public void Use() { type = EventType.Used; }
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			AroundPivot(Quaternion.identity, new Vector3(scale.x, scale.y, 1f), pivotPoint);
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			AroundPivot(Quaternion.Euler(0f, 0f, angle), Vector3.one, pivotPoint);
		}

		static void AroundPivot(Quaternion rotation, Vector3 scale, Vector2 pivotPoint)
		{
			Vector3 p = GUI.ToAbsolute(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(p, rotation, scale) * Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0f), Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
