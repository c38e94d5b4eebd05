/*
 * Loads teleport points and point-to-target links from two binary tables into static dictionaries,
 * then answers lookups from them. Each point is indexed by id and also grouped by scene, in either
 * a jump list or a flight list. Flight checks a chosen destination against the links of the
 * current scene's first flight point and against the player's level. If the checks pass, it stores
 * the matching link in tempTtl and opens a confirmation dialog. GateTransmit sends the transfer
 * request and, on a success reply, deducts that stored link's cost. Nested asset callbacks place
 * portal models at jump points and put NPC models into a view once their assets load.
 */
using ComponentEngine;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
///  传送系统管理类
/// </summary>
public static class TransmitManager
{

    #region 数据
    /// <summary>
    /// 跳转点信息列表
    /// </summary>
    static Dictionary<int, TransmitPoint> all_transmit_points = new Dictionary<int, TransmitPoint>();
    /// <summary>
    /// 传送点到目标点对应关系
    /// </summary>
    static Dictionary<int, List<TransmitTargetLinker>> transmit_target_map = new Dictionary<int, List<TransmitTargetLinker>>();
    /// <summary>
    /// 跳转点场景对应关系
    /// </summary>
    static Dictionary<int, List<TransmitPoint>> scene_jump_transmit_map = new Dictionary<int, List<TransmitPoint>>();
    /// <summary>
    /// 飞行传送场景对应关系
    /// </summary>
    static Dictionary<int, List<TransmitPoint>> scene_flight_transmit_map = new Dictionary<int, List<TransmitPoint>>();
    /// <summary>
    /// 怪物追踪数据
    /// </summary>
    public static Dictionary<int, MonsterTrack> monsterTracks = new Dictionary<int, MonsterTrack>();
    /// <summary>
    /// 是否需要追踪
    /// </summary>
    public static bool isNeedTrack = false;
    /// <summary>
    /// 当前追踪场景
    /// </summary>
    public static int trackSceneId = 0;
    /// <summary>
    /// 当前追踪坐标
    /// </summary>
    public static Vector3 destPosition;
    #endregion


    #region database read

