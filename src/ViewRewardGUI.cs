/*
 * Shows one Reward in a small popup centred on the screen. Init sizes and centres it from the
 * "ViewRewardGUI" resource, and Open makes it visible. Draw paints the reward's icon, name, count
 * or level requirement and description. Action closes the popup through GUIEvent(0) when a left
 * click lands outside the window. Close frees the resource and drops gdata, which is why Action
 * and Draw test gdata for null first.
 */
using UnityEngine;

public class ViewRewardGUI : IGUI
{   
	private GUIResource guiRes;
	private GuiData gdata;
	private Rect rectCloseWindow;
	private Reward showReward;
	
	public ViewRewardGUI(Reward reward)
	{
		this.showReward = reward;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();		
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_ViewRewardGUI;
		
		guiRes = new GUIResource("ViewRewardGUI", true, 0, 0);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// Example: on a 1280-wide screen a 400-wide window gets x = (1280 - 400) / 2 = 440. The
		// same rectangle is kept as rectCloseWindow for the outside-click test.
		gdata.x = (Screen.width - gdata.width) / 2f;
		gdata.y = (Screen.height - gdata.height) / 2f;
		rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
	}
	
	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou3");
	}
	
	public void Close()
	{
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
	}
	
	public void Action()
	{
		if(gdata == null || !gdata.isShow || !gdata.isFocus)
		{
			return;
		}
		
		Vector2 mouse = Control.inputManager.ScaledScreenMousePosition;
		if(Control.inputManager.GetMouseButtonDown(0))
		{
			// Clicks inside the window are ignored; any left click outside it closes the popup.
			if(!rectCloseWindow.Contains(mouse))
			{
				GUIEvent(0);
				return;
			}
		}
	}
	
	public void Draw()
	{
		if(gdata == null || !gdata.isShow)
		{
			return;
		}
		GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
		
		Window(gdata.id);
		
		GUI.EndGroup();
	}
	
	private void Window(int windowID)
	{
		if(showReward == null)
		{
			return;
		}
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
		GUI.DrawTexture(guiRes.rects[6], CommonTexture2.PropsColorBGSquare[showReward.iQuality]);
		// The reward's own texture wins. Without one, economic rewards (iType 1) fall back to the
		// shared economic icon table, but only for ids from 1 up to one less than the number of
		// economic value names.
		if(showReward.texIcon != null)
		{
			GUI.DrawTexture(guiRes.rects[6], showReward.texIcon);
		}
		else if(showReward.iType == 1 && showReward.id >= 1 && showReward.id < EnumManager.strEnumEconomicValue.Count)
		{
			GUI.DrawTexture(guiRes.rects[6], CommonTexture2.EconomicIcon[showReward.id]);
		}
		// A missing name for an economic reward is filled from the economic value names and
		// written back into the Reward, so later frames skip this lookup.
		if(showReward.iType == 1 && showReward.strName == null && showReward.id < EnumManager.strEnumEconomicValue.Count)
		{
			showReward.strName = EnumManager.strEnumEconomicValue[showReward.id];
		}
		GUI.Label(guiRes.rects[4], showReward.strName, CommonText.str24leftStyles[showReward.iQuality]);
		// The count line is shown for a positive count when the reward is economic or has no level
		// requirement. Otherwise the level line appears, in text colour 7 while the player's level
		// is below the requirement and colour 5 once it is met.
		if(showReward.iNum > 0 && (showReward.iType == 1
			|| showReward.iPlayerLevel == 0))
		{
			GUI.Label(guiRes.rects[1], string.Format("数量：<color={0}>{1}</color>", CommonText.strTextColors[5], showReward.iNum), CommonText.str24leftStyles[16]);
		}
		else if(PlayerManager.player.iLevel < showReward.iPlayerLevel)
		{
			GUI.Label(guiRes.rects[1], string.Format("使用等级：<color={0}>{1}</color>", CommonText.strTextColors[7], showReward.iPlayerLevel), CommonText.str24leftStyles[16]);
		}
		else
		{
			GUI.Label(guiRes.rects[1], string.Format("使用等级：<color={0}>{1}</color>", CommonText.strTextColors[5], showReward.iPlayerLevel), CommonText.str24leftStyles[16]);
		}
		Graphics.DrawTextureWithPixBorder(guiRes.rects[22], guiRes.images[22], 20);
		if(showReward.strDes != null)
		{
			GUI.Label(guiRes.rects[5], showReward.strDes, CommonText.str20upperleftStyles[10]);
		}
		else
		{
			// A reward without a description still shows a placeholder, so the text box is not
			// blank.
			GUI.Label(guiRes.rects[5], "~", CommonText.str20upperleftStyles[10]);
		}
	}
	
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if(!gdata.isFocus)
		{
			return;
		}
		
		if(!Control.inputManager.GetState())
		{
			return;
		}
		
		if(eventType == 0)
		{
			Control.guiManager.CloseGUI(gdata.id);
		}
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
	
	public int CurrentClickButton()
	{
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}
}
