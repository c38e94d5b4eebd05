/*
 * Moves the main camera around this object's position as a close-up. Distance, Euler angles and
 * look-at offset are each interpolated linearly from start to end values by Percent. Optional
 * start and end fades draw a 1x1 colour texture over the whole screen in OnGUI. In the editor,
 * DrawGizmo poses Camera.main at currEditTime and traces the camera's path.
 */
using UnityEngine;

public class CameraCloseup : CameraAnimationBase
{
    public float cameraDisS = 2f;
    public float cameraDisE = 2f;
    public Vector3 lookAtS = Vector3.zero;
    public Vector3 lookAtE = Vector3.zero;
    public Vector3 cameraAngleS = new Vector3(0f, 0f, 0f);
    public Vector3 cameraAngleE = new Vector3(0f, 0f, 0f);

    void Start()
    {
        if (bIsStartFade)
        {
            // The fade textures are built only when their flag is set, and UpdateFade reads them
            // only under the same flags.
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
        GameObject mainCameraObj = GameObject.FindWithTag("MainCamera");
        if (mainCameraObj)
        {
            mainCamera = mainCameraObj.GetComponent<Camera>();
        }
    }

    void OnGUI()
    {
        // isEnded keeps OnGUI drawing after playback stops, so the end fade stays on screen.
        if (isPlaying || isEnded)
        {
            UpdateFade();
        }
    }

    private void UpdateFade()
    {
        if (bIsStartFade)
        {
            // The start fade goes from opaque to clear over one second. With playTime 10 and
            // startTime 0, at time 10.25 the alpha is 0.75.
            float per = 1.0f - (Time.time - startTime - playTime) / 1.0f;
            if (per > 0)
            {
                GUI.color = new Color(1, 1, 1, per);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), stColor, ScaleMode.StretchToFill, true);
                // GUI.color is reset so later GUI drawing is not tinted.
                GUI.color = Color.white;
            }
        }
        if (bIsEndFade)
        {
            // The end fade rises from 0 to 1 over the last second before duration. With duration 3
            // and 2.5 seconds elapsed, the alpha is 0.5.
            float per = 1.0f - (duration - (Time.time - startTime - playTime)) / 1.0f;
            if (per > 0 || isEnded)
            {
                GUI.color = new Color(1, 1, 1, per);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), etColor, ScaleMode.StretchToFill, true);
                GUI.color = Color.white;
            }
        }
    }

    void Update()
    {
        if (isPlaying && mainCamera)
        {
            // Reading Percent here is also what ends playback once the duration has passed.
            UpdateCamera(mainCamera, this.transform.position, this.Percent);
        }
    }

    public void UpdateCamera(Camera cam, Vector3 lookAt, float per)
    {
        // Non-positive distances are written back as 0.001 so the camera offset never collapses to
        // zero.
        if (cameraDisS <= 0)
            cameraDisS = 0.001f;

        if (cameraDisE <= 0)
            cameraDisE = 0.001f;

        // With cameraDisS 2, cameraDisE 6 and per 0.5, the camera sits 4 units along forward
        // before rotation.
        Vector3 pos = (Vector3.forward * (cameraDisS + (cameraDisE - cameraDisS) * per));
        cam.transform.position = Quaternion.Euler(cameraAngleS + (cameraAngleE - cameraAngleS) * per) * pos;
        // The rotation is computed while the position is still relative to the origin, so the look
        // target is the interpolated look-at offset. The next line then shifts the camera to the
        // world-space lookAt.
        cam.transform.rotation = Quaternion.LookRotation((lookAtE - lookAtS) * per + lookAtS - cam.transform.position);
        cam.transform.position = cam.transform.position + lookAt;
    }

    public override void DrawGizmo()
    {
        // The preview is skipped during play so it does not move the camera away from the running
        // pose.
        if (isPlaying)
            return;
        UpdateCamera(Camera.main, this.transform.position, currEditTime);
        // The path is drawn as 20 segments between samples i/20 and (i+1)/20.
        const int CIRCLE = 20;

        for (int i = 0; i < CIRCLE; ++i)
        {
            float percent = i / (float)CIRCLE;
            float percent1 = (i + 1) / (float)CIRCLE;

            Vector3 pos = (Vector3.forward * (cameraDisS + (cameraDisE - cameraDisS) * percent));
            Vector3 p0 = Quaternion.Euler(cameraAngleS + (cameraAngleE - cameraAngleS) * percent) * pos + this.transform.position;

            Vector3 pos1 = (Vector3.forward * (cameraDisS + (cameraDisE - cameraDisS) * percent1));
            Vector3 p1 = Quaternion.Euler(cameraAngleS + (cameraAngleE - cameraAngleS) * percent1) * pos1 + this.transform.position;

            Gizmos.color = Color.white;
            Gizmos.DrawLine(p0, p1);
        }
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(this.transform.position + lookAtS, this.transform.position + lookAtE);

        // The focus point at currEditTime is linked to the posed camera by the yellow line.
        Vector3 v3FocusCur = this.transform.position + (lookAtS + (lookAtE - lookAtS) * currEditTime);

        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(Camera.main.transform.position, v3FocusCur);
    }
}
