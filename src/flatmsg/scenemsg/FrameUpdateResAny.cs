/*
 * Scene frame-update union tag, with the same names and byte values as the first six battle
 * entries.
 */
namespace flatmsg.scenemsg
{
	public enum FrameUpdateResAny : byte
	{
		NONE = 0,
		FrameUpdateResMove = 1,
		FrameUpdateResDeath = 2,
		FrameUpdateResUnitsSync = 3,
		FrameUpdateResAttrsSync = 4,
		FrameUpdateResTravel = 5,
	}
}
