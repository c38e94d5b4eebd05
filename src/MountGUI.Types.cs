/// <summary>
/// Mount strengthening kind sent with MountManager.HandleTrain (MountGUI.SetStrenTime: 0 is gold).
/// </summary>
public enum EnumStrengthen
{
    Money = 0,
    Prop = 1,
}

/// <summary>
/// Summon kind sent with MountManager.HandleSummon; 0 rides from inside the mount window and
/// spawns no actor.
/// </summary>
public enum EnumSummonType
{
    Sit = 0,
}
