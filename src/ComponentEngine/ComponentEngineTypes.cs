/*
 * Shared declarations for the component engine: callback signatures for action and affair
 * lifecycles, bullets, hits, skills, and HP or energy changes; scene hook interfaces for update,
 * fixed update, GUI drawing and unit add, death or removal; and numeric enums for actor status,
 * behavior-tree nodes, combat colors, frame sync, units, scenes and attributes. Nothing here runs
 * on its own, but every implementer and caller depends on these signatures and numbers, so
 * changing one affects all of them.
 */
namespace ComponentEngine
{
	/// <summary>
	/// Finished and squeezed callbacks take the same arguments, ending in a delayed flag, while the
	/// started callback has none. now, begin and end are uint, so subtracting a later time from an
	/// earlier one wraps to a large value instead of going negative.
	/// </summary>
	public delegate void ActionFinishedCallback( ActionBase action, uint now, uint begin, uint end, bool delayed );
	public delegate void ActionSqueezedCallback( ActionBase action, uint now, uint begin, uint end, bool delayed );
	public delegate void ActionStartedCallback( ActionBase action, uint now, uint begin, uint end );
	public delegate void AffairFinishedCallback( AffairBase affair, uint now, uint begin, uint end, bool delayed );
	public delegate void AffairSqueezedCallback( AffairBase affair, uint now, uint begin, uint end, bool delayed );
	public delegate void AffairStartedCallback( AffairBase affair, uint now, uint begin, uint end );
	public delegate void BulletHitDelegate( BulletHelper bullet_helper, DomeUnitCore actor );
	public delegate void EmitBulletDelegate( BulletHelper bullet_helper );
	public delegate void EnergyChange( int curr, int max );
	public delegate void HpChange( int currhp, int maxhp );
	public delegate void PlayActionDelegate( ActionHelper action_helper, DomeUnitCore curr_target );
	public delegate void PlayActionEndDelegate( ActionHelper action_helper, ActionHelper next_action );
	public delegate void PlayHitDelegate( HitHelper hit_helper );
	public delegate void PlaySkillDelegate( SkillHelper skill_helper );
	public delegate void PlaySpecifiedActionEndDelegate();
	public delegate void SendMessage( InputCache data );
	public delegate void ShiftEndDelegate( DomeUnitCore unit );

	/// <summary>
	/// Free is 0, so a default-initialized status starts as Free.
	/// </summary>
	public enum ActorStatus
	{
		Free = 0,
		PlayAction = 1,
		PlayHit = 2,
		PlayDeath = 3,
		PlaySpecifiedAnimation = 4,
	}

	public interface DomeMessageFrameEvent
	{
		void	Prepack( DomeMessageFrameBase frame_data, object stack_data );
	}

	/// <summary>
	/// Each scene hook extends DomeInterface and declares one method that receives the
	/// DomeSceneCore it concerns.
	/// </summary>
	public interface DomeSceneFixedUpdateEvent : DomeInterface
	{
		void	FixedUpdated( DomeSceneCore scene );
	}

	public interface DomeSceneRenderUIEvent : DomeInterface
	{
		void	OnGUI( DomeSceneCore scene );
	}

	public interface DomeSceneUpdateEvent : DomeInterface
	{
		void	Updated( DomeSceneCore scene );
	}

	public interface DomeUnitAddedEvent : DomeInterface
	{
		void	UnitAdded( DomeUnitCore unit, DomeSceneCore unitManager );
	}

	public interface DomeUnitDiedEvent : DomeInterface
	{
		void	UnitDied( DomeUnitCore unit, DomeSceneCore unitManager );
	}

	public interface DomeUnitRemovedEvent : DomeInterface
	{
		void	UnitRemoved( DomeUnitCore unit, DomeSceneCore unitManager );
	}

	public interface IBTCallFunction
	{
		bool	CallFunction( AIComponent obj, BTNode node );
	}

	/// <summary>
	/// Values run 0–11 with no gaps, Root first, so any number outside that range matches no node
	/// type.
	/// </summary>
	public enum EBehaviorNodeType
	{
		Root = 0,
		Select = 1,
		SelectRandom = 2,
		SelectWeight = 3,
		Sequence = 4,
		SequenceRandom = 5,
		Parallel = 6,
		ParallelAllTrue = 7,
		ParallelWeight = 8,
		Decorate = 9,
		Cooldown = 10,
		Action = 11,
	}

	/// <summary>
	/// Each crit color is its plain color plus 10 (ERed 1 → ECritRed 11), so value % 10 gives back
	/// the plain color. EGreen and EDodge have no crit form.
	/// </summary>
	public enum ECombatColor
	{
		ERed = 1,
		ECritRed = 11,
		EYellow = 2,
		ECritYellow = 12,
		EWhite = 3,
		ECritWhite = 13,
		EGreen = 4,
		EDodge = 5,
	}

	public enum EEventStatus
	{
		EUnActive = 0,
		EActive = 1,
		EDel = 2,
	}

	public enum EEventType
	{
		EPortal = 1,
		EWall = 0,
		EStroe = 2,
		EBornMonster = 2,
	}

