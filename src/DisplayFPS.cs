/*
 * Averages the frame rate over updateInterval seconds and draws it as a coloured label. Each frame
 * adds an instant rate to a running sum. When the interval runs out, the sum becomes an average,
 * the colour is set (red below 10, yellow below 30, green otherwise) and the counters reset. OnGUI
 * draws the label at scaled coordinates under the GUIManager matrix.
 */
using UnityEngine;

public class DisplayFPS : MonoBehaviour
{

    public float updateInterval = 0.5F;
    /// <summary>
    /// Whether the rate is drawn: in debug builds (as the log console), and PrintScreenGUI turns
    /// it off while the UI is hidden.
    /// </summary>
    public bool IsShowFPS = Debuger.EnableLog;
    private float Y40 = 40 * Utils.scaleY;
    private float Y400 = 400 * Utils.scaleY;
    private float X100 = 100 * Utils.scaleX;
    private float X350 = 350 * Utils.scaleX;
    private float accum = 0;
    private int frames = 0;
    private float timeLeft;
    private GUIStyle textStyle;
    private string strfps;

    // Use this for initialization
    void Start()
    {
        textStyle = new GUIStyle();
        textStyle.font = CommonFont.commonFont;
        textStyle.fontSize = CommonFont.Size28;
        textStyle.normal.textColor = Color.white;
        textStyle.alignment = TextAnchor.MiddleCenter;
        timeLeft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeLeft -= Time.deltaTime;
        // deltaTime is scaled, so timeScale/deltaTime gives the real rate: at timeScale 0.5 with
        // real 16 ms frames, 0.5/0.008 = 62.5.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeLeft <= 0.0)
        {
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            strfps = format;
            if (fps < 10)
            {
                textStyle.normal.textColor = Color.red;
            }
            else if (fps < 30)
            {
                textStyle.normal.textColor = Color.yellow;
            }
            else
            {
                textStyle.normal.textColor = Color.green;
            }

            timeLeft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    void OnGUI()
    {
        if (!IsShowFPS)
            return;
        GUI.matrix = GUIManager.gui_matrix;
        GUI.Label(new Rect(X350, Y400, X100, Y40), strfps, textStyle);
    }
}
