/*
 * Holds per-event wall state for the scene and the asset callback that spawns an event's model.
 * EventBornSync carries the spawn transform and status until its asset loads. It then instantiates
 * the model, places it, and passes it to DomeSceneCore.Instance.SetSceneBlockModel with the event
 * id, state and active frame. SceneWall needs SetModel to run before SetStatus can drive anything,
 * because the animator and the two child transforms are looked up there. EventSync is a plain
 * record of an event's state, timing and spawn position.
 */
using UnityEngine;

namespace ComponentEngine
{
    //可破坏场景（墙）
    public class Colobj
    {

    }

    /// <summary>
    /// A wall or door whose visibility and "Open" animator flag follow its event status. Its front
    /// and back children are found by name, and either may be null when the model lacks it.
    /// </summary>
    public class SceneWall
    {
        //事件触发索引id
        public int iEventId;
        //对应在evt_sync中的区间id
        public int iEnableEvent;
        public int iFinishEvent;

        public string strModel;
        public Vector3 scale = new Vector3(1, 1, 1);

        public Vector3 dir;
        public Vector3 bornPos;
        //双向门(非标准开关门，左右开)
        public bool isDouble;

        public GameObject model;
        private Transform front_model;
        private Transform back_model;
        private Animator animator;

        /// <summary>
        /// Once this holds EDel, SetStatus ignores every later call.
        /// </summary>
        private EEventStatus iStatus;

        public void SetModel(GameObject mode)
        {
            Utils.SetLayer(mode, (int)LAYER.WALL);
            model = mode;
            animator = model.GetComponent<Animator>();
            if (model != null)
            {
                front_model = model.transform.FindChild("qian");
                back_model = model.transform.FindChild("huo");
            }
        }

        /// <summary>
        /// EDel is terminal: after it is stored, every call returns at the first check, so a
        /// deleted wall cannot be reopened. EActive opens and shows the wall. EDel and EUnActive
        /// both close and hide it.
        /// </summary>
        public void SetStatus(EEventStatus status, int activeTime)
        {
            if (iStatus == EEventStatus.EDel)
            {
                return;
            }
            iStatus = status;

            switch (status)
            {
                case EEventStatus.EActive:

                    SetActive(true);
                    break;

                case EEventStatus.EDel:

                    SetActive(false);
                    break;

                case EEventStatus.EUnActive:

                    SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Sets the animator's "Open" bool when there is an animator. For a double door, both
        /// halves simply follow active. For a single door, opening hides the front child and shows
        /// the back one, and closing hides both. So SetActive(true) on a single door leaves only
        /// the back child visible.
        /// </summary>
        private void SetActive(bool active)
        {
            if (animator)
            {
                animator.SetBool("Open", active);
            }
            if (isDouble)
            {
                if (front_model != null)
                {
                    front_model.gameObject.SetActive(active);
                }
                if (back_model != null)
                {
                    back_model.gameObject.SetActive(active);
                }
            }
            else
            {
                if (active)
                {
                    if (front_model != null)
                    {
                        front_model.gameObject.SetActive(false);
                    }
                    if (back_model != null)
                    {
                        back_model.gameObject.SetActive(active);
                    }
                }
                else
                {
                    if (front_model != null)
                    {
                        front_model.gameObject.SetActive(active);
                    }
                    if (back_model != null)
                    {
                        back_model.gameObject.SetActive(active);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The caller fills the fields below before the load is requested. OnAssetLoad reads them once
    /// the model asset arrives.
    /// </summary>
    public class EventBornSync : IAssetEvent
    {
        public int iEventId;
        public EEventStatus state;
        public int iActiveFrame;
        public Vector3 scale;
        public Vector3 bornDir;
        public Vector3 bornPos;
        //双向门(非标准开关门，左右开)
        public bool isDouble;
        public string strModelName;

        public EventBornSync(string file_name) : base(file_name)
        {

        }

        /// <summary>
        /// Applies bornDir as local Euler angles, not as a look direction. Reports success no
        /// matter what happens in SetSceneBlockModel.
        /// </summary>
        public override bool OnAssetLoad(Asset asset)
        {
            GameObject go = Object.Instantiate(asset.main_asset) as GameObject;
            go.transform.position = bornPos;
            go.transform.localEulerAngles = bornDir;
            go.transform.localScale = scale;
            DomeSceneCore.Instance.SetSceneBlockModel(iEventId, go, state, iActiveFrame);
            return true;
        }

        /// <summary>
        /// A failed load is ignored, so no model is handed to the scene core for this event.
        /// </summary>
        public override void OnAssetLoadFailed(string error)
        {

        }
    }

    /// <summary>
    /// Plain data for one event update. Nothing in this file reads it.
    /// </summary>
    public class EventSync
    {
        public int iEventId;
        public EEventStatus iState;
        public int iActiveTime;
        public Vector3 bornPos;
        public bool isBornMonster;
        public float fDuration;
    }
    //障碍物触发事件
    public class DomeTinyBacon
    {

    }
}