	/// <summary>
	/// EBase is -1, outside the 1–12 sync kinds, so it never equals a real kind, and 0 has no
	/// member.
	/// </summary>
	public enum EFrameSyncType
	{
		EBase = -1,
		EMove = 1,
		EAttack = 2,
		EHit = 3,
		EDeath = 4,
		EStatusSync = 5,
		EAi = 6,
		ERevive = 7,
		ERoleSync = 8,
		EDamage = 9,
		EEmit = 10,
		ETravel = 11,
		EShift = 12,
	}

	/// <summary>
	/// The class filters use single bits 1 and 2, while EFilterForceAll is 0 and sets no bit.
	/// </summary>
	public enum ELocalCastFilterMask
	{
		EFilterForceAll = 0,
		EFilterClassPlayer = 1,
		EFilterClassImmortalPlayer = 2,
	}

	/// <summary>
	/// Backed by byte, so values must fit 0–255. 0 has no member, so default(EMonsterType) matches
	/// none.
	/// </summary>
	public enum EMonsterType : byte
	{
		ENormal = 1,
		EElite = 2,
		EBoss = 3,
		EWorldBoss = 4,
		TollGate = 5,		//关卡怪
	}

	public enum EMoveType
	{
		EWalk = 0,
		ETell = 2,
		EJump = 16,
		EWaypoint = 999,
	}

	public enum EMsgType
	{
		ENormal = 1,
		ECombat = 2,
	}

	public enum ESceneType
	{
		EScene = 1,
		ECheckpoint = 2,
		ETower = 3,
		ETrial = 4,
		EArena = 5,
		EAthletics = 6,
		ETeamFuben = 7,
		EWild = 8,
		EBaGuaFuben = 9,
		EGuildHome = 10,
		EGuildPillage = 11,
		EGuildBoss = 12,
		EGuildRobber = 13,
		EGuildManor = 14,
		EBrotherhood = 15,
		EStrideAthletics = 16,
		EStrideGuild = 17,
		EHordeGoldMountain = 18,
		EHordeGuess = 19,
		EHordeFight = 20,
		EPrerogativeFuben = 21,
	}

	/// <summary>
	/// Each value is a single bit from 1 to 512, so several types can be OR'ed into one int and
	/// tested with &amp;. For example, EPlayer | EPet is 17, and 17 &amp; EMonster is 0.
	/// </summary>
	public enum EUnitType
	{
		EPlayer = 1,
		EMonster = 2,
		EMechansiam = 4,
		ETower = 8,
		EPet = 16,
		ESafeZone = 32,
		ENpc = 64,
		EVirtualPlayer = 128,
		EStatue = 256,
		EMount = 512,
	}

	/// <summary>
	/// kAttachFailure is 0, so a status that was never set reads as failure.
	/// </summary>
	public enum EYarnAttachStatus
	{
		kAttachFailure = 0,
		kAttachSuccess = 1,
		kAttachSqueeze = 2,
	}

	/// <summary>
	/// Each Base entry is its running counterpart plus 60: iAttack 5 becomes iBaseAttack 65, and
	/// fMoveSpeed 12 becomes fBaseMoveSpeed 72. iBaseHp 64 and iBaseEnergy 63 pair with iMaxHp 4
	/// and iMaxEnergy 3.
	/// </summary>
	public enum EnumAttrType
	{
		iCurrHp = 1,
		iCurEnergy = 2,
		iMaxEnergy = 3,
		iMaxHp = 4,
		iAttack = 5,
		iDefense = 6,
		iPoFang = 7,
		iCrit = 8,
		iTenacity = 9,
		iHit = 10,
		iDodge = 11,
		fMoveSpeed = 12,
		iRecoveryHp = 13,
		iRecEnergy = 14,
		fAttackRecHp = 15,
		iAttackRecEnergy = 16,
		fCritHurtRate = 17,
		fHarmAddRate = 18,
		fHarmRedRate = 19,
		fReduceSkillCold = 20,
		fAttackInterval = 21,
		iZhanliBuchang = 22,
		iDefenseNeed = 30,
		iCritNeed = 31,
		iDodgeNeed = 32,
		iBaseHp = 64,
		iBaseEnergy = 63,
		iBaseAttack = 65,
		iBaseDefense = 66,
		iBasePoFang = 67,
		iBaseCrit = 68,
		iBaseTenacity = 69,
		iBaseHit = 70,
		iBaseDodge = 71,
		fBaseMoveSpeed = 72,
		iBaseRecoveryHp = 73,
		iBaseRecEnergy = 74,
		fBaseAttackRecHp = 75,
		iBaseAttackRecEnergy = 76,
		fBaseCritHurtRate = 77,
		fBaseHarmAddRate = 78,
		fBaseHarmRedRate = 79,
		fBaseReduceSkillCold = 80,
		fBaseAttackInterval = 81,
		iBaseZhanliBuchang = 82,
	}

	public struct YarnMeta
	{
		public uint	base_type;
		public uint	respect_affairs;
		public uint	squeeze_affairs;
		public uint	respect_actions;
		public uint	squeeze_actions;
	}
}
