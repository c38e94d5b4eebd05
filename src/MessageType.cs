/// <summary>
/// Scene and frame-sync codes as SceneManager names them (values from MessageInfo1/2).
/// </summary>
public class MessageType
{
	public const short REQ_SCENE = MessageInfo1.C2S_LOAD_SCENE;
	public const short SCENE_DATA = MessageInfo1.S2C_LOAD_SCENE;
	public const short FRAME_REQUEST = MessageInfo2.C2S_SCENE_FRAME_REQUEST;
	public const short FRAME_REQUESR_ROLE = MessageInfo2.C2S_SCENE_REQUEST_UNIT;
	public const short FRAME_REQUESR_BATTLE = MessageInfo2.C2S_FUBEN_FRAME_REQUEST;
	public const short FRAME_REQUESR_BATTLE_ROLE = MessageInfo2.C2S_FUBEN_REQUEST_UNIT;
	public const short PICK_DROP = MessageInfo2.C2S_PICK_DROPS;
}