    /// <summary>
    /// Returns the point's desc text, or an empty string when the id is unknown.
    /// </summary>
    public static string GetPointDesc(int pointId)
    {
        string str = string.Empty;
        TransmitPoint tp = null;
        if (all_transmit_points.TryGetValue(pointId, out tp))
        {
            str = tp.desc;
        }
        return str;
    }
    /// <summary>
    /// 读取所有传送数据
    /// </summary>
    public static void LoadAllTransmitDatas()
    {
        // Empties all four point maps first, so a reload starts from nothing instead of hitting
        // existing keys on Add.
        Clear();

        FileIO io = new FileIO("ti_guanqia_chuansong.dat", true);

        // When the file check fails, the loop is skipped and the maps stay empty, but Close still
        // runs.
        if (io.CheckFile())
        {
            try
            {
                // The record count is a short at the head of the file. The reader is sequential,
                // so each record's fields must be read in exactly this order and with these
                // widths.
                int count = io.GetShort();
                Debuger.Log("LoadAllTransmitDatas【ti_guanqia_chuansong表】 = " + count);
                for (int i = 0; i < count; i++)
                {
                    TransmitPoint tp = new TransmitPoint();
                    //chuangsong_id
                    tp.id = io.GetInt();
                    // Type and form are one byte each, cast straight to their enums.
                    tp.type = (TransmitType)io.GetByte();
                    tp.form = (TransmitForm)io.GetByte();
                    tp.npc = io.GetInt();
                    //link_gui_id
                    tp.iOpenGUIID = io.GetInt();
                    //rongyu_mingcheng
                    tp.name = io.GetString();
                    //miaoshu
                    tp.desc = io.GetString();
                    //shoufeiKaiqiDengji
                    tp.level = io.GetInt();
                    //chuansong_changjing_id
                    tp.scene_id = io.GetInt();

                    // Position, born position and born rotation follow as three float triples,
                    // each in x, y, z order.
                    tp.position.x = io.GetFloat();
                    tp.position.y = io.GetFloat();
                    tp.position.z = io.GetFloat();

                    tp.born_position.x = io.GetFloat();
                    tp.born_position.y = io.GetFloat();
                    tp.born_position.z = io.GetFloat();

                    tp.born_rotation.x = io.GetFloat();
                    tp.born_rotation.y = io.GetFloat();
                    tp.born_rotation.z = io.GetFloat();

                    all_transmit_points.Add(tp.id, tp);

                    // Sends the point to the flight map when its type is Flight and to the jump
                    // map otherwise. For example, a Flight point with scene_id 5 ends up in
                    // scene_flight_transmit_map[5].
                    Dictionary<int, List<TransmitPoint>> scene_trans_map = scene_jump_transmit_map;
                    if (tp.type == TransmitType.Flight)
                    {
                        scene_trans_map = scene_flight_transmit_map;
                    }
                    // Creates the scene's list the first time a point for that scene appears.
                    if (!scene_trans_map.ContainsKey(tp.scene_id))
                    {
                        scene_trans_map.Add(tp.scene_id, new List<TransmitPoint>());
                    }
                    scene_trans_map[tp.scene_id].Add(tp);
                }

            }
            catch (System.IO.IOException e)
            {
                // An IOException stops reading partway through the table, but records already
                // added stay in the maps.
                Debuger.LogError(e);
            }
        }
        io.Close();

        // The cost table is read after the point table because each link looks up its target in
        // all_transmit_points.
        io = new FileIO("ti_chuansong_shoufei.dat", true);

        if (io.CheckFile())
        {
            try
            {
                int count = io.GetShort();
                Debuger.Log("LoadAllTransmitDatas【ti_chuansong_shoufei表】 = " + count);
                for (int i = 0; i < count; i++)
                {
                    // Each record holds the source id, the target id, a one-byte cost type and an
                    // int cost count.
                    int id = io.GetInt();
                    int target_id = io.GetInt();
                    byte cost_type = io.GetByte();
                    int cost_count = io.GetInt();

                    if (!transmit_target_map.ContainsKey(id))
                    {
                        transmit_target_map.Add(id, new List<TransmitTargetLinker>());
                    }

                    TransmitTargetLinker ttl = new TransmitTargetLinker();
                    ttl.id = id;
                    ttl.target_id = target_id;
                    // If the target id is missing from the point table, target_point is left null,
                    // but the link is still stored.
                    if (all_transmit_points.ContainsKey(target_id))
                    {
                        ttl.target_point = all_transmit_points[target_id];
                    }
                    ttl.cost_type = cost_type;
                    ttl.cost_count = cost_count;
                    transmit_target_map[id].Add(ttl);
                }
            }
            catch (System.IO.IOException e)
            {
                Debuger.LogError(e);
            }
        }
        io.Close();
    }

    public static void LoadMonsterTrackData()
    {
        // Only monsterTracks is cleared here; Clear does not touch it.
        monsterTracks.Clear();
        FileIO io = new FileIO("ti_guaiwu_zhuizong.dat", true);

        if (io.CheckFile())
        {
            try
            {

                int numData = io.GetShort();
                for (int i = 0; i < numData; i++)
                {
                    MonsterTrack data = new MonsterTrack();

                    data.id = io.GetInt();
                    data.guanqiaId = io.GetInt();
                    data.monsterName = io.GetString();
                    // C# evaluates arguments left to right, so the three GetFloat calls map to x,
                    // y and z in file order.
                    data.position = new Vector3(io.GetFloat(), io.GetFloat(), io.GetFloat());

                    monsterTracks.Add(data.id, data);
                }
            }
            catch (System.IO.IOException e)
            {
                Debuger.LogError(e);
            }

        }
        io.Close();
    }

