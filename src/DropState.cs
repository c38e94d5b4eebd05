/*
 * Animates a dropped item and hands it on for pickup. InitData picks a landing spot near the drop,
 * registers the item in ActorManager.allDropActor, and starts a 0.5 s arc that LateUpdate plays.
 * After it lands, Update spins the item. After 5 seconds, or when the local player is within 3
 * units, it starts a second 0.5 s arc to the player. At the end of that flight the item is passed
 * to the tips GUI with SetDropDestroy, or to HandlePickDrops.
 */
using UnityEngine;

public class DropState : MonoBehaviour
{



    private Vector3 endPos;

    private Vector3 startPos;
    private float startTime;
    private long lGoodsId;
    private Transform trans;
    private bool isStart = false;
    private bool isDrop = false;
    private bool isFlyToPlayer = false;
    private bool isFinishFlyToPlayer = false;
    private Quaternion quaternion;

    private float per;
    private Transform localPlayer;
    private int iFrame = 0;
    private GameObject fly;

    private Drop dropData;
    private float fDuration = 5;

    void Awake()
    {
        trans = transform;
        quaternion = trans.rotation;
        gameObject.layer = 13;
        Collider[] clds = gameObject.GetComponentsInChildren<Collider>();
        if (clds != null && clds.Length > 0)
        {
            foreach (Collider c in clds)
            {
                c.enabled = false;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {


        if (!isStart)
        {
            return;
        }


        // Transform.Rotate takes degrees, so the item spins at 2 degrees per second.
        trans.Rotate(Vector3.up, Time.deltaTime * 2);
        // Once this countdown runs out, the item flies to the player from any distance.
        fDuration -= Time.deltaTime;
        if (fDuration <= 0)
        {
            BeginToFly();
        }

        iFrame++;
        // The distance is checked about every 31st frame rather than every frame.
        if (iFrame > 30)
        {
            if (localPlayer != null)
            {
                iFrame = 0;
                float distance = Vector3.Distance(localPlayer.position, trans.position);
                if (distance < 3)
                {
                    // If the item is still close after its flight, the pick request is sent again.
                    if (isFinishFlyToPlayer)
                    {
                        Control.sceneManager.HandlePickDrops(true, lGoodsId, null);
                    }
                    else
                    {
                        if (!isFlyToPlayer)
                        {
                            BeginToFly();
                        }
                    }
                }
            }
        }
    }

    void LateUpdate()
    {

        if (isDrop)
        {
            // per runs from 0 to 1 over 0.5 s. The lift is 1.5·4p(1−p), so it peaks at 1.5 when
            // per is 0.5, and per 0.25 gives 1.125.
            per = (Time.time - startTime) / 0.5f;
            if (per <= 1)
            {
                float h = (-4 * per * per + 4 * per) * 1.5f;
                Vector3 currPos = startPos + (endPos - startPos) * per;
                currPos.y += h;
                // Items with an id of 0 or below do not move, though the landing step still runs.
                if (lGoodsId > 0)
                {
                    trans.position = currPos;
                }
            }
            else
            {
                // Landing restores the spawn rotation and enables the logic in Update.
                isDrop = false;
                trans.rotation = quaternion;
                isStart = true;
            }
        }

        if (isFlyToPlayer && !isFinishFlyToPlayer)
        {
            per = (Time.time - startTime) / 0.5f;
            if (per <= 1)
            {
                float h = (-4 * per * per + 4 * per) * 1.5f;
                Vector3 currPos = startPos + (endPos - startPos) * per;
                currPos.y += h;
                trans.position = currPos;
            }
            else
            {
                isFinishFlyToPlayer = true;
                // The item is snapped onto the terrain before it is picked up.
                Vector3 pos = trans.position;
                Utils.GetTerrainPos(ref pos);
                trans.position = pos;
                PickUpProp();
            }
        }
    }

    private void PickUpProp()
    {

        // A showcase drop becomes a single Props entry for the tips GUI and is then destroyed
        // through the actor manager.
        if (dropData.isShowCase)
        {
            System.Collections.Generic.List<Props> propList = new System.Collections.Generic.List<Props>();
            Props _props = new Props();
            _props.strName = dropData.strItemName;
            _props.iQuality = dropData.bPinZhi;
            _props.iCurStack= dropData.iItemCount;
            _props.strPictureName = dropData.strItemIcon;
            propList.Add(_props);
            GetPropsTipsGUI.Instance.SetShowProps(propList);
            Control.actorManager.SetDropDestroy(lGoodsId);
        }
        else
        {
            Control.sceneManager.HandlePickDrops(true, lGoodsId, null);
        }
    }

    void BeginToFly()
    {
        if (isFlyToPlayer)
        {
            return;
        }
        // Deactivates every descendant except the root, then turns the fly child back on.
        if (fly != null)
        {
            Transform[] transs = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform t in transs)
            {
                if (t == trans)
                {
                    continue;
                }
                t.gameObject.SetActive(false);
            }
            fly.SetActive(true);
        }
        startTime = Time.time;
        startPos = trans.position;

        // The target is taken once, 1 unit above the player, so the arc does not follow the player
        // after it starts.
        endPos = localPlayer.position + Vector3.up * 1;

        isFlyToPlayer = true;
    }

    public void DestroySelf()
    {
        // Destroy acts at the frame's end: this frame's Update must not send the pick again.
        enabled = false;
        Object.Destroy(gameObject);
    }

    public void InitData(Drop data, Object effect)
    {
        dropData = data;
        // Uses trans, which is set in Awake, so this must be called after Awake.
        startPos = trans.position;
        lGoodsId = data.lLootRefid;

        // The landing point is chosen from startPos, so startPos must be set first.
        endPos = GetDropPos();
        Utils.GetTerrainPos(ref endPos);
        startTime = Time.time;

        if (effect)
        {
            GameObject go = (GameObject)Instantiate(effect);
            //跟随掉落物体
            if (effect)
            {
                go.transform.parent = gameObject.transform;
                go.transform.localPosition = Vector3.zero;
            }
        }


        isDrop = true;
        localPlayer = PlayerManager.playerGameObject.transform;
        fly = GetChildrenGameObject(gameObject, "xishou");
        if (fly != null)
        {
            fly.SetActive(false);
        }
        ActorManager.allDropActor.Add(lGoodsId, this);

    }

    /// <summary>
    /// An exact name match returns at once. Otherwise the last child whose name contains the text
    /// is returned. The search includes go itself.
    /// </summary>
    private GameObject GetChildrenGameObject(GameObject go, string name)
    {
        if (go == null)
        {
            return null;
        }
        Transform[] transs = go.GetComponentsInChildren<Transform>();
        if (transs == null)
        {
            return null;
        }
        GameObject retgo = null;
        foreach (Transform t in transs)
        {
            if (t.name == name)
            {
                return t.gameObject;
            }
            else if (t.name.Contains(name))
            {
                retgo = t.gameObject;
            }
        }
        return retgo;
    }

    private Vector3 GetDropPos()
    {
        // Each axis offset is in -2 to 2.
        float k = Random.Range(-1f, 1f) * 2;   // 掉落物和玩家点的横轴距离，+- 所以横轴-1，1 乘2 目的是为了台阶
        float m = Random.Range(-1f, 1f) * 2;   // 掉落物和玩家点的竖轴距离

        Vector3 dir = new Vector3(k, 0, m);
        dir.Normalize();

        Vector3 pos = new Vector3(startPos.x + k, SceneManager.sceneCore.fAbsoluteHeight, startPos.z + m);

        int iTry = 0;
        bool isok = false;
        while (iTry < 4)
        {
            RaycastHit hit;

            // The ray is cast straight down from the scene's absolute height against mask value 1.
            if (Physics.Raycast(pos, -Vector3.up, out hit, Mathf.Infinity, 1))
            {
                // A hit is accepted within 1.5 of the start height. Otherwise the point steps 0.5
                // back toward the start, for up to four tries. With k 1.2 and m -1.6, dir is
                // (0.6,0,-0.8), so each retry moves x by -0.3 and z by +0.4.
                if (Mathf.Abs(hit.point.y - startPos.y) < 1.5f)
                {
                    pos.y = hit.point.y;
                    isok = true;
                    break;
                }
                else
                {
                    pos -= dir * 0.5f;
                    ++iTry;
                }
            }
            else
            {
                pos -= dir * 0.5f;
                ++iTry;
            }
        }
        if (!isok)
        {
            // If no try succeeds, the item lands back where it started.
            pos = startPos;
        }

        return pos;
    }
}
