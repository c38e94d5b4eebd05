/// <summary>
/// Window ids PlayerManager looks up, taken from GUIDef.
/// </summary>
public enum GuiID
{
    SelectRoleGUI = GUIDef.GUI_SelectRoleGUI,
    CreateRoleGUI = GUIDef.GUI_CreateRoleGUI,
    BindingAccountGUI = GUIDef.GUI_BindingAccountGUI,
    ChangeRoleNameGUI = GUIDef.GUI_ChangeRoleNameGUI,
    HeroSoulGUI = GUIDef.GUI_HeroSoulGUI,
    TiLiMainGUI = GUIDef.GUI_TiLiMainGUI,
}
