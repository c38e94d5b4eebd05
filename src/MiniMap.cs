/*
 * Draws a camera-aligned IMGUI minimap with markers for path nodes, jump points, towers, collect
 * points, NPCs, monsters and players. Init places the panel and creates the marker lists. SetData
 * empties the lists and starts a coroutine that loads the map image and the material it is drawn
 * with. Each Draw maps the player's world position to image pixels and derives a scroll offset. It
 * then rotates every marker around the player by the camera yaw, scales it into the image, applies
 * the offset and draws it only inside the panel. Clear nulls the lists, so Init must run again
 * before markers are added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ComponentEngine;


public class MiniMap : MonoBehaviour
{
    /// <summary>
    /// Being static, these are computed once, when the class is first initialised, and do not
    /// follow later changes to fightGUIScale. With a scale of 1.5, 181 * 1.5 = 271.5 truncates to
    /// 271.
    /// </summary>
    public static int DISPLAY_WIDTH = (int)(181.0f * Utils.fightGUIScale);
    public static int DISPLAY_HEIGHT = (int)(131.0f * Utils.fightGUIScale);
    private int ox;
    private int oy;
    /// <summary>
    /// Scroll offset of the map image inside the panel, zero or negative, recomputed by GetOffsetXY
    /// on every Draw and added to each marker's image position.
    /// </summary>
    private float dx = 0;
    private float dy = 0;
    private float ix = 0;
    private float iy = 0;
    public Texture2D mapPicture;
    private string mapPicName;    
    public Transform playerPos;
    public List<ComponentEngine.DomeUnitCore> players;
    public List<ComponentEngine.DomeUnitCore> monsters;
    public List<ComponentEngine.DomeUnitCore> towers;
    public List<NPCState> npcs;
    public List<Vector3> collects;
    public List<Vector3> jumpPoints;
    public float sceneWidth;
    public float sceneHeight;
    /// <summary>
    /// Map image size multiplied by fightGUIScale, so image pixels match GUI pixels; updated only
    /// when LoadMinimapTex finishes.
    /// </summary>
    public float mapPicWidth;
    public float mapPicHeight;
    private bool isShow = true;
    private Texture2D sceneNameBG;
    private int nameHeight = (int)(22.0f * Utils.fightGUIScale);
    private int stepHeight = (int)(48.0f * Utils.fightGUIScale);
    private float playerX = 0.0f;
    private float playerY = 0.0f;
    private int nameHeight2 = (int)(22.0f * Utils.fightGUIScale);
    private int stepHeight2 = (int)(152.0f * Utils.fightGUIScale);
    public void Init()
    {
        // With Screen.width 1280 and scale 1, ox = 1280 - 181 - 14 = 1085, placing the panel
        // against the right edge. The lists are created here, so Init must precede SetData and
        // every Add call.
        ox = Screen.width - DISPLAY_WIDTH - (int)(14.0f * Utils.fightGUIScale);
        oy = (int)(44.0f * Utils.fightGUIScale);

        players = new List<ComponentEngine.DomeUnitCore>();
        monsters = new List<ComponentEngine.DomeUnitCore>();
        towers = new List<ComponentEngine.DomeUnitCore>();
        npcs = new List<NPCState>();
        collects = new List<Vector3>();
        jumpPoints = new List<Vector3>();

        sceneNameBG = (Texture2D)Resources.Load("UI/ui_zhujiemian_ditubg", typeof(Texture2D));
    }
    public void SetData(string name, int sceneWidth, int sceneHeight)
    {
        mapPicName = null;
        mapPicName = name;

        this.sceneWidth = sceneWidth;
        this.sceneHeight = sceneHeight;        
        // Nulling the texture makes Draw skip the map image until the coroutine assigns the new
        // one.
        mapPicture = null;
        StartCoroutine(LoadMinimapTex(mapPicName));

        players.Clear();
        monsters.Clear();
        towers.Clear();
        npcs.Clear();
        collects.Clear();
        jumpPoints.Clear();
      TransmitManager.GetJumpTransmitPointForMinimap( SceneManager.sceneCore.iBaseId );
      TransmitManager.GetFlightTransmitPointForMinimap( SceneManager.sceneCore.iBaseId );
    }
    /// <summary>
    /// 从本地载小地图入资源
    /// </summary>
    /// <param name="picName"></param>
    /// <returns></returns>
    IEnumerator LoadMinimapTex(string picName)
    {
        // Coroutine started by SetData: builds a file path under Resource.R_DIR from the picture
        // name, loads it with WWW and yields until the load completes.
        string name = Resource.R_DIR + "/sc/m/" + picName + ".i";
        WWW www = new WWW(name);
        yield return www;
        mapPicture = www.texture;
        // For a 512-pixel texture at scale 1.5 the drawn width is 768.
        mapPicWidth = mapPicture.width * Utils.fightGUIScale;
        mapPicHeight = mapPicture.height * Utils.fightGUIScale;

        // The material is created only after a texture exists, and Draw uses maskMat only when
        // mapPicture is set.
        maskMat = new Material(Shader.Find("TalraLia/MapClip"));
        maskMat.SetTexture("_MainTex", mapPicture);
    }

    public void SetPlayer(Transform player)
    {
        playerPos = player;
    }
    public void AddPlayer(ComponentEngine.DomeUnitCore du)
    {
        players.Add(du);
    }
    public void AddMonster(ComponentEngine.DomeUnitCore du)
    {
        monsters.Add(du);
    }
    public void AddTower(ComponentEngine.DomeUnitCore du)
    {
        towers.Add(du);
    }
    public void AddNPC(NPCState ns)
    {
        npcs.Add(ns);
    }
    public void AddCollect(Vector3 vect)
    {
        collects.Add(vect);
    }
    public void AddJumpPoint(Vector3 vect)
    {
        jumpPoints.Add(vect);
    }
    /// <summary>
    /// Lists are set to null, which the marker loops in Draw check for; SetData and the Add methods
    /// need Init to run again first.
    /// </summary>
    public void Clear()
    {
        players.Clear();
        players = null;
        monsters.Clear();
        monsters = null;
        towers.Clear();
        towers = null;
        npcs.Clear();
        npcs = null;
        collects.Clear();
        collects = null;
        jumpPoints.Clear();
        jumpPoints = null;
        playerPos = null;
        mapPicName = null;

        if (sceneNameBG != null)
        {
            Resources.UnloadAsset(sceneNameBG);
            sceneNameBG = null;
        }
    }
    public void Show(bool ok)
    {
        isShow = ok;
    }
    public bool GetShow()
    {
        return isShow;
    }

    private Vector4 posVec = Vector4.zero;

    private Vector4 rotVec = Vector4.zero;

    /// <summary>
    /// Scales a world x and z into map-image pixels, flipping the vertical axis because GUI y grows
    /// downward. With sceneWidth 200 and mapPicWidth 400, x = 50 gives 100; with sceneHeight 100
    /// and mapPicHeight 300, y = 20 flips to 80 and gives 240.
    /// </summary>
    internal void GetImageXY(float x ,float y ,out float destX, out float destY)
    {
        float flippedY = sceneHeight - y;

        destX = (mapPicWidth / sceneWidth) * x;
        destY =(mapPicHeight / sceneHeight) * flippedY;
    }
    /// <summary>
    /// 获得地图中玩家位置
    /// </summary>
    private void GetOffsetXY()
    {
        // Works out the player's image position and a scroll offset that keeps the panel over the
        // image; if playerPos is null, the last ix and iy are reused.
        if(playerPos != null)
            GetImageXY(playerPos.position.x , playerPos.position.z ,out ix ,out iy);

        // Each axis has three cases: near the start the image is not scrolled, in the middle the
        // player stays at the panel centre, near the end the image's far edge is pinned to the
        // panel's. With DISPLAY_WIDTH 181 (half is 90 by integer division) and mapPicWidth 400, ix
        // 50 gives dx 0, ix 200 gives -110, ix 350 gives -219.
        if (ix <= DISPLAY_WIDTH/2)
        {
            dx = 0;
        }
        else if (ix > DISPLAY_WIDTH / 2 && ix < mapPicWidth - DISPLAY_WIDTH / 2)
        {
            dx = -(ix - DISPLAY_WIDTH/2);
        }
        else
        {
            dx = -(mapPicWidth - DISPLAY_WIDTH);
        }

        if (iy <= DISPLAY_HEIGHT/2)
        {
            dy = 0;
        }
        else if (iy > DISPLAY_HEIGHT / 2 && iy < mapPicHeight - DISPLAY_HEIGHT/2)
        {
            dy = -(iy - DISPLAY_HEIGHT/2);
        }
        else
        {
            dy = -(mapPicHeight - DISPLAY_HEIGHT);
        }
    }

    /// <summary>
    /// Camera yaw in degrees from the last Draw that found Camera.main; CalcPos and the player
    /// arrow read it, so without a main camera the previous angle is kept.
    /// </summary>
    private float cameraAngle = 0;
    
    /// <summary>
    /// Layers are drawn in order, so later ones (players, then the local player's arrow, then the
    /// name panel) cover path dots, jump points and other markers.
    /// </summary>
    public void Draw()
    {
        if (!isShow)
            return;

        int depth = GUI.depth;
        GUI.depth = 0;

        GetOffsetXY();

        if (mapPicture)
        {
            // The shader receives the player's position as a fraction of the image size in x and y
            // and the camera yaw in radians in z. With ix 200 and mapPicWidth 400, x is 0.5; a yaw
            // of 90 degrees becomes about 1.571.
            rotVec.x = ix / mapPicWidth;
            rotVec.y = iy / mapPicHeight;

            if (Camera.main)
            {
                Vector3 flatForward = new Vector3(Camera.main.transform.forward.x, 0, Camera.main.transform.forward.z);
                cameraAngle = Quaternion.LookRotation(flatForward).eulerAngles.y;
                rotVec.z = cameraAngle * Mathf.Deg2Rad;
            }

            maskMat.SetVector("_Rot", rotVec);

            GUI.BeginGroup(new Rect(ox, oy, DISPLAY_WIDTH, DISPLAY_HEIGHT));
            // Graphics.DrawTexture draws immediately rather than through GUI layout, so it is
            // limited to the Repaint event; the enclosing group clips the image to the panel.
            if (Event.current.type == EventType.Repaint)
            {
                UnityEngine.Graphics.DrawTexture(new Rect(-(mapPicWidth - DISPLAY_WIDTH) * 0.5f, -(mapPicHeight - DISPLAY_HEIGHT) * 0.5f, mapPicWidth, mapPicHeight), mapPicture,maskMat);
            }
            GUI.EndGroup();
        }

        // Every marker follows the same steps: rotate its world position around the player by the
        // camera yaw, convert to image pixels, add the panel origin and scroll offset, then draw
        // centred on that point only if it falls strictly inside the panel, so points exactly on
        // an edge are hidden.
        if (PlayerManager.playerState.CurrNavPathPoint != null)
        {
            foreach (Vector3 pathNode in PlayerManager.playerState.CurrNavPathPoint)
            {
                float x = 0;
                float y = 0;
                CalcPos(pathNode, playerPos, out x, out y);
                GetImageXY(x, y, out x, out y);
                x = ox + (x + dx);
                y = oy + (y + dy);

                if (x > ox && y > oy && x < ox + DISPLAY_WIDTH && y < oy + DISPLAY_HEIGHT)
                {
                    GUI.DrawTexture(new Rect(x - CommonTexture2.pathDotWidth / 2, y - CommonTexture2.pathDotHeight / 2, CommonTexture2.pathDotWidth, CommonTexture2.pathDotHeight), CommonTexture2.pathDotLogo);
                }
            }
        }

        if (jumpPoints != null)
        {
            for (int i = 0; i < jumpPoints.Count; i++)
            {
                float x = 0;
                float y = 0;
                CalcPos(jumpPoints[i], playerPos, out x, out y);
                GetImageXY(x, y, out x, out y);
                x = ox + (x + dx);
                y = oy + (y + dy);

                if (x > ox && y > oy && x < ox + DISPLAY_WIDTH && y < oy + DISPLAY_HEIGHT)
                {
                    GUI.DrawTexture(new Rect(x - CommonTexture2.migrateLogoWidth / 2,
                                             y - CommonTexture2.migrateLogoHeight / 2,
                                             CommonTexture2.migrateLogoWidth, CommonTexture2.migrateLogoHeight),
                                    CommonTexture2.migrateLogo);
                }
            }
        }

        if (towers != null)
        {
            for (int i = 0; i < towers.Count; i++)
            {
                GameObject towerGo = towers[i] != null ? towers[i].GameObject : null;
                if (towerGo != null)
                {
                    float x = 0;
                    float y = 0;
                    CalcPos(towerGo.transform, playerPos, out x, out y);
                    GetImageXY(x, y, out x, out y);
                    x = ox + (x + dx);
                    y = oy + (y + dy);

                    if (x > ox && y > oy && x < ox + DISPLAY_WIDTH && y < oy + DISPLAY_HEIGHT)
                    {
                        GUI.DrawTexture(new Rect(x - CommonTexture2.towerLogoWidth / 2, y - CommonTexture2.towerLogoHeight / 2, CommonTexture2.towerLogoWidth, CommonTexture2.towerLogoHeight), CommonTexture2.towerLogo);
                    }
                }
            }
        }

        if (collects != null)
        {
            for (int i = 0; i < collects.Count; i++)
            {
                float x = 0;
                float y = 0;
                CalcPos(collects[i], playerPos, out x, out y);
                GetImageXY(x, y, out x, out y);
                x = ox + (x + dx);
                y = oy + (y + dy);

                if (x > ox && y > oy && x < ox + DISPLAY_WIDTH && y < oy + DISPLAY_HEIGHT)
                {
                    GUI.DrawTexture(new Rect(x - CommonTexture2.collectLogoWidth / 2, y - CommonTexture2.collectLogoHeight / 2, CommonTexture2.collectLogoWidth, CommonTexture2.collectLogoHeight), CommonTexture2.collectLogo);
                }
            }
        }

        if (npcs != null)
        {
            for (int i = 0; i < npcs.Count; i++)
            {
                GameObject go = (npcs[i] != null) ? npcs[i].gameObject : null;
                if (go != null)
                {
                    float x = 0;
                    float y = 0;
                    CalcPos(go.transform, playerPos, out x, out y);
                    GetImageXY(x, y, out x, out y);
                    x = ox + (x + dx);
                    y = oy + (y + dy);

                    if (x > ox && y > oy && x < ox + DISPLAY_WIDTH && y < oy + DISPLAY_HEIGHT)
                    {
                        // The per-status task icon is used only while PlayerManager.isInScene is
                        // set; status 2 selects taskNpcLogo[1]. Status 0 or below, or being
                        // outside the scene, falls back to the plain NPC icon.
                        if (npcs[i].npc.headTaskStatus > 0 && PlayerManager.isInScene)
                        {
                            int taskIconIndex = npcs[i].npc.headTaskStatus - 1;
                            GUI.DrawTexture(new Rect(x - CommonTexture2.taskNpcLogo[taskIconIndex].width / 2, y - CommonTexture2.taskNpcLogo[taskIconIndex].height / 2, CommonTexture2.taskNpcLogo[taskIconIndex].width, CommonTexture2.taskNpcLogo[taskIconIndex].height), CommonTexture2.taskNpcLogo[taskIconIndex]);
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(x - CommonTexture2.normalNpcLogoWidth / 2, y - CommonTexture2.normalNpcLogoHeight / 2, CommonTexture2.normalNpcLogoWidth, CommonTexture2.normalNpcLogoHeight), CommonTexture2.normalNpcLogo);
                        }
                    }
                }
            }
        }
        
        if (monsters != null)
        {
            for (int i = 0; i < monsters.Count; i++)
            {
                GameObject monsterGo = monsters[i] != null ? monsters[i].GameObject : null;
                if (monsterGo != null)
                {
                    float x = 0;
                    float y = 0;
                    CalcPos(monsterGo.transform, playerPos, out x, out y);
                    GetImageXY(x, y, out x, out y);
                    x = ox + (x + dx);
                    y = oy + (y + dy);

                    if (x > ox && y > oy && x < ox + DISPLAY_WIDTH && y < oy + DISPLAY_HEIGHT)
                    {
                        // Monster small types other than the four listed draw nothing.
                        switch (monsters[i].iSmallType)
                        {
                            case (int)EMonsterType.ENormal:
                                GUI.DrawTexture(new Rect(x - CommonTexture2.normalMonsterLogoWidth / 2, y - CommonTexture2.normalMonsterLogoHeight / 2,
                                    CommonTexture2.normalMonsterLogoWidth, CommonTexture2.normalMonsterLogoHeight), CommonTexture2.normalMonsterLogo);
                                break;
                            case (int)EMonsterType.EElite:
                                GUI.DrawTexture(new Rect(x - CommonTexture2.eliteMonsterLogoWidth / 2, y - CommonTexture2.eliteMonsterLogoHeight / 2,
                                    CommonTexture2.eliteMonsterLogoWidth, CommonTexture2.eliteMonsterLogoHeight), CommonTexture2.eliteMonsterLogo);
                                break;
                            case (int)EMonsterType.EBoss:
                                GUI.DrawTexture(new Rect(x - CommonTexture2.bossLogoWidth / 2, y - CommonTexture2.bossLogoHeight / 2,
                                    CommonTexture2.bossLogoWidth, CommonTexture2.bossLogoHeight), CommonTexture2.bossLogo);
                                break;
                            case (int)EMonsterType.EWorldBoss:
                                GUI.DrawTexture(new Rect(x - CommonTexture2.worldBossLogoWidth / 2, y - CommonTexture2.worldBossLogoHeight / 2,
                                    CommonTexture2.worldBossLogoWidth, CommonTexture2.worldBossLogoHeight), CommonTexture2.worldBossLogo);
                                break;
                        }
                    }
                }
            }
        }
        
        if (players != null)
        {
            for (int i = 0; i < players.Count; i++)
            {
                var player = players[i];
                if (player == null)
                    continue;

                GameObject go = player.GameObject;
                if (go != null)
                {
                    float x = 0;
                    float y = 0;
                    CalcPos(go.transform, playerPos, out x, out y);
                    GetImageXY(x, y, out x, out y);
                    x = ox + x + dx;
                    y = oy + y + dy;

                    if (x > ox && y > oy && x < ox + DISPLAY_WIDTH && y < oy + DISPLAY_HEIGHT)
                    {
                        // In wild scenes icons follow camp: camp 0 is neutral, otherwise the icon
                        // depends on whether the camp matches the local player's.
                        if (SceneManager.sceneCore.eSceneType == ESceneType.EWild)
                        {
                            short camp = players[i].bCamp;
                            if (camp == 0)
                            {
                                GUI.DrawTexture(new Rect(x - CommonTexture2.neutralLogoWidth / 2, y - CommonTexture2.neutralLogoHeight / 2, CommonTexture2.neutralLogoWidth, CommonTexture2.neutralLogoHeight),
                                                CommonTexture2.neutralLogo);
                            }
                            else
                            {
                                if (PlayerManager.player.bCamp == players[i].bCamp)
                                {
                                    GUI.DrawTexture(new Rect(x - CommonTexture2.campLogoWidth / 2, y - CommonTexture2.campLogoHeight / 2, CommonTexture2.campLogoWidth, CommonTexture2.campLogoHeight),
                                                    CommonTexture2.campLogo);
                                }
                                else
                                {
                                    GUI.DrawTexture(new Rect(x - CommonTexture2.enemyCampLogoWidth / 2, y - CommonTexture2.enemyCampLogoHeight / 2, CommonTexture2.enemyCampLogoWidth, CommonTexture2.enemyCampLogoHeight),
                                                    CommonTexture2.enemyCampLogo);
                                }
                            }
                        }
                        else if (PlayerManager.isInScene)
                        {
                            // The local player is skipped because its arrow is drawn separately
                            // below.
                            if (players[i].iRealId != SceneManager.sceneCore.LocalPlayerId)
                            {
                                GUI.DrawTexture(new Rect(x - CommonTexture2.otherPlayerLogoWidth / 2, y - CommonTexture2.otherPlayerLogoHeight / 2, CommonTexture2.otherPlayerLogoWidth, CommonTexture2.otherPlayerLogoHeight), CommonTexture2.otherPlayerLogo);
                            }
                        }
                        else
                        {
                            // Outside wild scenes and with isInScene unset, icons follow whether
                            // the team id matches the local player's.
                            if (players[i].iTeamId == PlayerManager.playerState.iTeamId)
                            {
                                GUI.DrawTexture(new Rect(x - CommonTexture2.teamLogoWidth / 2, y - CommonTexture2.teamLogoHeight / 2, CommonTexture2.teamLogoWidth, CommonTexture2.teamLogoHeight), CommonTexture2.teamLogo);
                            }
                            else
                            {
                                GUI.DrawTexture(new Rect(x - CommonTexture2.enemyLogoWidth / 2, y - CommonTexture2.enemyLogoHeight / 2, CommonTexture2.enemyLogoWidth, CommonTexture2.enemyLogoHeight), CommonTexture2.enemyLogo);
                            }
                        }
                    }
                }
            }
        }

        // The local player is drawn from ix and iy directly: rotating around the player leaves the
        // player in place, so no CalcPos is needed.
        if (playerPos != null)
        {
            float x = ox + (ix + dx);
            float y = oy + (iy + dy);

            // Subtracting the camera yaw turns the arrow into the map's camera-aligned frame:
            // facing 120 degrees with a camera yaw of 90 turns it by 30 degrees.
            Graphics.DrawRotateTexture(new Rect(x - CommonTexture2.playerLogoWidth / 2, y - CommonTexture2.playerLogoHeight / 2,
                CommonTexture2.playerLogoWidth, CommonTexture2.playerLogoHeight), playerPos.eulerAngles.y - cameraAngle,
                CommonTexture2.playerLogo);
        }

        // The frame is drawn at a fixed scaled 183 by 134; the labels use stepHeight and
        // stepHeight2 as absolute y values, not offsets from oy.
        if (SceneManager.sceneCore.strName != null)
        {
            GUI.DrawTexture(new Rect(ox, oy, 183 * Utils.fightGUIScale, 134 * Utils.fightGUIScale), sceneNameBG);
            MyGUI.Label(new Rect(ox , stepHeight, 181 * Utils.fightGUIScale, nameHeight), SceneManager.sceneCore.strName, CommonText.str22middleStyles[4], 1.0f);

            // This block reads playerPos, so SetPlayer must have been called; the converted
            // coordinates are truncated, so 12.9 shows as 12.
            Utils.CoordinateConversion(playerPos.position.x, playerPos.position.z, out playerX, out playerY);
            MyGUI.Label(new Rect(ox, stepHeight2, 181 * Utils.fightGUIScale, nameHeight2), string.Format("({0},{1})", (int)playerX, (int)playerY), CommonText.str22rightStyles[11], 1.0f);
        }

        GUI.depth = depth;
    }

    /// <summary>
    /// Rotates the real target transform around the player by 360 - cameraAngle degrees about world
    /// up and reads its x and z. With a yaw of 90 this is 270, i.e. -90 degrees, turning the
    /// camera's forward onto world +z, which GetImageXY places at the top of the map.
    /// </summary>
    private void CalcPos(Transform target, Transform player, out float x, out float y)
    {
        Vector3 posStore = target.position;
        Quaternion rotStore = target.rotation;
        target.RotateAround(player.position, Vector3.up, 360 - cameraAngle);
        x = target.position.x;
        y = target.position.z;
        // RotateAround both moves and turns the target, so position and rotation are both
        // restored; otherwise every call would shift live scene objects.
        target.position = posStore;
        target.rotation = rotStore;
    }

    private GameObject tempgo;
    /// <summary>
    /// Same result for a bare point using a helper GameObject created on first use and reused; only
    /// its position is read, and that is set fresh each call.
    /// </summary>
    private void CalcPos(Vector3 target, Transform player, out float x, out float y)
    {
        if (tempgo == null)
            tempgo = new GameObject("minimap_calcpos");

        tempgo.transform.position = target;
        tempgo.transform.RotateAround(player.position, Vector3.up, 360 - cameraAngle);
        x = tempgo.transform.position.x;
        y = tempgo.transform.position.z;
    }

    private Material maskMat;
}
