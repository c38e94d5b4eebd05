using UnityEngine;

/// <summary>
/// Moves the main camera through points over a time, looking at the matching point of dirs
/// (both followed piece by piece), then leaves it to its follow script again.
/// </summary>
public class CameraAnimationManager : MonoBehaviour
{
	private Vector3[] points;
	private Vector3[] dirs;
	private float duration;
	private float startTime;

	public void MoveCamera(float time, Vector3[] points, Vector3[] dirs)
	{
		this.points = points;
		this.dirs = dirs;
		duration = time;
		startTime = Time.time;
	}

	void LateUpdate()
	{
		if (points == null)
		{
			return;
		}
		float per = duration > 0 ? Mathf.Clamp01((Time.time - startTime) / duration) : 1f;
		Camera cam = Control.sceneManager.mainCamera;
		if (cam != null)
		{
			Vector3 pos = PointOnPath(points, per);
			cam.transform.position = pos;
			cam.transform.rotation = Quaternion.LookRotation(PointOnPath(dirs, per) - pos);
		}
		if (per >= 1f)
		{
			points = null;
		}
	}

	private static Vector3 PointOnPath(Vector3[] path, float per)
	{
		if (path.Length == 1)
		{
			return path[0];
		}
		float f = per * (path.Length - 1);
		int i = Mathf.Min((int)f, path.Length - 2);
		return path[i] + (path[i + 1] - path[i]) * (f - i);
	}
}
