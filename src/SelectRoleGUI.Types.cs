/// <summary>
/// SelectRoleGUI events.
/// </summary>
public enum SelectRoleEventType
{
    /// <summary>
    /// The numbers are the event ids, so renumbering changes what each handler receives.
    /// </summary>
    ShowRoleEvent = 0,      //显示角色
    CreateRoleEvent = 1,    //创建角色
    CancelEvent = 2,
    EnterGameEvent = 3,
    DeleteRoleEvent = 4,
}
