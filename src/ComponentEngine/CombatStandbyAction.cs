/*
 * Standby action that reuses the chat flag (16) for its base type and respect mask. Init stores a
 * keep time, and Start snapshots the actor and its current position.
 */
using UnityEngine;

namespace ComponentEngine
{
    public class CombatStandbyAction : ActionBase
    {
        public int iKeepTime; //server only
        public DomeUnitCore unit;
        public Vector3 position;
        public CombatStandbyAction()
        {
            metainfo.base_type = ActionEnum.kActionChat;
            metainfo.respect_affairs = 0;
            metainfo.respect_actions = ActionEnum.kActionChat;
            metainfo.squeeze_actions = 0;
        }
        public void Init(int keep_time)
        {
            this.iKeepTime = keep_time;
        }
        public override void Start(DomeSceneCore scene, uint now)
        {
           
            unit = this.actor;
            position = unit.Position.CurrPosition;
        }
    }
}