    /// <summary>
    /// Returns null when the id is unknown.
    /// </summary>
    public static MonsterTrack GetMonsterTrack(int mtid)
    {
        MonsterTrack data = null;
        if (monsterTracks.TryGetValue(mtid, out data))
        {
            return data;
        }
        return null;
    }
    /// <summary>
    ///  获取当前场景飞行跳转点列表
    /// </summary>
    /// <param name="scene_id"></param>
    /// <returns></returns>
    public static List<TransmitPoint> GetJumpTransmitPointInScene(int scene_id)
    {
        // Returns the list held in the map itself, so a caller that changes it changes the cached
        // data. Returns null when the scene has no jump points.
        if (scene_jump_transmit_map.ContainsKey(scene_id))
        {
            return scene_jump_transmit_map[scene_id];
        }
        return null;
    }
    /// <summary>
    /// 获取当前场景飞行跳转点列表添加到小地图上
    /// </summary>
    public static void GetJumpTransmitPointForMinimap(int scene_id)
    {
        if (scene_jump_transmit_map.ContainsKey(scene_id))
        {
            foreach (TransmitPoint tp in scene_jump_transmit_map[scene_id])
            {
               
                // Adds one minimap marker at the position of each jump point in the scene.
                Control.sceneManager.miniMap.AddJumpPoint( tp.position);
            }
        }     
    }
    /// <summary>
    /// 获取当前场景飞行传送点列表
    /// </summary>
    /// <param name="scene_id"></param>
    /// <returns></returns>
    public static List<TransmitPoint> GetFlightTransmitPointInScene(int scene_id)
    {
        // Returns the stored list, or null when the scene has no flight points.
        if (scene_flight_transmit_map.ContainsKey(scene_id))
        {
            return scene_flight_transmit_map[scene_id];
        }
        return null;
    }

    /// <summary>
    /// 获取当前场景飞行传送点列表添加到小地图上
    /// </summary>
    public static void GetFlightTransmitPointForMinimap(int scene_id)
    {
        if (scene_flight_transmit_map.ContainsKey(scene_id))
        {
            foreach (TransmitPoint tp in scene_flight_transmit_map[scene_id])
            {
                // Flight points go through the same AddJumpPoint call that the jump-point version
                // uses.
                Control.sceneManager.miniMap.AddJumpPoint( tp.position);
            }
        }
    }
    /// <summary>
    ///  获取该跳转点的目标点
    /// </summary>
    /// <param name="transmit_point_id"></param>
    /// <returns></returns>
    public static List<TransmitTargetLinker> GetTransmitPointTargets(int transmit_point_id)
    {
        // Returns null when the source point has no rows in the cost table.
        if (transmit_target_map.ContainsKey(transmit_point_id))
        {
            return transmit_target_map[transmit_point_id];
        }
        return null;
    }

