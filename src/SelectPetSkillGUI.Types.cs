/// <summary>
/// SelectPetSkillGUI events.
/// </summary>
public enum PetEventType
{
    CloseEvent = 0,
    CompleteEvent = 1,
    ClickSkillEvent = 2,
    ExtendIDEvent = 3,
}
