using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives the legacy Animation component. Callers pass the suffix after the last '_', and the class
/// maps it to the full clip name.
/// </summary>
[RequireComponent(typeof(Animation))]
public class AnimationControl : MonoBehaviour 
{
	//进入idle状态后播放一段动作之后会切回初始的idle动画
	int iIdleOneIndex = 0;
	/// <summary>
	/// iIdleOneIndex counts how many times the first idle clip reaches its end. iIdleTwoIndex does
	/// the same for the second.
	/// </summary>
	int iIdleTwoIndex = 0;
	string walk = null;								//模型的walk动作	
	string normalRun = null;						//模型的normalrun动作	
	string battleRun = null;						//模型的battlerun动作
	string[] normalIdles;
	string fightingIdle = null;	
	
	private Dictionary<string,string> allAnimations;
	
	private EActorType actorType;
	
	void Awake()
	{
		normalIdles = new string[2];
		allAnimations = new Dictionary<string, string>(animation.GetClipCount());
	}
	
	/// <summary>
	/// Must run after Awake and before any Display call; until then every clip name is null.
	/// </summary>
	public void InitAnimationData(EActorType type)
	{
		actorType = type;
		//寻找是否有idle动作，并且收集所有动作
		foreach (AnimationState clip in animation)
		{
			// Everything else goes on layer 2. Higher layers take precedence, so actions override
			// the locomotion clips put on layer -1 below.
			clip.layer = 2;
			string name = clip.name;
			//中下盘动作
			if (name.Contains("zhandoudaiji") || name.Contains("daiji") || name.Contains("xingzou") || name.Contains("paobu"))
			{
				clip.layer = -1;
			}
			//找出idle动作
			if (name.EndsWith("daiji1"))
			{
				normalIdles[0] = name;
				// An event at the clip's end calls SwitchIdleClip. The int parameter tells which
				// idle clip finished. The event is added to the shared clip, so each call adds
				// another one.
				AnimationEvent ae = new AnimationEvent();
				ae.time = animation[name].length;
				ae.functionName = "SwitchIdleClip";
				ae.intParameter = 0;
				animation[name].clip.AddEvent(ae);
			}
			else if (name.EndsWith("daiji2"))
			{
				normalIdles[1] = name;
				AnimationEvent ae = new AnimationEvent();
				ae.time = animation[name].length;
				ae.functionName = "SwitchIdleClip";
				ae.intParameter = 1;
				animation[name].clip.AddEvent(ae);
			}
			
			// With no '_', LastIndexOf gives -1 and the whole name becomes the key. For example,
			// "a_paobu1" gives "paobu1". On a duplicate suffix, the first clip seen wins.
			string key = name.Substring(name.LastIndexOf('_') + 1);
			if(!allAnimations.ContainsKey(key))
			{
				allAnimations.Add(key , name);
			}
		}
		
		// An unknown suffix is returned unchanged. CrossFade then finds no state and plays
		// nothing.
		fightingIdle = GetCompleteClipName("zhandoudaiji");
		walk = GetCompleteClipName("xingzou");
		normalRun = GetCompleteClipName("paobu1");
		battleRun = GetCompleteClipName("paobu2");
	}
	
	/// <summary>
	/// Stop all animation of the model
	/// </summary>
	public void StopAll()
	{
		animation.Stop();
	}
	
	/// <summary>
	/// Display idle animation
	/// </summary>
	/// <param name="isFighting">
	/// A <see cref="System.Boolean"/>
	/// </param>
	/// <param name="state">
	/// A <see cref="EActorState"/>
	/// </param>	
	public void DisplayIdle(bool isFighting, EActorState state)
	{
		//注意要在这里切换状态,在doing里面切换会产生逻辑错误
		if (state != EActorState.EStand)
		{
			StopAll();
		}
		if(isFighting)
		{
			this.CrossFade(fightingIdle , WrapMode.Loop);
		}
		else
		{
			// Resets the counters so the idle cycle starts again from the first clip.
			this.CrossFade(normalIdles[0] , WrapMode.Loop);
			iIdleOneIndex = 0;
			iIdleTwoIndex = 0;
		}
	}
	/// <summary>
	/// Display move animation
	/// </summary>
	/// <param name="inBattle">
	/// A <see cref="System.Boolean"/>
	/// </param>
	/// <param name="state">
	/// A <see cref="EActorState"/>
	/// </param>
	public void DisplayMove(float moveSpeed , EActorState state , bool inBattle)
	{
		if (state != EActorState.EMoving)
		{
			StopAll();
		}
		//跑还是走
		if(moveSpeed >= 4)         //run
		{
			if(inBattle || actorType == EActorType.EMonster)
			{
				this.CrossFade(battleRun , WrapMode.Loop);
			} 
			else 
			{				
				this.CrossFade(normalRun , WrapMode.Loop);
			}
		}
		else                       //walk
		{
			this.CrossFade(walk , WrapMode.Loop);
		}

	}
	/// <summary>
	/// Display attack animation
	/// </summary>
	/// <param name="clip">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="mode">
	/// A <see cref="WrapMode"/>
	/// </param>
	/// <returns>
	///  return DoingTime
	/// </returns>
	public float DisplayAttack(string clip, WrapMode mode = WrapMode.Once)
	{
		clip = GetCompleteClipName(clip);
		return this.Play(clip , mode ,1.0f);
	}

