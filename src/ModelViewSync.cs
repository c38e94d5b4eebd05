/*
 * Sets up a model loaded for display in a UI panel rather than in the scene. It names, scales and
 * reshades the model and loops its "daiji1" animation. It then hands the model to the panel that
 * iInGUI selects. A value that matches no case, or a missing panel other than the pet viewer,
 * leaves the model prepared but handed to nothing.
 */
using UnityEngine;

public class ModelViewSync : BornSync
{
    /// <summary>
    /// Matched against fixed GUI ids; 157 is also used as the id of the sub-GUI looked up inside
    /// the full-screen GUI.
    /// </summary>
    public int iInGUI;
    public int iModelId;
    public float fSize;

    public override void OnCharacterLoad(GameObject character)
    {
        if (character == null)
        {
            return;
        }

        character.name = strName;
        Utils.ZoomGameObject(character.transform, fSize);
        Utils.ChangeCharacterSkinShader(character);
        Utils.PlayAniamtion(character, "daiji1", WrapMode.Loop);

        switch (iInGUI)
        {
            case 751:
                {
                    Utils.ChangeSkinColor(character, skinColor);
                    PlayerManager.petManager.SetModelShow(iModelId, character, iInGUI);
                }
                break;
            case 1051:
                {
                    PlayerManager.mountManager.SetModelShow(iModelId, character);
                }
                break;
            case 157:
                {
                    FullScreenGUI gui = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                    OtherPlayerEquipGUI otherPlayerEquipGUI = null;
                    // Nothing is done with the model when either the full-screen GUI or its equip
                    // sub-GUI is not found.
                    if (gui != null)
                    {
                        otherPlayerEquipGUI = (OtherPlayerEquipGUI)gui.GetGUIByID(157);
                        if (otherPlayerEquipGUI != null)
                        {
                            otherPlayerEquipGUI.SetModelToShow(character);
                        }
                    }
                }
                break;
            case 756:
                {
                    PetViwerGUI gui = (PetViwerGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetViwerGUI);

                    // Unlike the other cases, a missing pet viewer GUI destroys the model, and
                    // skin color is applied only when the model will be shown.
                    if (gui != null)
                    {
                        Utils.ChangeSkinColor(character, skinColor);
                        gui.SetModel(character);
                    }
                    else
                    {
                        GameObject.Destroy(character);
                    }
                }
                break;
            case 603:
                {
                    StoreBusinessGUI gui = (StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI);
                    LuckyStoreGUI luckyStoreGUI = null;
                    if (gui != null)
                    {
                        luckyStoreGUI = gui.luckyStoreGUI;
                        if (luckyStoreGUI != null)
                        {
                            luckyStoreGUI.SetModelToShow(character);
                        }
                    }
                }
                break;
        }
    }
}