    public static TransmitPoint GetTransmitPoint(int id)
    {
        // Returns null for an unknown id.
        TransmitPoint tp;
        if (all_transmit_points.TryGetValue(id, out tp))
        {
            return tp;
        }
        return null;     
    }
    /// <summary>
    /// 传送
    /// </summary>
    public static void Flight(int selectedTransmitPoint)
    {
        TransmitPoint target = GetTransmitPoint(selectedTransmitPoint);

        // The departure point is the first flight point loaded for the current scene. Its links
        // decide which destinations can be reached.
        List<TransmitPoint> tps = GetFlightTransmitPointInScene(SceneManager.sceneCore.iBaseId);

        if (tps != null && tps.Count > 0)
        {
            List<TransmitTargetLinker> ttls = GetTransmitPointTargets(tps[0].id);
            if (ttls != null && ttls.Count > 0)
            {
                TransmitTargetLinker ttl = null;
                // Linear search for the link whose target id matches the chosen point. If several
                // rows share that target, the first one wins.
                for (int i = 0; i < ttls.Count; i++)
                {
                    if (ttls[i].target_id == target.id)
                    {
                        ttl = ttls[i];
                        break;
                    }
                }

                if (ttl != null)
                {
                    // A level of -1 marks a destination that is not open yet, whatever the
                    // player's level.
                    if (target.level == -1)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "目标场景未开放，敬请期待", Color.red, false));
                    }
                    else
                    {

                        // Example: with target level 30 and player level 29, the level tip is
                        // shown instead of the confirmation.
                        if (PlayerManager.player.iLevel >= target.level)
                        {
                            string tips = "是否立即进行传送？";

                            // When the cost count is above zero, the prompt names the currency,
                            // looked up by cost_type, and the amount. Otherwise the plain prompt
                            // is used.
                            if (ttl.cost_count > 0)
                            {
                                tips = "是否花费【" + EnumManager.strEnumEconomicValue[ttl.cost_type] + " x " + ttl.cost_count + "】进行传送？";
                            }

                            // The link is saved in tempTtl so that GateTransmit can deduct its
                            // cost when the success reply arrives.
                            tempTtl = ttl;
                            Control.guiManager.OpenGUI(new QuestionGUI(tips, new TransmitQuestion(ttl), "确定", "取消", false, -1f, true));
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "【" + target.level + "】级开放", Color.red, false));
                        }
                    }                   
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "找不到对应的目标飞行点", Color.red, false));
                }
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "找不到对应的目标飞行点", Color.red, false));
            }
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "当前场景没有飞行点", Color.red, false));
        }
    }

    public static void TrackWildWorld(int scendId,Vector3 vect)
    {
        // Tracking works only from wild or regular scenes. For another scene it stores the target
        // and opens the pilot dialog with scendId. In the same scene the player walks straight to
        // vect.
        if (SceneManager.sceneCore.eSceneType == ESceneType.EWild || SceneManager.sceneCore.eSceneType == ESceneType.EScene) 
        {            
            if (SceneManager.sceneCore.iBaseId != scendId)
            {
                trackSceneId = scendId;
                TransmitManager.destPosition = vect;
                Control.guiManager.OpenGUI(new PilotGUI(1, scendId));
            }
            else
            {
                Control.playerManager.WaypontToGoal(vect);
            }      
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "当前场景不能追踪！", Color.red, false));
        }
    }


    /// <summary>
    /// 清除所有传送数据
    /// </summary>
    public static void Clear()
    {
        // Does not reset monsterTracks or tempTtl.
        all_transmit_points.Clear();
        transmit_target_map.Clear();
        scene_jump_transmit_map.Clear();
        scene_flight_transmit_map.Clear();
    }

    public static void InitSceneJumpPoint()
    {
        // Takes the scene id from DomeSceneCore.Instance rather than SceneManager.sceneCore. It
        // requests one portal asset per jump point, and each callback places its own copy.
        if (scene_jump_transmit_map.ContainsKey(DomeSceneCore.Instance.iBaseId))
        {
            List<TransmitPoint> ptplst = scene_jump_transmit_map[DomeSceneCore.Instance.iBaseId];

            for (int i = 0; i < ptplst.Count; i++)
            {
                // Each request carries its point, so the callback knows where to put the model.
                AssetManager.Instance.LoadAsset(new LoadJumpPointReq("stx_chuansongmen", ptplst[i]),
                    Resource.S_DIR + "ef/sk/");
            }
        }
    }

    //返回：short,0，成功，-1,传送点错误 -2,服务器错误， -3,你的金钱不足
    /**
     *   0，成功     -1，传送点错误    -2,服务器错误     
     *   -3，你的金钱不足   -4，玩家等级不足
     * */



    //跳转请求
    public static void GateTransmit(bool isReq, int current_id, int target_id, Message msg = null)
    {
        // When isReq is true, sends the current and target point ids. When false, msg must be the
        // server reply, and its first short is the result code.
        if (isReq)
        {
            msg = new Message(2003);
            msg.PutInt(current_id);
            msg.PutInt(target_id);
            msg.Send();
        }
        else
        {
            // Code 0 is success and -1 to -4 show red failure tips. Any other code ends the method
            // without feedback.
            short t = msg.GetShort();
            switch (t)
            {
                case 0:
                    // On success the cost of the link stored by Flight is subtracted. For example,
                    // cost_count 50 passes -50, with cost_type cast to the economic value enum.
                    if (tempTtl != null)
                    {
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)tempTtl.cost_type,
                            -tempTtl.cost_count, 3);
                    }
                    break;
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "传送失败(错误码:-1)", Color.red, false));
                    }
                    return;
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "传送失败,服务器错误(错误码:-2)", Color.red, false));
                    }
                    return;
                case -3:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "传送失败,您的金钱不足", Color.red, false));
                    }
                    return;
                case -4:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "传送失败,您的等级不足", Color.red, false));
                    }
                    return;
            }
        }
    }
    #endregion

    #region NetManager

    /// <summary>
    /// Written by Flight just before the confirmation dialog opens, and read by GateTransmit on a
    /// success reply. It keeps the last link until it is overwritten.
    /// </summary>
    public static TransmitTargetLinker tempTtl = null;

    #endregion


    #region //Assets Load

    //[跳转点加载]
    public class LoadJumpPointReq : IAssetEvent
    {
        /// <summary>
        /// The point this load request will place a model for.
        /// </summary>
        TransmitPoint transmit_point;

        public LoadJumpPointReq(string file_name, TransmitPoint transmit_point) :
            base(file_name)
        {
            this.transmit_point = transmit_point;
        }

        public override bool OnAssetLoad(Asset asset)
        {
            // Returns false when the loaded asset has no main object, and true once the instance
            // is placed and set up.
            if (asset.main_asset)
            {
                GameObject gb = Object.Instantiate(asset.main_asset) as GameObject;
                gb.transform.position = transmit_point.position;
                // 设置碰撞信息
                gb.layer = 2; //Ignore Raycast
                // Adds a trigger capsule only when the prefab has no collider. It is 10 tall with
                // radius 2, centered 3 up, so it spans from 2 below the origin to 8 above it.
                if (!gb.collider)
                {
                    CapsuleCollider cc = gb.AddComponent<CapsuleCollider>();
                    cc.height = 10;
                    cc.radius = 2;
                    cc.center = new Vector3(0, 3, 0);
                    cc.isTrigger = true;
                }

                // Records the point data and the asset name on the new object's JumpPointState
                // component.
                JumpPointState state = gb.AddComponent<JumpPointState>();
                state.transmit_point_info = transmit_point;
                state.model_file = asset.asset_name;

                return true;
            }
            return false;
        }

        public override void OnAssetLoadFailed(string error)
        {
        }
    }


    /// <summary>
    /// Builds an NPC model for a ModelView, using the asset named by dropProp. It loops the model's
    /// animation, destroys its NPCState component and swaps its skin shaders before handing it to
    /// the view.
    /// </summary>
    public class LoadNPCForMap : IAssetEvent
    {
        string dropProp;
        ModelView view;
        public LoadNPCForMap(string dropProp, ModelView view) :
            base(dropProp)
        {
            this.view = view;
            this.dropProp = dropProp;
        }

        public override bool OnAssetLoad(Asset asset)
        {
            GameObject gb = Object.Instantiate(asset.main_asset) as GameObject;
            Utils.PlayAniamtion(gb, "jiaotan", WrapMode.Loop);
            Object.Destroy(gb.GetComponent<NPCState>());
            Utils.ChangeCharacterSkinShader(gb);
            view.SetModel(gb);
            return true;
        }

        public override void OnAssetLoadFailed(string error)
        {
        }


    }

    #endregion

}
