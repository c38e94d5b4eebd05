/*
 * Moves a unit through its CharacterController, either straight toward a goal or along the corners
 * of a NavMesh path, and tracks the unit's distance to the local player. HandleMove takes a
 * MoveAction or TravelAction, stores the start, goal, speed and animation flag, and starts the
 * move animation. MoveToGoal advances one step in the current mode and reports when it is done.
 * FinishMoveToGoal plays idle, applies the final facing, finishes the stored travel action and
 * fires OnFinishMoveToGoal. FixedUpdated ends frame-timed moves, syncs waypoints while moving, and
 * shows, hides or removes other units by distance. Init must run first, since the other methods
 * use trans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
    public sealed class PositionComponent : DomeComponent, DomeInterface, DomeSceneFixedUpdateEvent
    {

        /// <summary>
        /// None makes MoveToGoal return false, Nav follows nav_path_points, and Straight heads for
        /// targetPos.
        /// </summary>
        public enum MoveMode
        {
            None,
            Nav,
            Straight,
        }

        public delegate void OnFinishMoveToGoalDelegate();

        Transform trans;
        CharacterController contrller;

        MoveMode moving_mode;

        /// <summary>
        /// The remaining NavMesh corners, nearest first; null when no path is being followed.
        /// </summary>
        Queue<Vector3> nav_path_points;

        Vector3 moveDirection = new Vector3();
        Vector3 targetPos = new Vector3();
        Vector3 startPos = new Vector3();
        private Vector3 stopDir = new Vector3();

        float fAnimationSpeed;
        public byte bActionFlag;

        bool isActionMove;
        float fMoveSpeed;
        bool isTravelMove;
        bool needToFace;

        /// <summary>
        /// The scene frame number by which a MoveAction is expected to end. FixedUpdated finishes
        /// the move once iCurrSelfFrameNumber passes it.
        /// </summary>
        uint iMoveFrameo;
        /// <summary>
        /// Set from GetCombatActionState. A value of 1 turns the unit toward the goal without
        /// moving it, 2 moves it along agileDir, and anything else moves it toward targetPos.
        /// </summary>
        int iAgileAffect;
        Vector3 agileDir;

        TravelAction moveAction;

        Transform localPlayerTrans;

        private Vector3 currPos;
        public Vector3 CurrPosition
        {
            get { return trans.position; }
            set
            {
                trans.position = value;
            }
        }

        private Vector3 currDir;
        public Vector3 Forward
        {
            get { return trans.forward; }
            set
            {
                trans.forward = value;
            }
        }

        /// <summary>
        /// A squared distance, cached by FixedUpdated; it holds 500 until the first measurement.
        /// </summary>
        float fSqrDisWithLocalPlayer = 500f;
        public float SqrDisWithLocalPlayer { get { return fSqrDisWithLocalPlayer; } }

        public OnFinishMoveToGoalDelegate OnFinishMoveToGoal;
        public EUnitType unitType;
        // init this component
        public void Init(Transform ob, DomeUnitCore unit)
        {
            if (ob == null)
                return;

            trans = ob;
            currPos = ob.position;
            currDir = ob.forward;
            contrller = ob.GetComponent<CharacterController>();
            if (contrller)
            {
                // A step offset of 0.8 and a slope limit of 90 degrees let the controller climb
                // steps up to 0.8 units and any slope.
                contrller.stepOffset = 0.8f;
                contrller.slopeLimit = 90f;
            }
            unitType = unit.uType;
            SetLocalPlayerTrans();
            DomeComponentMeta.RegistryObject(this);
        }

        public void SetLocalPlayerTrans()
        {
            localPlayerTrans = DomeSceneCore.Instance.LocalPlayerTrans;
        }

        public Queue<Vector3> NavPathPoint { get { return nav_path_points; } }

        public Vector3 ToLookFace()
        {
            // A point at 70 percent of the controller's height above the unit's position.
            return trans.position + Vector3.up * contrller.height * 0.7f;
        }

        public override void Deactivated()
        {
            base.Deactivated();
            DomeComponentMeta.UnRegistryObject(this);
        }

        /// <summary>
        /// Stores velocity as the move speed, then tries a NavMesh path from the current position.
        /// With a path it switches to Nav and queues the corners; without one it falls back to
        /// Straight.
        /// </summary>
        void WaypointToGoal(float velocity, Vector3 pos)
        {
            fMoveSpeed = velocity;
            // for nav
            nav_path_points = null;
            Vector3[] points;
            if (FindNavPath(trans.position, pos, out points) == true)
            {
                nav_path_points = new Queue<Vector3>(points);
                moving_mode = MoveMode.Nav;
            }
            else
            {
                // direct
                moving_mode = MoveMode.Straight;
            }
        }
        bool RunNav()
        {
            // Returns true, meaning done, when there is no path or once the last corner has been
            // removed.
            if (nav_path_points == null) return true;
            if (nav_path_points.Count == 0)
            {
                fMoveSpeed = 0f;
                nav_path_points = null;
                return true;
            }

            Vector3 moveDir = nav_path_points.Peek() - trans.position;
            Vector3 moveDirXZ = new Vector3(moveDir.x, 0f, moveDir.z);
            // Horizontal distance to the next corner. Height is ignored, so the controller and the
            // ground decide y.
            float sqrDistance = moveDirXZ.magnitude;
            float moveDistance = fMoveSpeed * Time.deltaTime;

            if (sqrDistance != 0)
            {
                moveDirXZ /= sqrDistance;
                trans.rotation = Quaternion.LookRotation(moveDirXZ);
                contrller.Move(moveDirXZ * moveDistance);

                // After the move, a dot product of zero or less means the corner is level with or
                // behind the unit, so it counts as reached and is dropped. A unit standing exactly
                // on a corner drops it without moving.
                if (Vector3.Dot(moveDirXZ, nav_path_points.Peek() - trans.position) <= 0)
                {
                    nav_path_points.Dequeue();
                }
            }
            else
            {
                nav_path_points.Dequeue();
            }
            return false;
        }

        bool RunStraight()
        {
            if (iAgileAffect == 1)
            {
                // Mode 1 sets the speed to zero, so the unit only turns toward the goal, and the
                // speed stays zero for the rest of this move.
                moveDirection = targetPos - trans.position;
                moveDirection.y = 0f;
                fMoveSpeed = 0f;
            }
            else if (iAgileAffect == 2)
            {
                moveDirection = agileDir;
            }
            else
            {
                moveDirection = targetPos - trans.position;
                moveDirection.y = 0f;
            }
            // Within 0.1 units of the goal (a squared length of 0.01) the move counts as done.
            if (moveDirection.sqrMagnitude <= 0.01f)
            {
                return true;
            }

            // For travel moves, the remaining direction is compared with the original
            // start-to-goal direction, and a dot product of zero or less means the goal has been
            // passed. For example, start (0,0,0), goal (10,0,0) and the unit at (10.5,0,0) give a
            // remaining direction of (-0.5,0,0) and a dot of -5, so the move stops.
            if (isTravelMove)
            {
                Vector3 dir = targetPos - startPos;
                dir.y = moveDirection.y;
                if (Vector3.Dot(moveDirection, dir) <= 0)
                {
                    return true;
                }
            }

            moveDirection = moveDirection.normalized;

            if (moveDirection != Vector3.zero)
            {
                trans.forward = moveDirection;
            }

            // Scales the unit direction to this frame's step of speed times deltaTime.
            moveDirection *= fMoveSpeed * Time.deltaTime;
            contrller.Move(moveDirection);
            return false;
        }

        public void SetMoveSpeed(float fSpeed)
        {
            // Only applies while a nav path exists. The value is multiplied by 0.001, so 5000
            // becomes 5 units per second.
            if (nav_path_points != null)
            {
                fMoveSpeed = fSpeed * 0.001f;
            }
        }

        public void HandleMove(ActionBase action)
        {
            moving_mode = MoveMode.Straight;

            needToFace = false;
            if (action is MoveAction)
            {
                MoveAction action2 = (MoveAction)action;
                startPos = trans.position;
                targetPos = action2.goalPos;
                fMoveSpeed = action2.fSpeed;
                bActionFlag = 1;
                fAnimationSpeed = 1f;

                isTravelMove = false;

                iMoveFrameo = action2.iExpectedFrameno;
                // The combat state at the start of the move decides how RunStraight steers it; see
                // iAgileAffect.
                iAgileAffect = Entity.Action.GetCombatActionState(ref agileDir);
            }
            else if (action is TravelAction)
            {
                TravelAction travelAction = (TravelAction)action;
                startPos = trans.position;
                targetPos = travelAction.goalPos;
                fMoveSpeed = travelAction.fSpeed;
                bActionFlag = travelAction.actionFlag;
                fAnimationSpeed = travelAction.fAnimationSpeed;

                isTravelMove = true;

                needToFace = travelAction.needToFace;
                stopDir = travelAction.faceDir;

                // Only local-player and AI-controlled travel moves are kept for FinishAction and
                // may be routed over the NavMesh; other travel moves go straight.
                if (travelAction.isLocalPlayer || travelAction.isAiControl)
                {
                    moveAction = travelAction;
                    WaypointToGoal(fMoveSpeed, targetPos);
                }
            }
            else
            {
                return;
            }
            // A MoveAction always plays with flag 1 and animation speed 1; a TravelAction passes
            // its own values.
            this.Entity.Action.PlayMove(bActionFlag,-1,false,fAnimationSpeed);
        }

        public void EnforceRemove()
        {
            // uint.MaxValue keeps the frame check in FixedUpdated from ending the move, and None
            // stops MoveToGoal from stepping.
            iMoveFrameo = uint.MaxValue;
            moving_mode = MoveMode.None;
        }

        public void FinishMoveToGoal(bool moveFrame = false)
        {
            // A frame-timed end switches to idle only while the unit is still in the move status,
            // so an action started in the meantime keeps playing.
            if (moveFrame)
            {
                if (Entity.Action.current_status == ActionSceneMeta.ACTION_TYPE_MOVE)
                {
                    Entity.Action.PlayIdle();
                }
            }
            else
            {
                Entity.Action.PlayIdle();
            }
            if (needToFace)
            {
                // Applies the facing that a TravelAction asked for at its end.
                Forward = stopDir;
            }
            if (moveAction != null)
            {
                Entity.FinishAction(moveAction);
                moveAction = null;
            }
            moving_mode = MoveMode.None;
            nav_path_points = null;
            if (OnFinishMoveToGoal != null)
            {
                OnFinishMoveToGoal();
            }
        }

        public bool MoveToGoal()
        {
            if (null == trans)
            {
                // Without Init there is nothing to move, so the move is reported as done.
                return true;
            }
            switch (moving_mode)
            {
                case MoveMode.Nav:
                    return RunNav();
                case MoveMode.Straight:
                    return RunStraight();
                default:
                    return false;
            }
        }

        public void FixedUpdated(DomeSceneCore scene)
        {
            // Only MoveAction moves end by frame count. Travel moves end through whatever acts on
            // MoveToGoal returning true.
            if (moving_mode != MoveMode.None && isTravelMove == false && scene.iCurrSelfFrameNumber > iMoveFrameo)
            {
                FinishMoveToGoal(true);
            }

            if (moving_mode != MoveMode.None)
            {
                scene.SyncWaypoint(Entity);
            }

            // The rest measures other units against the local player, so the local player's own
            // component stops here.
            if (Entity == DomeSceneCore.Instance.LocalPlayerUnit)
                return;
            if (localPlayerTrans == null)
                return;
            Vector3 dis = trans.position - localPlayerTrans.position;
            fSqrDisWithLocalPlayer = dis.sqrMagnitude;

            if (Entity is DomeUnitCore && !Entity.IsDead)
            {
                // 225 is 15 squared: within 15 units ModifyNearestBoss gets false, and beyond that
                // it gets true.
                if (fSqrDisWithLocalPlayer < 225f)
                {
                    scene.ModifyNearestBoss(Entity, false);
                }
                else
                {
                    scene.ModifyNearestBoss(Entity, true);
                }
                // The comparison is made on squared distances, so HIDE_ROLE_DIS is squared instead
                // of taking a square root.
                if (fSqrDisWithLocalPlayer < DomeSceneCore.HIDE_ROLE_DIS * DomeSceneCore.HIDE_ROLE_DIS)
                {
                    Entity.Emerge(true);
                }
                else
                {
                    Entity.Hide(true);
                    // In EScene and EWild scenes, a hidden unit 30 units or more away (900
                    // squared) is removed from the scene.
                    if (scene.eSceneType == ESceneType.EScene || scene.eSceneType == ESceneType.EWild)
                    {
                        if (fSqrDisWithLocalPlayer >= 900f)
                        {
                            scene.RemoveUnit(Entity.iRealId);
                        }
                    }
                }
            }
        }

        public static bool FindNavPath(Vector3 start, Vector3 target, out Vector3[] points)
        {
            // Both ends are first moved to terrain height and then snapped to the NavMesh:
            // SamplePosition within 5 units, or the closest edge if sampling fails.
            Utils.GetTerrainPos(ref start);

            NavMeshHit closeHit;
            if (false == NavMesh.SamplePosition(start, out closeHit, 5, NavMesh.AllAreas))
            {
                NavMesh.FindClosestEdge(start, out closeHit, NavMesh.AllAreas);
            }

            Utils.GetTerrainPos(ref target);

            NavMeshHit hit;
            if (false == NavMesh.SamplePosition(target, out hit, 5, NavMesh.AllAreas))
            {
                NavMesh.FindClosestEdge(target, out hit, NavMesh.AllAreas);
            }

            NavMeshPath path = new NavMeshPath();
            // An infinite coordinate in either snapped point rejects the path before CalculatePath
            // runs. On any failure points is null and the method returns false.
            if (!float.IsInfinity(hit.position.x) && !float.IsInfinity(hit.position.y) && !float.IsInfinity(hit.position.z)
                && !float.IsInfinity(closeHit.position.x) && !float.IsInfinity(closeHit.position.y) && !float.IsInfinity(closeHit.position.z)
                && NavMesh.CalculatePath(closeHit.position, hit.position, NavMesh.AllAreas, path))
            {
                // The corner list starts at the snapped start point, which RunNav drops once the
                // unit reaches it.
                points = path.corners;
            }
            else
            {
                points = null;
                return false;
            }
            return true;
        }


    }
}
