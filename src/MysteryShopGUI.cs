using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 神秘商店: the mystery shop tab inside the parent activity window's child area. The top row
/// shows the display-only goods, the scrolling grid the goods for sale (a buy button each, or
/// 已购买), with the time to the shop's own refresh and the refresh button, which asks before
/// paying (discounted while discountCount refreshes are left). The goods are asked for the first
/// time the tab opens; MysteryShopManager calls UpdateSliderControl when new goods arrive.
/// </summary>
public class MysteryShopGUI : IGUI
{
	const int COLUMNS = 4;

	static MysteryShopGUI instance;

	/// <summary>
	/// The one panel, now shown in mainGUI's child area.
	/// </summary>
	public static MysteryShopGUI Instance(PayActivityMainGUI mainGUI)
	{
		if (instance == null)
		{
			instance = new MysteryShopGUI();
		}
		instance.pam = mainGUI;
		return instance;
	}

	GUIResource guiRes;
	GuiData gdata;
	PayActivityMainGUI pam;
	SliderControl sliderControl;
	float sliderY;
	float sideHeight;

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_MysteryShopGUI;
		guiRes = new GUIResource("MysteryShopGUI", true, 0, 0);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		Rect area = guiRes.rects[7];
		sliderControl = new SliderControl(new Rect(area.x + pam.GetGUIData().x + pam.SonGUIRect.x, area.y + pam.GetGUIData().y + pam.SonGUIRect.y, area.width, area.height),
			Control.inputManager, pam.GetGUIData());
		if (Control.mysteryShopManager.buyItemList == null)
		{
			Control.mysteryShopManager.Init(true, null);
			Control.mysteryShopManager.Refresh(true, 0);
		}
		UpdateSliderControl();
	}

	/// <summary>
	/// The grid's height from the goods for sale, and back to its top.
	/// </summary>
	public void UpdateSliderControl()
	{
		if (guiRes == null)
			return;
		List<ShopItem> items = Control.mysteryShopManager.buyItemList;
		sideHeight = items == null ? 0f : (items.Count + COLUMNS - 1) / COLUMNS * guiRes.rects[8].height;
		sliderControl.SlideToTop();
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
		gdata.isShow = true;
	}

	public void Close()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		sliderControl = null;
		pam = null;
	}

	public void Action()
	{
		if (sliderControl != null && gdata != null && gdata.isFocus)
		{
			sliderY = sliderControl.SliderUpDown(sideHeight, 0f, false);
		}
	}

	public void Draw()
	{
		if (gdata == null || !gdata.isShow || pam == null)
			return;
		GUI.BeginGroup(pam.SonGUIRect);
		ShowArea();
		GUI.EndGroup();
		sliderControl.DrawFlashingArrow(false);
	}

	void ShowArea()
	{
		MysteryShopManager msm = Control.mysteryShopManager;
		Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 10);
		GUI.Label(guiRes.rects[2], MysteryShopManager.desc, CommonText.str20upperleftStyles[10]);
		if (msm.msTimer != null)
		{
			GUI.Label(guiRes.rects[3], "刷新倒计时：" + Utils.TimeFormate(msm.msTimer.GetSurplusTime()), CommonText.str20leftStyles[5]);
		}
		GUI.Label(guiRes.rects[4], string.Format("今日刷新次数：{0}/{1}", MysteryShopManager.curRefreshCount, MysteryShopManager.refreshCount), CommonText.str20leftStyles[10]);

		// 展示物品
		Rect cell = guiRes.rects[6];
		if (msm.showItemList != null)
		{
			for (int i = 0; i < msm.showItemList.Count; i++)
			{
				DrawItem(new Rect(guiRes.rects[5].x + i * cell.width * 1.25f, guiRes.rects[5].y, cell.width, cell.height), msm.showItemList[i]);
			}
		}

		// 出售物品
		if (msm.buyItemList != null)
		{
			Rect unit = guiRes.rects[8];
			GUI.BeginGroup(guiRes.rects[7]);
			GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[7].width, Mathf.Max(sideHeight, guiRes.rects[7].height)));
			for (int i = 0; i < msm.buyItemList.Count; i++)
			{
				ShopItem item = msm.buyItemList[i];
				Vector2 o = new Vector2(i % COLUMNS * unit.width, i / COLUMNS * unit.height);
				Graphics.DrawTextureWithPixBorder(new Rect(o.x, o.y, unit.width, unit.height), guiRes.images[8], 10);
				DrawItem(Utils.OffsetRect(guiRes.rects[9], o.x, o.y), item);
				GUI.Label(Utils.OffsetRect(guiRes.rects[10], o.x, o.y), item.strName, CommonText.str18leftStyles[item.quality]);
				GUI.Label(Utils.OffsetRect(guiRes.rects[11], o.x, o.y), CostString(item.costType, item.costCount), CommonText.str18leftStyles[5]);
				if (item.buyFlag == 1)
				{
					MyGUI.Button(Utils.OffsetRect(guiRes.rects[12], o.x, o.y), "已购买", CommonStyle.buttonGrayStyle);
				}
				else if (MyGUI.Button(Utils.OffsetRect(guiRes.rects[12], o.x, o.y), "购买", CommonStyle.buttonStyle35) && sliderControl.IsClick)
				{
					GUIEvent(item.id);
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
		}

		GUI.Label(guiRes.rects[14], "刷新消耗：" + RefreshCost(), CommonText.str20leftStyles[10]);
		if (MyGUI.Button(guiRes.rects[13], "刷新", CommonStyle.buttonStyle))
		{
			GUIEvent(0);
		}
	}

	void DrawItem(Rect rect, ShopItem item)
	{
		GUI.DrawTexture(rect, CommonTexture2.PropsColorBGSquare[item.quality]);
		if (item.propsTexture != null)
		{
			GUI.DrawTexture(rect, item.propsTexture);
		}
		if (item.count > 1)
		{
			GUI.Label(rect, item.count.ToString(), CommonText.str16lowerrightStyles[0]);
		}
	}

	static string CostString(byte type, int count)
	{
		string name;
		EnumManager.strEnumEconomicValue.TryGetValue(type, out name);
		return count + name;
	}

	/// <summary>
	/// 0 asks before a paid refresh; any other value buys the goods with that id.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
			return;
		Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
		if (eventType == 0)
		{
			Control.guiManager.OpenGUI(new QuestionGUI("是否花费" + RefreshCost() + "刷新商品？", new MysteryShopQuestion(1)));
		}
		else
		{
			Control.mysteryShopManager.BuyItem(true, eventType, null);
		}
	}

	/// <summary>
	/// The first discountCount refreshes of the day cost the discounted price.
	/// </summary>
	static string RefreshCost()
	{
		return MysteryShopManager.curRefreshCount < MysteryShopManager.discountCount
			? CostString(MysteryShopManager.discountCostType, MysteryShopManager.discountCostCount)
			: CostString(MysteryShopManager.costType, MysteryShopManager.costCount);
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if (sliderControl != null)
		{
			sliderControl.SetFoucs(ok);
		}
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
