/*
 * Shows a window where the player picks one of seven fixed flight points and then flies there,
 * with an NPC model drawn beside the list. The constructor reads the current and starting selected
 * point from TransmitManager. Init must run before Open, Action, Draw or SetGUIResourceList,
 * because it creates the window data, the resource and the model view. Each frame, Action keeps
 * the loaded model in step with the wanted one, and Draw paints the window. Draw's buttons route
 * into GUIEvent, which closes this window, opens another one or starts a flight. Close frees the
 * resource and the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PilotGUI : IGUI
{
    /// <summary>
    /// Window state read by the GUI manager; Close sets it to null, which makes Draw and Action
    /// return at once.
    /// </summary>
    private GuiData gdata;
    private GUIResource guiRes;

    /// <summary>
    /// Marker drawn on the selected slot, taken from images[13] in Init; unselected slots use
    /// images[14] instead.
    /// </summary>
    private Texture2D bigMark;

    /// <summary>
    /// Seven point ids; Window ties each index to its own fixed set of rect indices, so reordering
    /// this array moves points to other slots on screen.
    /// </summary>
    int[] transmitPoints = { 10001001, 10002001, 30800101, 30800201, 30800202, 30800301, 30800302 };
    /// <summary>
    /// Id the player has chosen; 0 means nothing is selected, and GUIEvent then shows a prompt
    /// instead of flying.
    /// </summary>
    int selectedTransmitPoint;
    /// <summary>
    /// First flight point of the scene the player is in now; the player photo is drawn on its slot,
    /// and flying to it is refused.
    /// </summary>
    int currentTransmitPoint;

    /// <summary>
    /// When empty, Window shows a default prompt instead of a description.
    /// </summary>
    string selectedPointDesc = string.Empty;

    /// <summary>
    /// With 0 the player may change the selection; any other value locks the selection to the point
    /// from the sceneId constructor argument and sets isNeedTrack before flying.
    /// </summary>
    int type;

    /// <summary>
    /// With type 0, current and selected both start as the first point of the present scene. For
    /// example, if that list starts with 30800101, both hold it, and pressing the go button at once
    /// gives the already-here tip. A null or empty list leaves the field at 0.
    /// </summary>
    public PilotGUI(int type = 0, int sceneId = 0)
    {
        this.type = type;
        if (type == 0)
        {
            List<TransmitPoint> transmits = TransmitManager.GetFlightTransmitPointInScene(SceneManager.sceneCore.iBaseId);
            if (transmits != null && transmits.Count > 0)
            {
                selectedTransmitPoint = currentTransmitPoint = transmits[0].id;
            }
        }
        else
        {
            List<TransmitPoint> current = TransmitManager.GetFlightTransmitPointInScene(SceneManager.sceneCore.iBaseId);
            if (current != null && current.Count > 0)
            {
                currentTransmitPoint = current[0].id;
            }

            List<TransmitPoint> selected = TransmitManager.GetFlightTransmitPointInScene(sceneId);
            if (selected != null && selected.Count > 0)
            {
                selectedTransmitPoint = selected[0].id;
            }
        }

        // Runs even when no point was found, so the lookup may receive 0.
        selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
    }


    /// <summary>
    /// Adds guiRes as it is at call time, so calling this before Init adds null.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Places and sizes the window from the resource's own offset and size.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_PilotGUI;
        gdata.isShowBlack = true;

        guiRes = new GUIResource("PilotGUI", true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;

        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        bigMark = guiRes.images[13];

        // The model is rendered into a 1024 by 1024 buffer that Window later draws into rects[20].
        modelView = new ModelView(guiRes.rects[20], null, 0.5f, ViewMode.RenderBufferMode, 0.7f, 1024, 1024);

        // Only the wanted model is named here; the first focused Action call starts loading it.
        pre_model_file = "npc_guanliyuan";
    }

    /// <summary>
    /// model_file is the asset now loaded, and pre_model_file is the asset wanted; Action makes the
    /// two agree.
    /// </summary>
    private string model_file;
    private string pre_model_file;
    private ModelView modelView;

    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Setting gdata to null first stops Draw and Action from touching the resources freed below.
    /// </summary>
    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        if (model_file != null)
        {
            // The object that SetModel(null) hands back is destroyed before its asset is unloaded.
            GameObject.DestroyImmediate(modelView.SetModel(null));

            AssetManager.Instance.UnLoadAsset(model_file);
            model_file = null;
        }
        modelView.Free();
    }

    /// <summary>
    /// Runs every frame but only while shown and focused. If nothing is loaded and a model is
    /// wanted, it starts a load. If a model is loaded but none is wanted, it unloads it. If the
    /// names differ, it swaps them. If the names match, nothing is reloaded.
    /// </summary>
    public void Action()
    {
        if (null == gdata || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }
        if (model_file == null)
        {
            if (pre_model_file != null)
            {
                model_file = pre_model_file;

                AssetManager.Instance.LoadAsset(new TransmitManager.LoadNPCForMap(model_file, modelView));
            }
        }
        else
        {
            if (pre_model_file == null)
            {
                GameObject.DestroyImmediate(modelView.SetModel(null));

                AssetManager.Instance.UnLoadAsset(model_file);
                model_file = null;
            }
            else if (!model_file.Equals(pre_model_file))
            {
                GameObject.DestroyImmediate(modelView.SetModel(null));

                AssetManager.Instance.UnLoadAsset(model_file);

                model_file = pre_model_file;

                AssetManager.Instance.LoadAsset(new TransmitManager.LoadNPCForMap(model_file, modelView));
            }
        }
        // The view is updated on every focused frame, whether or not a load is still pending.
        modelView.Update();
    }

    /// <summary>
    /// The group is anchored to the bottom of the screen: with height 400 on a 1080-pixel screen
    /// its top is at 680, and gdata.y is not used for it.
    /// </summary>
    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
        {
            return;
        }
        GUI.BeginGroup(new Rect(gdata.x, Screen.height - gdata.height, gdata.width, gdata.height));
        Window(gdata.id);
        GUI.EndGroup();
    }

    /// <summary>
    /// Later draw calls paint on top of earlier ones; the buttons use GUIStyle.none, so they are
    /// invisible click areas over the images.
    /// </summary>
    private void Window(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);

        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);

        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);

        // This button and those at rects[26] and rects[27] only show a tip, and only when type is
        // 0.
        if (GUI.Button(guiRes.rects[35], string.Empty, GUIStyle.none))
        {
            if (type == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "敬请期待", Color.green, false));
            }
        }

        GUI.DrawTexture(guiRes.rects[4], guiRes.images[3]);

        if (GUI.Button(guiRes.rects[36], string.Empty, GUIStyle.none))
        {
            if (type == 0)
            {
                GUIEvent((int)FlightUI.flightChooseFuben);
                // Drawing stops for this frame once the event has switched to another window.
                return;
            }
        }

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[3]);

        if (GUI.Button(guiRes.rects[26], string.Empty, GUIStyle.none))
        {
            if (type == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "敬请期待", Color.green, false));
            }
        }

        GUI.DrawTexture(guiRes.rects[6], guiRes.images[3]);

        if (GUI.Button(guiRes.rects[27], string.Empty, GUIStyle.none))
        {
            if (type == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "敬请期待", Color.green, false));
            }
        }

        // Each of the seven blocks follows one pattern. A selected slot shows its image in colour
        // with bigMark. An unselected slot shows it grey with the small mark, plus a button that
        // selects it when type is 0. For index 0 these are rects 23, 25 and 34, and the photo goes
        // in rects[39].
        if (selectedTransmitPoint == transmitPoints[0])
        {
            GUI.DrawTexture(guiRes.rects[23], guiRes.images[23]);

            GUI.DrawTexture(guiRes.rects[25], bigMark);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[23], guiRes.images[23]);

            GUI.DrawTexture(guiRes.rects[25], guiRes.images[14]);

            if (GUI.Button(guiRes.rects[34], string.Empty, GUIStyle.none))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[0];

                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }

        // The photo marks where the player is now, independent of the selection.
        if (currentTransmitPoint == transmitPoints[0])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[39], PlayerManager.player.texPhoto);
            }
        }

        if (selectedTransmitPoint == transmitPoints[1])
        {
            GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);

            GUI.DrawTexture(guiRes.rects[18], bigMark);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[9], guiRes.images[9]);

            GUI.DrawTexture(guiRes.rects[18], guiRes.images[14]);

            if (GUI.Button(guiRes.rects[32], string.Empty, GUIStyle.none))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[1];

                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }

        if (currentTransmitPoint == transmitPoints[1])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[42], PlayerManager.player.texPhoto);
            }
        }

        if (selectedTransmitPoint == transmitPoints[2])
        {
            GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);

            GUI.DrawTexture(guiRes.rects[24], bigMark);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[22], guiRes.images[22]);

            GUI.DrawTexture(guiRes.rects[24], guiRes.images[14]);

            if (GUI.Button(guiRes.rects[31], string.Empty, GUIStyle.none))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[2];

                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }

        if (currentTransmitPoint == transmitPoints[2])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[40], PlayerManager.player.texPhoto);
            }
        }

        if (selectedTransmitPoint == transmitPoints[3])
        {
            GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);

            GUI.DrawTexture(guiRes.rects[15], bigMark);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[7], guiRes.images[7]);

            GUI.DrawTexture(guiRes.rects[15], guiRes.images[14]);

            if (GUI.Button(guiRes.rects[30], string.Empty, GUIStyle.none))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[3];

                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }

        if (currentTransmitPoint == transmitPoints[3])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[41], PlayerManager.player.texPhoto);
            }
        }

        if (selectedTransmitPoint == transmitPoints[4])
        {
            GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);

            GUI.DrawTexture(guiRes.rects[16], bigMark);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[10], guiRes.images[10]);

            GUI.DrawTexture(guiRes.rects[16], guiRes.images[14]);

            if (GUI.Button(guiRes.rects[33], string.Empty, GUIStyle.none))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[4];

                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }

        if (currentTransmitPoint == transmitPoints[4])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[37], PlayerManager.player.texPhoto);
            }
        }

        if (selectedTransmitPoint == transmitPoints[5])
        {

            GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);

            GUI.DrawTexture(guiRes.rects[14], bigMark);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[8], guiRes.images[8]);

            GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);

            if (GUI.Button(guiRes.rects[28], string.Empty, GUIStyle.none))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[5];

                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }

        if (currentTransmitPoint == transmitPoints[5])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[44], PlayerManager.player.texPhoto);
            }
        }

        if (selectedTransmitPoint == transmitPoints[6])
        {
            GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);

            GUI.DrawTexture(guiRes.rects[17], bigMark);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[11], guiRes.images[11]);

            GUI.DrawTexture(guiRes.rects[17], guiRes.images[14]);

            if (GUI.Button(guiRes.rects[29], string.Empty, GUIStyle.none))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[6];

                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }

        if (currentTransmitPoint == transmitPoints[6])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[43], PlayerManager.player.texPhoto);
            }
        }

        // Both buttons return right after their event so nothing more is drawn this frame.
        if (MyGUI.Button(guiRes.rects[46], string.Empty, CommonStyle.buttonStyle20))
        {
            GUIEvent((int)FlightUI.flightClose);
            return;
        }

        // Flying uses whichever point is selected at the moment of the click.
        if (MyGUI.Button(guiRes.rects[21], "前往", CommonStyle.buttonStyle))
        {
            GUIEvent((int)FlightUI.flgith);
            return;
        }

        MyGUI.Label(guiRes.rects[45], "领航员：", CommonText.str20uppercenterStyles[0], 1.0f);
        // Shows the default prompt while no description is set.
        if (selectedPointDesc.Equals(string.Empty))
        {
            GUI.Label(guiRes.rects[19], "选择停泊点，只要你付我一点金币，马上为你服务。", CommonText.str20upperleftStyles[0]);
        }
        else
        {
            GUI.Label(guiRes.rects[19], selectedPointDesc, CommonText.str20upperleftStyles[0]);
        }

        // Drawn only after the load has given the view a model and a render target.
        if (modelView != null)
        {
            if (modelView.RenderTarget != null && modelView.Model() != null)
            {
                GUI.DrawTexture(guiRes.rects[20], modelView.RenderTarget);
            }
        }
    }

    /// <summary>
    /// Always returns 0.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// A filterEvent of -1 accepts any event; any other value lets only that event through. The
    /// event type is recorded on the manager before the focus check, so an unfocused window still
    /// records it but does nothing else.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (gdata.filterEvent != -1 &&
           gdata.filterEvent != eventType)
        {
            return;
        }

        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus)
        {
            return;
        }

        switch (eventType)
        {
            case (int)FlightUI.flightShowMap:
                Control.guiManager.CloseGUI(GUIDef.GUI_PilotGUI);
                Control.guiManager.OpenGUI(new MapGUI());
                break;
            case (int)FlightUI.flightChooseFuben:
                Control.guiManager.CloseGUI(GUIDef.GUI_PilotGUI);
                Control.guiManager.OpenGUI(ChooseFubenGUI.Instance());
                break;
            // With no selection a prompt asks the player to pick a point. Picking the current
            // point gives the already-here tip. Otherwise the flight starts, with isNeedTrack set
            // first when type is not 0.
            case (int)FlightUI.flgith:
                if (selectedTransmitPoint != 0)
                {
                    if (selectedTransmitPoint == currentTransmitPoint)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "你已经在当前场景！", Color.red, false));
                        return;
                    }
                    if (type == 0)
                    {
                        TransmitManager.Flight(selectedTransmitPoint);
                    }
                    else
                    {
                        TransmitManager.isNeedTrack = true;
                        TransmitManager.Flight(selectedTransmitPoint);
                    }
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "请选择目标飞行点", Color.red, false));
                }
                break;
            case (int)FlightUI.flightClose:
                Control.guiManager.CloseGUI(GUIDef.GUI_PilotGUI);
                break;
        }
    }

    /// <summary>
    /// Action and GUIEvent only act while this flag is true.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
