/*
 * Moves the main camera along a CRSpline through posNode offsets measured from this object. The
 * rotation either follows the spline's velocity or slerps between rotNode entries. Both
 * constructors seed two nodes. Play builds the padded point array, Update samples it at Percent
 * and OnGUI draws one-second fades at the start and end. DrawGizmo rebuilds a separate editor
 * spline and previews the camera at currEditTime.
 */
using UnityEngine;
using System.Collections.Generic;





//相机漫游动作
public class CameraRoam : CameraAnimationBase
{

    private CRSpline editorLine;

	private Vector3 lastPosition;
	private CRSpline pathLine;

	public bool autoRotation = false;

    public List<Vector3> posNode = new List<Vector3>();
    public List<Quaternion> rotNode = new List<Quaternion>();

    public CameraRoam()
        : base()
    {
        Init();
    }

    public CameraRoam(CameraAnimationBase ca)
        : base(ca)
    {
        Init();
    }

    void Init()
    {
        posNode.Add(Vector3.forward + Vector3.left);
        posNode.Add(Vector3.forward + Vector3.right);
        rotNode.Add(Quaternion.LookRotation(Vector3.forward));
        rotNode.Add(Quaternion.LookRotation(Vector3.forward));
        TYPE = CameraAnimationType.CAT_ROAM;
    }


	void Start()
	{
		if (bIsStartFade)
		{
			stColor = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			stColor.SetPixel(0, 0, clrStart);
			stColor.Apply();
		}
		if (bIsEndFade)
		{
			etColor = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			etColor.SetPixel(0, 0, clrEnd);
			etColor.Apply();
		}
		
	}

    public override void Play()
    {
        Vector3[] vecs = posNode.ToArray();
        // The array has one extra slot at each end, and the path nodes fill slots 1 to Count.
        vecs = new Vector3[posNode.Count + 2];
        System.Array.Copy(posNode.ToArray(), 0, vecs, 1, posNode.Count);
        for (int i = 0; i < vecs.Length; ++i)
        {
            vecs[i] += transform.position;
        }
        // The end points are mirrored, so with the object at the origin and nodes (0,0,0) and
        // (10,0,0), the first point is (-10,0,0) and the last is (20,0,0). This needs at least two
        // nodes.
        vecs[0] = vecs[1] + (vecs[1] - vecs[2]);
        vecs[vecs.Length - 1] = vecs[vecs.Length - 2] + (vecs[vecs.Length - 2] - vecs[vecs.Length - 3]);
        pathLine = new CRSpline(vecs);
    	lastPosition = pathLine.Interp(0);
        base.Play();
    }

	void OnGUI()
	{
		if (isPlaying ||  isEnded)
		{
			UpdateFade();
		}
	}

	void UpdateFade()
	{
		if (bIsStartFade)
		{
            // Drawn while alpha is positive, so the start colour fades from 1 to 0 over one second
            // of elapsed time.
            float alpha = 1 - (Time.time - startTime - playTime);

			if (alpha > 0)
			{
				GUI.color = new Color(1, 1, 1, alpha);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), stColor, ScaleMode.StretchToFill, true);
				GUI.color = Color.white;
			}
		}
		if (bIsEndFade)
		{
            // Rises over the last second of duration and stays drawn once the roam has ended.
            float alpha =  1 - (duration - (Time.time - startTime - playTime) );
			if (alpha > 0 || isEnded)
			{
				GUI.color = new Color(1, 1, 1, alpha);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), etColor, ScaleMode.StretchToFill, true);
				GUI.color = Color.white;
			}
		}
	}
    

	void Update()
	{
		if (isPlaying && mainCamera)
		{
            UpdateCamera(pathLine, mainCamera, Percent);
		}
	}

    void UpdateCamera(CRSpline line, Camera cam, float per)
	{
		cam.transform.position = line.Interp(per);
        if (autoRotation)
        {
            // When the camera has not moved since the last call, it keeps its previous rotation.
            if( cam.transform.position != lastPosition )
                cam.transform.rotation = Quaternion.LookRotation(line.Velocity(per));
        }
        else
        {
            // With three rotations and per 0.75, size is 2, sec is 1 and seper is 0.5, so the
            // result is halfway between rotNode[1] and rotNode[2]. At per 1, sec is clamped to 1
            // and seper becomes 1.
            int size = rotNode.Count - 1;
            int sec = Mathf.Min(Mathf.FloorToInt(per * size), size - 1);
            float seper = per * size - sec;
            cam.transform.rotation = Quaternion.Slerp(rotNode[sec], rotNode[sec + 1], seper);
        }
		
		lastPosition = cam.transform.position;
	}

    /// <summary>
    /// Reuses one editor spline and swaps in fresh points, so each gizmo pass does not allocate a
    /// new spline.
    /// </summary>
    public CRSpline GenerateEidtorCRSpline()
    {
        Vector3[] vecs = posNode.ToArray();
        vecs = new Vector3[posNode.Count + 2];
        System.Array.Copy(posNode.ToArray(), 0, vecs, 1, posNode.Count);
        for (int i = 0; i < vecs.Length; ++i)
        {
            vecs[i] += transform.position;
        }

        vecs[0] = vecs[1] + (vecs[1] - vecs[2]);
        vecs[vecs.Length - 1] = vecs[vecs.Length - 2] + (vecs[vecs.Length - 2] - vecs[vecs.Length - 3]);

        if (editorLine == null)
        {
            editorLine = new CRSpline(vecs);
        }
        else
        {
            editorLine.pts = vecs;
        }
        return editorLine;
    }

	public override void DrawGizmo()
    {
        if( isPlaying )
            return;

        GenerateEidtorCRSpline();
        editorLine.GizmoDraw(0);

		// Moves Camera.main itself to preview the pose at currEditTime.
		UpdateCamera(editorLine, Camera.main, currEditTime);

        if (!autoRotation)
        {
            for (int i = 0; i < posNode.Count; i++)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawRay(posNode[i] + transform.position, rotNode[i] * new Vector3(0, 0, 10));
            }
        }
    }
}
