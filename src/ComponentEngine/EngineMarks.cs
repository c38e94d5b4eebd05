namespace ComponentEngine
{
	// 场景物体所在的层
	public enum LAYER
	{
		PLAYER = 8,
		MONSTER = 10,
		NPC = 11,
		WALL = 12,
		DROP = 13,
		PET = 16,
		TOWER = 17,
	}

	// RoleTransparentComponent 的状态：TransState 为完全隐藏
	public enum ETransparentType
	{
		TransState = RoleTransparentComponent.STATE_HIDE,
	}

	public static class ActionSceneMeta
	{
		// A moving unit's action status: PlayMove leaves it free.
		public const ActorStatus ACTION_TYPE_MOVE = ActorStatus.Free;
	}

	// 新手引导可点的界面按钮；None 表示没有
	public enum EGuideUIEvent
	{
		None = 0,
	}
}

/// <summary>
/// Layer masks for raycasts: LAYER_MASK_DYNAMIC holds the layers of things that move (units and
/// drops), which ground and wall tests leave out.
/// </summary>
public static class Layers
{
	public const int LAYER_MASK_DYNAMIC = 1 << (int)ComponentEngine.LAYER.PLAYER | 1 << (int)ComponentEngine.LAYER.MONSTER
		| 1 << (int)ComponentEngine.LAYER.NPC | 1 << (int)ComponentEngine.LAYER.DROP | 1 << (int)ComponentEngine.LAYER.PET
		| 1 << (int)ComponentEngine.LAYER.TOWER;
}

/// <summary>
/// A state message handed to an IMonoBehaviour.
/// </summary>
public class SyncState
{
}
