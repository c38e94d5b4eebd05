/*
 * FlatBuffers union type tag for battle frame updates. NONE (0) means no payload, values 1–5 match
 * the scene version, and the battle-only kinds use 16–23.
 */
namespace flatmsg.battlemsg
{
	public enum FrameUpdateResAny : byte
	{
		NONE = 0,
		FrameUpdateResMove = 1,
		FrameUpdateResDeath = 2,
		FrameUpdateResUnitsSync = 3,
		FrameUpdateResAttrsSync = 4,
		FrameUpdateResTravel = 5,
		FrameUpdateResRevive = 16,
		FrameUpdateResAttack = 17,
		FrameUpdateResEmit = 18,
		FrameUpdateResHit = 19,
		FrameUpdateResClose = 20,
		FrameUpdateResChat = 21,
		FrameUpdateResCombatStandby = 22,
		FrameUpdateResTowerStatus = 23,
	}
}
