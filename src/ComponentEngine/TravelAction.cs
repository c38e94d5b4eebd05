/*
 * Travel action built from a FrameTravelSync. It copies goal, speed, animation speed, facing and
 * control flags, and its metadata uses travel (2) as base type, move|combat (1|4 = 5) as respect
 * mask and travel as squeeze mask. Start hands the action to the actor's Position part and then
 * registers the unit with the scene's move manager. Finish ends the Position part's move toward
 * the goal. DomeUnitTravelEvent is a field holder whose Prepack does nothing.
 */
using UnityEngine;


namespace ComponentEngine
{
    public class TravelAction : ActionBase
    {
        public Vector3 goalPos;
        public float fSpeed;
        public bool isLocalPlayer;
        public Vector3 faceDir;
        public bool needToFace;
        public bool isAiControl;
        public float fAnimationSpeed = 1;
        public byte actionFlag = 1;//0: not move, 1:move, 2:combatstand 3:skillmove, 4 jump
        /// <summary>
        /// The expected end frame is not read from data here; DomeUnitCore.DoAction computes it and
        /// AttachAction stores it.
        /// </summary>
        public TravelAction(DomeUnitCore actor, FrameTravelSync data)
        {
            metainfo.base_type = ActionEnum.kActionTravel;
            metainfo.respect_affairs = 1;
            metainfo.respect_actions = ActionEnum.kActionMove | ActionEnum.kActionCombat;
            metainfo.squeeze_actions = ActionEnum.kActionTravel;

            this.actor = actor;
            goalPos = data.goalPos;
            fSpeed = data.fSpeed;
            fAnimationSpeed = data.fAnimationSpeed;
            actionFlag = data.actionFlag;
            needToFace = data.needToFace;
            faceDir = data.faceDir;
            isLocalPlayer = data.isLocalPlayer;
            isAiControl = data.isAiControl;
        }
        /// <summary>
        /// Returns 1 for any input.
        /// </summary>
        public int FromTarget(DomeUnitCore unit, Vector3 pos, float speed = 0)
        {
            return 1;
        }

        public override void Start(DomeSceneCore scene, uint now)
        {

            actor.Position.HandleMove(this);


            scene.moveManager.AddUnit(actor, this);


        }
        public override void Finish(DomeSceneCore scene, uint now, bool delayed)
        {
            actor.Position.FinishMoveToGoal(false);

        }
        private void Baked(DomeSceneCore scene, int depth)
        {


        }

        private void StepForward(DomeSceneCore scene, DomeUnitCore unit)
        {
        }
    }
    public class DomeUnitTravelEvent : DomeMessageFrameEvent
    {
        public int iUnitRefid;
        public float fPosX;
        public float fPosZ;
        public float fSpeed;
        public float fScale;
        public int iActionFlag;
        public int iStopFrameno;
        public DomeUnitTravelEvent()
        {

        }
        public void Prepack(DomeMessageFrameBase frame_data, object stack_data)
        {

        }
    }
}