	/// <summary>
	/// Display other animation
	/// </summary>
	/// <param name="clip">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="mode">
	/// A <see cref="WrapMode"/>
	/// </param>
	/// <param name="time">
	/// A <see cref="System.Single"/> : if time > 0 , the mode must equals to 'once'. I can keep the animation time.
	/// </param>
	/// <returns>
	/// A <see cref="System.Single"/>
	/// </returns>
	public float DisplayAction(string clip, WrapMode mode = WrapMode.Once , float time = -1)
	{
		clip = GetCompleteClipName(clip);
		// Speed = clip length / requested time; for example, a 2 s clip in 0.5 s plays at speed 4.
		// Returns the requested time, not the clip length. Loop mode ignores time.
		if(time > 0 && mode != WrapMode.Loop)
		{
			//设置播发速度 = 该clip原始长度 / 需要播放的时间
			float speed = 1.0f;
			float length = 0;			
			if(animation[clip] != null)
			{
				length = animation[clip].length;				
			}
			if(length > 0)
			{
				speed = length / time;
			}
			this.Play(clip , mode , speed);
			return time;
		}
		
		return this.Play(clip , mode ,1.0f);
	}
	
	/// <summary>
	/// Cross the fade to another animation
	/// </summary>
	/// <param name="clipName">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="mode">
	/// A <see cref="WrapMode"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Single"/>
	/// </returns>
	private float CrossFade(string clipName, WrapMode mode = WrapMode.Once)
	{
		// A missing state returns 0 and plays nothing. Callers use 0 as "no clip".
		if(!animation[clipName])
			return 0.0f;
		
		animation[clipName].wrapMode = mode;
		animation.CrossFade(clipName);
		
		return this.GetClipLength(clipName);
	}
	
	/// <summary>
	/// Plays an animation immediately 
	/// Note : The clip name is a complete name
	/// </summary>
	/// <param name="clipName">
	/// A <see cref="System.String"/>
	/// The clip name is a complete name
	/// </param>
	/// <param name="mode">
	/// A <see cref="WrapMode"/>
	/// </param>
	/// <param name="speed">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Single"/>
	/// </returns>
	private float Play(string clipName, WrapMode mode = WrapMode.Once, float speed = 1)
	{
		if(!animation[clipName])
			return 0.0f;
		
		animation[clipName].wrapMode = mode;
		animation[clipName].speed = speed;
		animation.Play(clipName);
		
		return this.GetClipLength(clipName);
	}
	
	/// <summary>
	/// Queues a sequential animation at the end of all running animations
	/// </summary>
	/// <param name="clipName">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="mode">
	/// A <see cref="WrapMode"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Single"/>
	/// </returns>
	private float PlayQueued(string clipName, WrapMode mode = WrapMode.Once)
	{
		if(!animation[clipName])
			return 0.0f;
		
		animation[clipName].wrapMode = mode;
		animation.PlayQueued(clipName);
		
		return this.GetClipLength(clipName);
	}

	/// <summary>
	/// Determines whether the specified clipName animation is currently playing
	/// </summary>
	/// <param name="clipName">
	/// A <see cref="System.String"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	private bool IsClipPlaying(string clipName)
	{
		return animation.IsPlaying(clipName);
	}
	
	/// <summary>
	/// Get the animation clip length
	/// </summary>
	/// <param name="clipName">
	/// A <see cref="System.String"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Single"/>
	/// </returns>
	private float GetClipLength(string clipName)
	{
		if(animation[clipName] == null)
			return 0.0f;
		
		return animation[clipName].length;
	}
	
	/// <summary>
	/// Get complete clip name , the first letter of the clip must be lower 
	/// </summary>
	/// <param name="clipName">
	/// A <see cref="System.String"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.String"/>
	/// </returns>
	private string GetCompleteClipName(string clipName)
	{
		// Null or empty gives an empty name, which matches no state.
		if((clipName == null) || (clipName == string.Empty))
			return string.Empty;		
		
		if(allAnimations.ContainsKey(clipName))
		{
			return allAnimations[clipName];
		}
		
		return clipName;
	}
	
	/// <summary>
	/// Called by the end events added in InitAnimationData. The first idle switches to the second
	/// on its ninth end after a reset. The second always plays once and then goes back.
	/// </summary>
	private void SwitchIdleClip(int type)
	{
		if(type == 0)
		{
			if(iIdleOneIndex >= 8 && normalIdles[1] != null)
			{
				this.CrossFade(normalIdles[1], WrapMode.Loop);
				iIdleOneIndex = 0;
				iIdleTwoIndex = 0;
			}
			iIdleOneIndex++;
		}
		else
		{
			if(iIdleTwoIndex >= 0 && normalIdles[0] != null)
			{
				this.CrossFade(normalIdles[0], WrapMode.Loop);
				iIdleOneIndex = 0;
				iIdleTwoIndex = 0;
			}
			iIdleTwoIndex++;
		}
	}
	
	public float ClipLength(string name)
	{
		name = GetCompleteClipName(name);
		return GetClipLength(name);
	}
}
