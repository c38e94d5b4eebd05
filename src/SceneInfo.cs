using UnityEngine;

/// <summary>
/// Held by a scene that loads in stages: its areas start inactive and SetScene turns them on one
/// a frame, every area (Once) or those within distance of the born point or of a followed target
/// (BaseArea). Progress runs 0..1; OnSceneLoadDone is raised when the first load finishes.
/// </summary>
public class SceneInfo : MonoBehaviour
{
	public static event System.Action OnSceneLoadDone;

	//场景分块
	public GameObject[] areas = new GameObject[0];

	private SceneLoadMode mode;
	private float distance;
	private Vector3 center;
	private Transform target;
	private bool isLoading;
	private bool isSet;
	private float progress;

	public float Progress
	{
		get { return progress; }
	}

	public void SetScene(Vector3 bornPos, SceneLoadMode mode, float distance)
	{
		center = bornPos;
		this.mode = mode;
		this.distance = distance;
		progress = 0f;
		isLoading = true;
		isSet = true;
	}

	//跟随目标(本地玩家)加载周围的分块
	public void SetScene(Transform target, SceneLoadMode mode, float distance)
	{
		this.target = target;
		this.mode = mode;
		this.distance = distance;
		isSet = true;
	}

	void Update()
	{
		if (!isSet)
		{
			return;
		}
		if (target)
		{
			center = target.position;
		}
		int wanted = 0;
		int ready = 0;
		GameObject next = null;
		foreach (GameObject area in areas)
		{
			if (mode == SceneLoadMode.BaseArea && Vector3.Distance(area.transform.position, center) > distance)
			{
				continue;
			}
			wanted++;
			if (area.activeSelf)
			{
				ready++;
			}
			else if (next == null)
			{
				next = area;
			}
		}
		if (next != null)
		{
			next.SetActive(true);
			ready++;
		}
		if (isLoading)
		{
			progress = wanted > 0 ? (float)ready / wanted : 1f;
			if (ready == wanted)
			{
				isLoading = false;
				if (OnSceneLoadDone != null)
				{
					OnSceneLoadDone();
				}
			}
		}
	}
}
