/// <summary>
/// 语音管理: Control builds it; voice chat is off (ChatSystemManager.is_enable_voice_chat).
/// </summary>
public class VoiceManager
{
}
