/// <summary>
/// Message codes MountManager sends (MessageInfo2; each reply is the code plus 10000).
/// </summary>
public static class GameInit
{
    public enum MSG_MOUNT_TYPE : short
    {
        MSG_INIT_MOUNT_INFO = MessageInfo2.C2S_MOUNT_INIT_DATA,
        MSG_MOUNT_TRAIN = MessageInfo2.C2S_MOUNT_TRAIN,
        MSG_MOUNT_EVOLUTION = MessageInfo2.C2S_MOUNT_EVOLUTION,
        MSG_MOUNT_SUMMON = MessageInfo2.C2S_MOUNT_SUMMON,
        MSG_MOUNT_USE_CARD = MessageInfo2.C2S_MOUNT_USE_EGG,
    }
}
