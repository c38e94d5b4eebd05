using UnityEngine;

/// <summary>
/// Confirm handler for pet actions. The constructor takes a number, the action, and whether the
/// needed item is on hand. OK shows a tip when the item is lacking. Otherwise it resets aptitude,
/// releases the pet, tracks an NPC or opens the pet store. On every path the question window is
/// closed afterward.
/// </summary>
public class PetActionQuestion : IGUIEvent
{
    /// <summary>
    /// This is a pet id for reset and release, where it is cast to short, and an NPC id for
    /// EGotoNpc.
    /// </summary>
    private int currGuid = -1;
    private PetAction actionType = PetAction.EResetAttribute;
    private bool isCanDo = false;
	//isCanDo一般指的是放生或重置宠物的道具NumById是否足够的信息，比较前要先判断是否已拥有至少一件该道具。
	public PetActionQuestion(int guid,PetAction type,bool canDo)
	{
        currGuid = guid;
        actionType = type;
        isCanDo = canDo;
	}
	
    public void ProcessOK()
    {
        // The item check applies to every action, including the two travel actions.
        if (!isCanDo)
        {
            TipsInfoGUI gui = new TipsInfoGUI(2f, "没有所需道具", false);
            Control.guiManager.OpenGUI(gui);
        }
        else
        {
            switch (actionType)
            {
                case PetAction.EResetAttribute:
                    {
                        PlayerManager.petManager.HandleResetAptitude(true, (short)currGuid);
                    }
                    break;
                case PetAction.ERelease:
                    {
                        PlayerManager.petManager.HandleRealesePet(true, (short)currGuid);
                    }
                    break;
                case PetAction.EGotoNpc:
                    {
                        // The pet window closes before tracking starts.
                        Control.guiManager.CloseGUI(GUIDef.GUI_PetGUI);
                        Control.npcManager.TrackNPC(currGuid, true);
                    }
                    break;
                case PetAction.EGotoShop:
                    {
                        // Closes the top window before opening the pet store.
                        Control.guiManager.CloseGUI();
                        Control.guiManager.OpenGUI(new StoreBusinessGUI(BusinessManager.EnumStoreType.ChongWu));
                    }
                    break;
            }
        }
        // Runs on every path and closes the dialog by its id, so a tip or a store opened above it
        // stays open (after EGotoShop the dialog is already closed and nothing is found).
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
