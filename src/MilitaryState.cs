using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the scripts on fighting actors (player, monsters, other players): the spawn data,
/// state and idle animation they share.
/// </summary>
public class MilitaryState : MonoBehaviour
{
	public MilitaryBornSync mData;
	public EActorState iState = EActorState.EStand;
	protected Transform trans;
	protected CharacterController character;
	protected AnimationControl animationControl;

	// AI state: skill id to the time it was last used (-1 never), whether the last round of
	// actions has finished, whether the AI runs.
	protected Dictionary<int, float> coldSkill = new Dictionary<int, float>();
	protected bool isCompleteLastRound;
	protected bool isAiEnable;

	public long ActorId
	{
		get { return mData.lActorId; }
	}

	public short Camp
	{
		get { return mData.iCamp; }
	}

	public bool IsDead
	{
		get { return mData == null || mData.IsDead; }
	}

	public virtual void InitData(MilitaryBornSync data)
	{
		mData = data;
		trans = transform;
		character = GetComponent<CharacterController>();
		animationControl = GetComponent<AnimationControl>();
		iState = EActorState.EStand;
	}

	//是否可以行动: initialised and alive
	protected bool Action()
	{
		return mData != null && !IsDead;
	}

	protected void Idle(int fighting)
	{
		if (animationControl != null)
		{
			animationControl.DisplayIdle(fighting != 0, iState);
		}
		iState = EActorState.EStand;
	}

	/// <summary>
	/// 0 not a target (no camp), 1 own camp, 2 another camp.
	/// </summary>
	protected int TargetType(short camp)
	{
		if (camp == 0)
		{
			return 0;
		}
		return camp == Camp ? 1 : 2;
	}
}
