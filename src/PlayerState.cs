/*
 * Local player state driven by the move joystick: each frame it turns stick input into a
 * camera-relative ground direction and a target point up to 5 units ahead, and on release returns
 * a moving player to idle once. It also tracks the post-attack send interval and scores nearby
 * actors to pick an attack target.
 */
using UnityEngine;
using System;

public class PlayerState : MilitaryState
{
    private int[] skillEquip = new int[] { 1010, 1020, 1030, 1040, 1050 };
    private int MONSTER_ID = 2010;
    private int doOnece = 1;

    private Vector3 targetLocation;
    private int lastSelectedSkill = 0;
    private float lastAttackTime = 0;
    private float BATTER_ATTACK_TIME;     //客户端允许发包间隔
    private float storeTime = 0f;
    private float stroeJoystickX = 0f;
    private float stroeJoystickY = 0f;
    private float X;
    private float Y;
    private Vector3 movement;


    void Start()
    {
        InitActionSkills();  
    }

    void Update()
    {
        if (!Action())
            return;

        if (!Control.inputManager.GetState())
            return;

        if (Mathf.Abs(InputManager.moveJoystick.position.x) >= 0.01
            || Mathf.Abs(InputManager.moveJoystick.position.y) >= 0.01)
        {
            X = InputManager.moveJoystick.position.x;
            Y = InputManager.moveJoystick.position.y;

            // The stick vector is turned into world space by the main camera's transform,
            // flattened and normalised, so pushing up moves along the camera's horizontal forward.
            movement = Control.sceneManager.mainCameraScript.transform.TransformDirection(new Vector3(InputManager.moveJoystick.position.x, 0, InputManager.moveJoystick.position.y));
            movement.y = 0;
            movement.Normalize();
            doOnece = 0;

            // 发起射线
            Vector3 targetPos = this.trans.position + Vector3.up * character.height;
            RaycastHit hit;
            // The ray starts at character height above the player and tests only layer 0 (mask 1);
            // without a hit the target is 5 units straight ahead.
            if (Physics.Raycast(targetPos, movement, out hit, 5f, 1))
            {
                targetLocation = hit.point;
            }
            else
            {
                targetLocation = this.trans.position + movement * 5f;
            }

            // The stored stick reading is replaced only when an axis changed by more than 0.1 and
            // at least 0.2 seconds passed; otherwise storeTime is refreshed every 0.5 seconds.
            if (Math.Abs(X - stroeJoystickX) > 0.1 || Math.Abs(Y - stroeJoystickY) > 0.1)
            {
                if (Time.time - storeTime >= 0.2)
                {
                    stroeJoystickX = X;
                    stroeJoystickY = Y;
                    storeTime = Time.time;
                }
            }
            else
            {
                if (Time.time - storeTime >= 0.5f)
                {
                    storeTime = Time.time;
                }
            }

            JoyMove(targetLocation);
        }
        else
        {
            // doOnece makes the release handling run once per release, and only if the player was
            // moving.
            if (doOnece == 0 && iState == EActorState.EMoving)
            {
                doOnece = 1;

                stroeJoystickX = 0;
                stroeJoystickY = 0;

                targetLocation = trans.position;
                Idle(0);
            }
        }
    }

    void TouchMove()
    {
        Vector3 dis = targetLocation - trans.position;
        dis.y = 0;
        float distSqr = dis.sqrMagnitude;

        if (distSqr <= 0.01f)
        {
            Idle(0);
        }
    }

    void JoyMove(Vector3 targetPos)
    {
        Control.actorManager.moveTarget.SetActive(false);
    }


    void InitActionSkills()
    {
        BATTER_ATTACK_TIME = 0.2f;
    }
    #region 信息状态更新相关
    public override void InitData(MilitaryBornSync data)
    {
        base.InitData(data);
    }
    #endregion

    public void ModifyAttackTime(float attTime)
    {
        lastAttackTime = Time.time;
        // The allowed interval is the attack time plus 0.2 seconds, so 0.5 becomes 0.7.
        BATTER_ATTACK_TIME = attTime + 0.2f;
    }

    public void DischargeSkill(int index)
    {
    }

    protected Vector2 AutomaticSelectTarget(float range, byte targetType, ref bool needToMove, ref MilitaryState target)
    {
        // Non-positive ranges are treated as 1; the default result is the point range ahead of the
        // player.
        if (range <= 0)
        {
            range = 1.0f;
        }

        Vector3 targetPoint = trans.position + trans.forward * range;

        Vector3 point = new Vector3(targetPoint.x, targetPoint.y, targetPoint.z);
        //距离平方
        float minDist = 400.0f;
        bool targetTypeIsOne = targetType == 1 ? true : false;

        if (targetType != 4)
        {
            foreach (var actor in ActorManager.allMilitaryActor.Values)
            {
                if (actor == null || actor.IsDead)
                    continue;

                float dist = Vector3.SqrMagnitude(trans.position - actor.gameObject.transform.position);

                // Distances are squared throughout: actors beyond three times range are ignored,
                // so range 2 skips squared distances above 36.
                if (dist > range * 3 * range * 3)
                    continue;
                if (actor.ActorId == mData.lActorId)
                    continue;

                int type = TargetType(actor.Camp);

                if (type == 0)
                    continue;
                // With targetType 1 only actors whose TargetType is not 1 qualify; with any other
                // targetType only type 1 qualifies.
                if (targetTypeIsOne == (type == 1))
                    continue;

                // Lower scores win: within range and inside the correction angle scores the
                // squared distance, within twice range 100 plus it, farther but inside the angle
                // 200 plus it, otherwise 500, which never beats the starting 400. With range 2, a
                // squared distance of 20 inside the angle scores 220.
                float degree = 500;
                Vector3 curTargetPoint = actor.gameObject.transform.position;

                float distanceToActor = Utils.AngleWithTarget(trans, curTargetPoint);
                if (dist <= 4 * range * range)
                {
                    if (dist < range * range && distanceToActor < Config.CLOSE_ATTACK_CORRECTION_ANGLE)
                        degree = dist;
                    else
                        degree = 100 + dist;
                }
                else if (distanceToActor < Config.CLOSE_ATTACK_CORRECTION_ANGLE)
                {
                    degree = 200 + dist;
                }

                // Ties go to the later actor because of >=; target is overwritten only when some
                // actor scores.
                if (minDist >= degree)
                {
                    minDist = degree;
                    point.x = curTargetPoint.x;
                    point.y = curTargetPoint.y;
                    point.z = curTargetPoint.z;
                    target = actor;
                }
            }

            if (target != null)
            {
                float rangeSqr = range * range;

                // needToMove is set only when the chosen actor lies at or beyond range.
                if (Vector3.SqrMagnitude(trans.position - point) >= rangeSqr)
                {
                    needToMove = true;
                    return new Vector2(point.x, point.z);
                }
            }
        }
        return new Vector2(point.x, point.z);
    }
}
