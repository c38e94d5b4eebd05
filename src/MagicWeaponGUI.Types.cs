/// <summary>
/// MagicWeaponData.lock_flag: 1 while the slot is locked (MagicWeaponSwitchGUI skips those).
/// </summary>
public enum EnumMagicWeaponSlotLock : byte
{
    Unlock = 0,
    Lock = 1,
}
