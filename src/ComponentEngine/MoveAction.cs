/*
 * Builds actions from a FrameMoveSync. MoveAction stores goal, direction, speed and type, and on
 * Start passes itself to the actor's Position part and the scene's move manager. JumpAction has
 * zero masks; on Start it places the actor at the goal facing dir, then finishes itself at once
 * through DomeUnitCore.FinishAction. DomeUnitMoveEvent discards its constructor arguments.
 */
using UnityEngine;


namespace ComponentEngine
{
    public class MoveAction : ActionBase
    {
        public EMoveType iType;
        public Vector3 goalPos;
        public Vector3 dir;
        public float fSpeed;
        public MoveAction(DomeUnitCore actor, FrameMoveSync data)
        {
            metainfo.base_type = ActionEnum.kActionMove;
            metainfo.respect_affairs = 1;
            // The respect mask is move|combat (1|4 = 5); the squeeze mask is travel (2).
            metainfo.respect_actions = ActionEnum.kActionMove | ActionEnum.kActionCombat;
            metainfo.squeeze_actions = ActionEnum.kActionTravel;
            this.actor = actor;
            if (data == null)
                return;

            iType = data.iType;
            goalPos = data.goalPos;
            dir = data.dir;
            fSpeed = data.fSpeed;
        }

        public override void Start(DomeSceneCore scene, uint now)
        {
            actor.Position.HandleMove(this);
            scene.moveManager.AddUnit(actor, this);
        }
    }
    public class JumpAction : ActionBase
    {
        public Vector3 goalPos;
        public Vector3 dir;
        /// <summary>
        /// Unlike MoveAction there is no null check here, so data must be non-null.
        /// </summary>
        public JumpAction(DomeUnitCore actor, FrameMoveSync data)
        {
            metainfo.base_type = ActionEnum.kActionMove;
            metainfo.respect_affairs = 0;
            metainfo.respect_actions = 0;
            metainfo.squeeze_actions = 0;

            this.actor = actor;
            this.actor = actor;
            goalPos = data.goalPos;
            dir = data.dir;
        }

        public override void Start(DomeSceneCore scene, uint now)
        {
            actor.Position.CurrPosition = goalPos;
            actor.Position.Forward = dir;
            // Finishing inside Start leaves nothing for a later finish, and it also clears the
            // actor's AI current action if an AI part exists.
            actor.FinishAction(this);
        }
    }
    public class DomeUnitMoveEvent : DomeMessageFrameEvent
    {
        public DomeUnitMoveEvent(int unit_refid, Vector3 pos, EMoveType type_)
        { }
        
        public void Prepack(DomeMessageFrameBase frame_data, object stack_data)
        {
            
        }
    }
}
