using UnityEngine;

/// <summary>
/// Confirm handler for paying to flip a card. OK compares the player's balance in the chosen
/// currency with the price. It then either reports the shortfall or sends the flip request for the
/// card index.
/// </summary>
public class PayForFlopCardQuestion: IGUIEvent
{
    private byte iIndex = 0;
    private EnumManager.EnumEconomicValue payType = EnumManager.EnumEconomicValue.Diamond;  //支付的方式
    private int payValue = 0;

    public PayForFlopCardQuestion(byte type, int ingot, byte index)
	{
        // The byte is cast straight to the currency enum with no range check.
        payType = (EnumManager.EnumEconomicValue) type;
        payValue = ingot;
        iIndex = index;
	}

    public void ProcessOK()
    {
        // An equal balance passes the check; for example, a price of 50 with 50 on hand sends the
        // flip.
        if (payValue > PlayerManager.player.GetEconomicValue(payType))
        {
            Control.guiManager.CloseGUI();

            // A diamond shortfall goes to the player manager's handler. Any other currency shows a
            // generic two-second tip.
            if (payType == EnumManager.EnumEconomicValue.Diamond)
            {
                Control.playerManager.HandleDiamondNotEnough();
            }
            else
            {
                TipsInfoGUI gui = new TipsInfoGUI(2f, "需求数值不足!", false);
                Control.guiManager.OpenGUI(gui);
            }
            return;
        }


        // The flip request is sent with its second argument fixed at 1.
        FubenManager.HandleFlop(true, 1, iIndex);       
        Control.guiManager.CloseGUI(); 
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();       
    }
}
