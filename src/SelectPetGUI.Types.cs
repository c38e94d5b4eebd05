/// <summary>
/// SelectPetGUI button events.
/// </summary>
public enum GUIButtonClick
{
    Cancle = 0,
    SelectPet = 1,
    SelectOneOfPets = 2,
    DesSkill = 3,
}
