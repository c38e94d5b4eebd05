/*
 * Builds and releases the IMGUI button styles shared by the game's screens, each held in a public
 * static GUIStyle field. A field's loader, given true, creates a new GUIStyle. It fills the
 * resting (normal), pressed (active) and, for toggle-like buttons, selected (onNormal) backgrounds
 * with textures fetched by Resources.Load under UI/, and takes text colors, font and size from
 * CommonText and CommonFont. Given false, it sets the field to null. Load passes one flag to every
 * loader, so one call builds or drops the whole set. CommonText and CommonFont are read only while
 * building, so the styles keep whatever those held at the moment of Load(true).
 */
using UnityEngine;
public class CommonStyle
{
	//公共样式
	public static GUIStyle buttonStyle;//绿按钮正常样式
	/// <summary>
	/// Built by LoadButtonGrayStyle with the same text colors, alignment and Size24 as buttonStyle,
	/// so switching a button between the two fields changes only its textures.
	/// </summary>
	public static GUIStyle buttonGrayStyle;//灰按钮正常样式
	public static GUIStyle buttonStyle2;//橙按钮正常样式
	/// <summary>
	/// buttonStyle2, buttonStyle2Gray and buttonStyle2Orange share one text setup (colors 0 and 12,
	/// Size24, centered) and differ only in their texture pairs, so they can be swapped freely on
	/// the same button.
	/// </summary>
	public static GUIStyle buttonStyle2Gray;//灰按钮正常样式
	public static GUIStyle buttonStyle2Orange;//橙按钮正常样式
	
	//临时选项按钮
	public static GUIStyle selectionGridDownStyle;//选项卡按钮正常样式下
	/// <summary>
	/// Down and Up share the unselected texture ui_xuanxiangka_up and differ only in their
	/// selected/pressed image. The Right style has its own texture for both. All three use Size22
	/// text.
	/// </summary>
	public static GUIStyle selectionGridUpStyle;//选项卡按钮正常样式上
	public static GUIStyle selectionGridRightStyle;//选项卡按钮正常样式右
	
	//永久选项按钮
	public static GUIStyle buttonStyle3;//绿按钮选项样式
	/// <summary>
	/// Built by LoadButtonStyle50: color index 0 when unselected and 10 when selected or pressed,
	/// the opposite of the pairing used by buttonStyle3.
	/// </summary>
	public static GUIStyle buttonStyle50;// 像菜单条的作用， 子类拥有不同的菜单topbar
	
	public static GUIStyle buttonStyle4;//绿按钮箭头样式
	public static GUIStyle buttonStyle4Gray;//灰箭头样式
	public static GUIStyle buttonStyle5;//绿按钮无箭头样式
	public static GUIStyle buttonStyle7;//棕按钮选项样式
	public static GUIStyle buttonStyle8;//红按钮箭头样式
	public static GUIStyle buttonStyle9;//棕色按钮字号24
	public static GUIStyle buttonStyle10;//红按钮选项样式
	public static GUIStyle buttonStyle11;//勇士详细信息综合评分
	public static GUIStyle buttonStyle12;//活动介绍标题
	public static GUIStyle buttonStyle13;//活动绿按钮 分享
	public static GUIStyle buttonStyle16;//红色选项字号24
	public static GUIStyle buttonStyle17;//绿按钮箭头样式
	public static GUIStyle buttonStyle18;//绿色选项字号24
	public static GUIStyle buttonStyle19;//黑色字号24
	/// <summary>
	/// Has backgrounds only; no text color, font, size or alignment is assigned, so any label text
	/// drawn with it uses GUIStyle defaults.
	/// </summary>
	public static GUIStyle buttonStyle20;//无文字按钮样式
	public static GUIStyle buttonStyle21;//切换按钮样式
	public static GUIStyle buttonStyle23;//字号20灰色
	public static GUIStyle buttonStyle24;//灰色箭头按钮文字24号
	public static GUIStyle buttonStyle24Gray;//灰色箭头按钮文字24号
	public static GUIStyle buttonStyle25;//文字22号安卓
	public static GUIStyle buttonStyle26;// 文字为22号置灰 
	public static GUIStyle buttonStyle30;//左36选项卡
	public static GUIStyle buttonStyle31;//左29，选项字体16号
	public static GUIStyle buttonStyle32;//25文字
	public static GUIStyle buttonStyle34;//紫色圆框s
	public static GUIStyle buttonStyle35;//橙框
	public static GUIStyle buttonStyle36;//红色24号ios； 绿色24号安卓
	public static GUIStyle buttonStyle40;//选项卡蓝框，勇士详细信息 -> 兵力信息
	public static GUIStyle buttonStyle41;//几个大按钮
	public static GUIStyle buttonStyle60;//副本在完成后的掉落面板的返回按钮
	//特殊样式
	public static GUIStyle doubtButtonStyle;//红色问号按钮
	public static GUIStyle searchButtonStyle;//搜索按钮
	public static GUIStyle modifyNameStyle;//改名按钮样式
	/// <summary>
	/// Has resting and pressed backgrounds only, with no text settings, like the other image-only
	/// styles declared next to it.
	/// </summary>
	public static GUIStyle returnButtonStyle;//原本使用红色关闭按钮，用返回按钮代替

	public static GUIStyle leftPageButtonStyle;//叛军左滑页面按钮
	public static GUIStyle rightPageButtonStyle;//叛军右滑页面按钮
	public static GUIStyle leftPageBtnSmallStyle;//小的滑动按钮
	public static GUIStyle rightPageBtnSmallStyle;//小的滑动按钮
	public static GUIStyle downButtonStyle;//关闭层次
	/// <summary>
	/// Has no resting background; its frame texture appears only when pressed or selected (see
	/// LoadRectEmptyButtonStyle).
	/// </summary>
	public static GUIStyle rectEmptyButtonStyle;//方框空按钮式样
	public static GUIStyle circleEmptyButtonStyle;//圆框空按钮式样
	public static GUIStyle rechargeBtnStyle;//充值按钮样式
	public static GUIStyle vipBtnStyle;//偶遇，vip按钮样式
	//战斗界面样式
	public static GUIStyle fightGUIBtnStyle1;//正常	
	public static GUIStyle fightGUIBtnStyle2;//箭头适用
	public static GUIStyle fightGUIBtnStyle3;//大号
	public static GUIStyle fightGUIBtnStyle4;//战斗按钮
	public static GUIStyle fightGUIBtnStyle5;
	public static GUIStyle fightGUIBtnStyle6;//动物帽子适用
	public static GUIStyle fightGUIBtnStyle7;//红色任务方框
	public static GUIStyle fightGUIBtnStyle8;//血瓶按钮小
	public static GUIStyle fightGUIBtnStyle9;//金铃按钮小
	//公共的窗口组建
	public static GUIStyle addButtonCircleStyle;//加号，圆框按钮
	public static GUIStyle reduceButtonCircleStyle;//减号，圆框按钮
	public static GUIStyle addButtonRectStyle;//加号，方框按钮
	public static GUIStyle reduceButtonRectStyle;//减号，方框按钮
	public static GUIStyle addButtonRect2Style;//加号，方框按钮
	public static GUIStyle reduceButtonRect2Style;//减号，方框按钮
	
	/// <summary>
	/// Carries only border insets scaled by Utils.scaleX and no background texture of its own.
	/// </summary>
	public static GUIStyle borderStyle;
	/// <summary>
	/// Its top and bottom insets scale with Utils.scaleX; the left and right insets are zero.
	/// </summary>
	public static GUIStyle sliderBarStyle;//滑动条
	
	/// <summary>
	///  加载/卸载 绿按钮初始样式
	///  
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>	
	public static void LoadButtonStyle(bool isLoad)
	{
		// Each call with true allocates a new GUIStyle and replaces the field. Code that stored
		// the previous reference keeps drawing with that older instance.
		if(isLoad)
		{
			buttonStyle = new GUIStyle();
			// Resting text uses color index 0 and pressed text uses index 12. Most of the
			// text-bearing loaders below use the same pair; the exceptions set their own indices.
			buttonStyle.normal.textColor = CommonText.textColors[0];
			// Resources.Load returns null when no Texture2D exists at the path, and the cast keeps
			// it null. That state is then drawn without a background instead of failing here.
			buttonStyle.normal.background = (Texture2D)Resources.Load("UI/ui_anniu_up", typeof(Texture2D));		
			buttonStyle.active.textColor = CommonText.textColors[12];
			buttonStyle.active.background = (Texture2D)Resources.Load("UI/ui_anniu_down", typeof(Texture2D));
			buttonStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			// Font and size are stored in the style now. If CommonFont changes later, a style that
			// is already built keeps the old values until its loader runs with true again.
			buttonStyle.font = CommonFont.commonFont;
			buttonStyle.fontSize = CommonFont.Size24;//默认
		}
		else
		{
			// Only the reference is dropped. Nothing in this class unloads the textures fetched
			// above.
			buttonStyle = null;
		}
	}
	
	/// <summary>
	/// Mirrors LoadButtonStyle setting for setting; only the two texture paths differ, pointing at
	/// the grayed images.
	/// </summary>
	public static void LoadButtonGrayStyle(bool isLoad)
	{
		if(isLoad)
		{
			buttonGrayStyle = new GUIStyle();
			buttonGrayStyle.normal.textColor = CommonText.textColors[0];
			buttonGrayStyle.normal.background = (Texture2D)Resources.Load("UI/ui_anniu1hui_up", typeof(Texture2D));		
			buttonGrayStyle.active.textColor = CommonText.textColors[12];
			buttonGrayStyle.active.background = (Texture2D)Resources.Load("UI/ui_anniu1hui_down", typeof(Texture2D));
			buttonGrayStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonGrayStyle.font = CommonFont.commonFont;
			buttonGrayStyle.fontSize = CommonFont.Size24;//默认
		}
		else
		{
			buttonGrayStyle = null;
		}
	}
	
	/// <summary>
	/// 加载/卸载 橙按钮初始样式
	/// 
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>
	public static void LoadButtonStyle2(bool isLoad)
	{
		// Same colors, alignment and Size24 as LoadButtonStyle, with the ui_anniu2up /
		// ui_anniu2down texture pair.
		if(isLoad)
		{
			buttonStyle2 = new GUIStyle();
			buttonStyle2.normal.textColor = CommonText.textColors[0];
			buttonStyle2.normal.background = (Texture2D)Resources.Load("UI/ui_anniu2up", typeof(Texture2D));		
			buttonStyle2.active.textColor = CommonText.textColors[12];
			buttonStyle2.active.background = (Texture2D)Resources.Load("UI/ui_anniu2down", typeof(Texture2D));
			buttonStyle2.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle2.font = CommonFont.commonFont;
			buttonStyle2.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle2 = null;
		}
	}
	
	/// <summary>
	/// Grayed twin of buttonStyle2: identical text settings, only the ui_anniu2hui textures differ.
	/// </summary>
	public static void LoadButtonStyle2Gray(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle2Gray = new GUIStyle();
			buttonStyle2Gray.normal.textColor = CommonText.textColors[0];
			buttonStyle2Gray.normal.background = (Texture2D)Resources.Load("UI/ui_anniu2hui_up", typeof(Texture2D));		
			buttonStyle2Gray.active.textColor = CommonText.textColors[12];
			buttonStyle2Gray.active.background = (Texture2D)Resources.Load("UI/ui_anniu2hui_down", typeof(Texture2D));
			buttonStyle2Gray.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle2Gray.font = CommonFont.commonFont;
			buttonStyle2Gray.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle2Gray = null;
		}
	}

	/// <summary>
	/// A third skin for the buttonStyle2 layout. Again only the texture pair changes, so the text
	/// metrics match the other two.
	/// </summary>
	public static void LoadButtonStyle2Orange(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle2Orange = new GUIStyle();
			buttonStyle2Orange.normal.textColor = CommonText.textColors[0];
			buttonStyle2Orange.normal.background = (Texture2D)Resources.Load("UI/ui_anniu2cheng_up", typeof(Texture2D));		
			buttonStyle2Orange.active.textColor = CommonText.textColors[12];
			buttonStyle2Orange.active.background = (Texture2D)Resources.Load("UI/ui_anniu2cheng_down", typeof(Texture2D));
			buttonStyle2Orange.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle2Orange.font = CommonFont.commonFont;
			buttonStyle2Orange.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle2Orange = null;
		}
	}
	/// <summary>
	/// 加载/卸载 选项卡绿按钮初始样式 向左凸起
	/// 
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>
	public static void LoadSelectionGridDownStyle(bool isLoad)
	{
		// GUI.Toolbar, GUI.SelectionGrid and GUI.Toggle draw onNormal for the selected entry. Here
		// the selected tab shows ui_xuanxiangkaxia_down with color 0, and unselected tabs show
		// color 10.
		if(isLoad)
		{
			selectionGridDownStyle = new GUIStyle();
			selectionGridDownStyle.normal.textColor = CommonText.textColors[10];
			selectionGridDownStyle.normal.background = (Texture2D)Resources.Load("UI/ui_xuanxiangka_up", typeof(Texture2D));		
			selectionGridDownStyle.onNormal.textColor = CommonText.textColors[0];
			selectionGridDownStyle.onNormal.background = (Texture2D)Resources.Load("UI/ui_xuanxiangkaxia_down", typeof(Texture2D));	
			// Active copies the onNormal texture and color, so holding an unselected tab already
			// looks like it is selected.
			selectionGridDownStyle.active.textColor = CommonText.textColors[0];
			selectionGridDownStyle.active.background = (Texture2D)Resources.Load("UI/ui_xuanxiangkaxia_down", typeof(Texture2D));
			selectionGridDownStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			selectionGridDownStyle.font = CommonFont.commonFont;
			// Tabs use Size22, not the Size24 set on buttonStyle, so labels in tab rows are drawn
			// smaller than plain buttons.
			selectionGridDownStyle.fontSize = CommonFont.Size22;
		}
		else
		{
			selectionGridDownStyle = null;
		}	
	}
	/// <summary>
	/// 加载/卸载 选项卡绿按钮初始样式 向下凸起
	/// 
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>	
	public static void LoadSelectionGridUpStyle(bool isLoad)
	{
		// Same as the Down tab, except that the selected and pressed states both load
		// ui_xuanxiangkashang_down.
		if(isLoad)
		{
			selectionGridUpStyle = new GUIStyle();
			selectionGridUpStyle.normal.textColor = CommonText.textColors[10];
			selectionGridUpStyle.normal.background = (Texture2D)Resources.Load("UI/ui_xuanxiangka_up", typeof(Texture2D));		
			selectionGridUpStyle.onNormal.textColor = CommonText.textColors[0];
			// onNormal and active each call Resources.Load on the same path. Both therefore refer
			// to whatever asset is stored at that path.
			selectionGridUpStyle.onNormal.background = (Texture2D)Resources.Load("UI/ui_xuanxiangkashang_down", typeof(Texture2D));	
			selectionGridUpStyle.active.textColor = CommonText.textColors[0];
			selectionGridUpStyle.active.background = (Texture2D)Resources.Load("UI/ui_xuanxiangkashang_down", typeof(Texture2D));
			selectionGridUpStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			selectionGridUpStyle.font = CommonFont.commonFont;
			selectionGridUpStyle.fontSize = CommonFont.Size22;
		}
		else
		{
			selectionGridUpStyle = null;
		}
	}
	/// <summary>
	/// 加载/卸载 选项卡绿按钮初始样式 向右凸起
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>
	public static void LoadSelectionGridRightStyle(bool isLoad)
	{
		// Unlike the Up and Down tabs, the unselected state also has its own texture
		// (ui_youanniu_up) instead of sharing ui_xuanxiangka_up.
		if(isLoad)
		{
			selectionGridRightStyle = new GUIStyle();
			selectionGridRightStyle.normal.textColor = CommonText.textColors[10];
			selectionGridRightStyle.normal.background = (Texture2D)Resources.Load("UI/ui_youanniu_up", typeof(Texture2D));		
			selectionGridRightStyle.onNormal.textColor = CommonText.textColors[0];
			selectionGridRightStyle.onNormal.background = (Texture2D)Resources.Load("UI/ui_youanniu_down", typeof(Texture2D));	
			selectionGridRightStyle.active.textColor = CommonText.textColors[0];
			selectionGridRightStyle.active.background = (Texture2D)Resources.Load("UI/ui_youanniu_down", typeof(Texture2D));
			selectionGridRightStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			selectionGridRightStyle.font = CommonFont.commonFont;
			selectionGridRightStyle.fontSize = CommonFont.Size22;
		}
		else
		{
			selectionGridRightStyle = null;
		}
	}

	/// <summary>
	/// Three-state toggle: unselected text uses color index 12, and selected or pressed text uses
	/// index 0. This reverses the plain-button pairing, so the chosen entry's label contrasts with
	/// the rest.
	/// </summary>
	public static void LoadButtonStyle3(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle3 = new GUIStyle();
			buttonStyle3.normal.textColor = CommonText.textColors[12];
			buttonStyle3.normal.background = (Texture2D)Resources.Load("UI/ui_anniu3_up", typeof(Texture2D));	
			buttonStyle3.onNormal.textColor = CommonText.textColors[0];
			buttonStyle3.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu3_down", typeof(Texture2D));			
			// Pressed matches selected in both texture and color, so feedback on press is the same
			// look the entry keeps once chosen.
			buttonStyle3.active.textColor = CommonText.textColors[0];
			buttonStyle3.active.background = (Texture2D)Resources.Load("UI/ui_anniu3_down", typeof(Texture2D));
			buttonStyle3.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle3.font = CommonFont.commonFont;
			buttonStyle3.fontSize = CommonFont.Size22;
		}
		else
		{
			buttonStyle3 = null;
		}
		
	}
	
	/// <summary>
	/// Same three-state layout and Size22 as buttonStyle3, but with color 0 at rest and color 10
	/// when selected or pressed.
	/// </summary>
	public static void LoadButtonStyle50(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle50 = new GUIStyle();
			buttonStyle50.normal.textColor = CommonText.textColors[0];
			buttonStyle50.normal.background = (Texture2D)Resources.Load("UI/ui_anniu50_up", typeof(Texture2D));	
			buttonStyle50.onNormal.textColor = CommonText.textColors[10];
			buttonStyle50.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu50_down", typeof(Texture2D));			
			buttonStyle50.active.textColor = CommonText.textColors[10];
			buttonStyle50.active.background = (Texture2D)Resources.Load("UI/ui_anniu50_down", typeof(Texture2D));
			buttonStyle50.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle50.font = CommonFont.commonFont;
			buttonStyle50.fontSize = CommonFont.Size22;
		}
		else
		{
			buttonStyle50 = null;
		}
	}
	
	/// <summary>
	/// Plain push-button with only resting and pressed states; no onNormal is set here. The
	/// selection-aware styles in this class are the ones that assign onNormal.
	/// </summary>
	public static void LoadButtonStyle4(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle4 = new GUIStyle();
			buttonStyle4.normal.textColor = CommonText.textColors[0];
			buttonStyle4.normal.background = (Texture2D)Resources.Load("UI/ui_anniu4_up", typeof(Texture2D));		
			buttonStyle4.active.textColor = CommonText.textColors[12];
			buttonStyle4.active.background = (Texture2D)Resources.Load("UI/ui_anniu4_down", typeof(Texture2D));
			buttonStyle4.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle4.font = CommonFont.commonFont;
			buttonStyle4.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle4 = null;
		}
	}
	
	/// <summary>
	/// Grayed texture pair with the same colors (0 at rest, 12 pressed) and Size24 as buttonStyle4.
	/// </summary>
	public static void LoadButtonStyle4Gray(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle4Gray = new GUIStyle();
			buttonStyle4Gray.normal.textColor = CommonText.textColors[0];
			buttonStyle4Gray.normal.background = (Texture2D)Resources.Load("UI/ui_anniu4hui_up", typeof(Texture2D));		
			buttonStyle4Gray.active.textColor = CommonText.textColors[12];
			buttonStyle4Gray.active.background = (Texture2D)Resources.Load("UI/ui_anniu4hui_down", typeof(Texture2D));
			buttonStyle4Gray.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle4Gray.font = CommonFont.commonFont;
			buttonStyle4Gray.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle4Gray = null;
		}
	}
	
	/// <summary>
	/// Two-state push-button, built like buttonStyle4 with the ui_anniu5 texture pair and Size24
	/// text.
	/// </summary>
	public static void LoadButtonStyle5(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle5 = new GUIStyle();
			buttonStyle5.normal.textColor = CommonText.textColors[0];
			buttonStyle5.normal.background = (Texture2D)Resources.Load("UI/ui_anniu5_up", typeof(Texture2D));		
			buttonStyle5.active.textColor = CommonText.textColors[12];
			buttonStyle5.active.background = (Texture2D)Resources.Load("UI/ui_anniu5_down", typeof(Texture2D));
			buttonStyle5.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle5.font = CommonFont.commonFont;
			buttonStyle5.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle5 = null;
		}		
	}
	
	/// <summary>
	/// Also defines onNormal, reusing the ui_anniu7_down texture and color 12. In a Toggle or
	/// SelectionGrid, the selected entry therefore looks exactly like a held one.
	/// </summary>
	public static void LoadButtonStyle7(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle7 = new GUIStyle();
			buttonStyle7.normal.textColor = CommonText.textColors[0];
			buttonStyle7.normal.background = (Texture2D)Resources.Load("UI/ui_anniu7_up", typeof(Texture2D));	
			buttonStyle7.active.textColor = CommonText.textColors[12];
			buttonStyle7.active.background = (Texture2D)Resources.Load("UI/ui_anniu7_down", typeof(Texture2D));
			// The order of the active and onNormal assignments has no effect; each state is an
			// independent part of the GUIStyle.
			buttonStyle7.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu7_down", typeof(Texture2D));
			buttonStyle7.onNormal.textColor = CommonText.textColors[12];
			buttonStyle7.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle7.font = CommonFont.commonFont;
			buttonStyle7.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle7 = null;
		}
	}
	
	/// <summary>
	/// Two-state push-button on the ui_anniu8 textures, colors 0 and 12, Size24.
	/// </summary>
	public static void LoadButtonStyle8(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle8 = new GUIStyle();
			buttonStyle8.normal.textColor = CommonText.textColors[0];
			buttonStyle8.normal.background = (Texture2D)Resources.Load("UI/ui_anniu8_up", typeof(Texture2D));		
			buttonStyle8.active.textColor = CommonText.textColors[12];
			buttonStyle8.active.background = (Texture2D)Resources.Load("UI/ui_anniu8_down", typeof(Texture2D));
			buttonStyle8.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle8.font = CommonFont.commonFont;
			buttonStyle8.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle8 = null;
		}
	}
	
	/// <summary>
	/// Two-state push-button on the ui_anniu9 textures, colors 0 and 12, Size24.
	/// </summary>
	public static void LoadButtonStyle9(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle9 = new GUIStyle();
			buttonStyle9.normal.textColor = CommonText.textColors[0];
			buttonStyle9.normal.background = (Texture2D)Resources.Load("UI/ui_anniu9_up", typeof(Texture2D));		
			buttonStyle9.active.textColor = CommonText.textColors[12];
			buttonStyle9.active.background = (Texture2D)Resources.Load("UI/ui_anniu9_down", typeof(Texture2D));
			buttonStyle9.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle9.font = CommonFont.commonFont;
			buttonStyle9.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle9 = null;
		}
	}

	/// <summary>
	/// Same three-state pattern as buttonStyle7: selected and pressed share ui_anniu10_down and
	/// color 12.
	/// </summary>
	public static void LoadButtonStyle10(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle10 = new GUIStyle();
			buttonStyle10.normal.textColor = CommonText.textColors[0];
			buttonStyle10.normal.background = (Texture2D)Resources.Load("UI/ui_anniu10_up", typeof(Texture2D));	
			buttonStyle10.active.textColor = CommonText.textColors[12];
			buttonStyle10.active.background = (Texture2D)Resources.Load("UI/ui_anniu10_down", typeof(Texture2D));
			buttonStyle10.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu10_down", typeof(Texture2D));
			buttonStyle10.onNormal.textColor = CommonText.textColors[12];
			buttonStyle10.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle10.font = CommonFont.commonFont;
			buttonStyle10.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle10 = null;
		}
	}
	
	/// <summary>
	/// Two-state push-button like buttonStyle4, but with Size22 text.
	/// </summary>
	public static void LoadButtonStyle11(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle11 = new GUIStyle();
			buttonStyle11.normal.textColor = CommonText.textColors[0];
			buttonStyle11.normal.background = (Texture2D)Resources.Load("UI/ui_anniu11_up", typeof(Texture2D));		
			buttonStyle11.active.textColor = CommonText.textColors[12];
			buttonStyle11.active.background = (Texture2D)Resources.Load("UI/ui_anniu11_down", typeof(Texture2D));
			buttonStyle11.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle11.font = CommonFont.commonFont;
			buttonStyle11.fontSize = CommonFont.Size22;
		}
		else
		{
			buttonStyle11 = null;
		}
	}

	/// <summary>
	/// Two-state push-button on the ui_anniu_12up / ui_anniu_12down pair, Size24.
	/// </summary>
	public static void LoadButtonStyle12(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle12 = new GUIStyle();
			buttonStyle12.normal.textColor = CommonText.textColors[0];
			buttonStyle12.normal.background = (Texture2D)Resources.Load("UI/ui_anniu_12up", typeof(Texture2D));		
			buttonStyle12.active.textColor = CommonText.textColors[12];
			buttonStyle12.active.background = (Texture2D)Resources.Load("UI/ui_anniu_12down", typeof(Texture2D));
			buttonStyle12.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle12.font = CommonFont.commonFont;
			buttonStyle12.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle12 = null;
		}
	}

	/// <summary>
	/// Both the resting and pressed states load ui_anniu_13up, so a press changes only the text
	/// color, from index 0 to 12. Its Size26 text is the largest set anywhere in this class.
	/// </summary>
	public static void LoadButtonStyle13(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle13 = new GUIStyle();
			buttonStyle13.normal.textColor = CommonText.textColors[0];
			buttonStyle13.normal.background = (Texture2D)Resources.Load("UI/ui_anniu_13up", typeof(Texture2D));		
			buttonStyle13.active.textColor = CommonText.textColors[12];
			buttonStyle13.active.background = (Texture2D)Resources.Load("UI/ui_anniu_13up", typeof(Texture2D));
			buttonStyle13.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle13.font = CommonFont.commonFont;
			buttonStyle13.fontSize = CommonFont.Size26;
		}
		else
		{
			buttonStyle13 = null;
		}
	}

	/// <summary>
	/// Three-state style: selected and pressed share ui_anniu16_down and color 12, while the
	/// resting state shows ui_anniu16_up with color 0.
	/// </summary>
	public static void LoadButtonStyle16(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle16 = new GUIStyle();
			buttonStyle16.normal.textColor = CommonText.textColors[0];
			buttonStyle16.normal.background = (Texture2D)Resources.Load("UI/ui_anniu16_up", typeof(Texture2D));		
			buttonStyle16.onNormal.textColor = CommonText.textColors[12];
			buttonStyle16.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu16_down", typeof(Texture2D));		
			buttonStyle16.active.textColor = CommonText.textColors[12];
			buttonStyle16.active.background = (Texture2D)Resources.Load("UI/ui_anniu16_down", typeof(Texture2D));
			buttonStyle16.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle16.font = CommonFont.commonFont;
			buttonStyle16.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle16 = null;
		}
	}
	
	/// <summary>
	/// Two-state push-button on the ui_anniu17 textures, colors 0 and 12, Size24.
	/// </summary>
	public static void LoadButtonStyle17(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle17 = new GUIStyle();
			buttonStyle17.normal.textColor = CommonText.textColors[0];
			buttonStyle17.normal.background = (Texture2D)Resources.Load("UI/ui_anniu17_up", typeof(Texture2D));		
			buttonStyle17.active.textColor = CommonText.textColors[12];
			buttonStyle17.active.background = (Texture2D)Resources.Load("UI/ui_anniu17_down", typeof(Texture2D));
			buttonStyle17.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle17.font = CommonFont.commonFont;
			buttonStyle17.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle17 = null;
		}		
	}
	
	/// <summary>
	/// Two-state push-button on the ui_anniu18 textures, colors 0 and 12, Size24.
	/// </summary>
	public static void LoadButtonStyle18(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle18 = new GUIStyle();
			buttonStyle18.normal.textColor = CommonText.textColors[0];
			buttonStyle18.normal.background = (Texture2D)Resources.Load("UI/ui_anniu18_up", typeof(Texture2D));
			buttonStyle18.active.textColor = CommonText.textColors[12];
			buttonStyle18.active.background = (Texture2D)Resources.Load("UI/ui_anniu18_down", typeof(Texture2D));
			buttonStyle18.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle18.font = CommonFont.commonFont;
			buttonStyle18.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle18 = null;
		}		
	}
	
	/// <summary>
	/// Uses color index 1 for both resting and pressed text, so the label keeps one color and only
	/// the background swaps on press.
	/// </summary>
	public static void LoadButtonStyle19(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle19 = new GUIStyle();
			buttonStyle19.normal.textColor = CommonText.textColors[1];
			buttonStyle19.normal.background = (Texture2D)Resources.Load("UI/ui_anniu19_up", typeof(Texture2D));
			buttonStyle19.active.textColor = CommonText.textColors[1];
			buttonStyle19.active.background = (Texture2D)Resources.Load("UI/ui_anniu19_down", typeof(Texture2D));
			buttonStyle19.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle19.font = CommonFont.commonFont;
			buttonStyle19.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle19 = null;
		}		
	}
	
	/// <summary>
	/// Background-only: no text color, font, size or alignment is set. A label passed with this
	/// style falls back to GUIStyle defaults, including upper-left alignment.
	/// </summary>
	public static void LoadButtonStyle20(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle20 = new GUIStyle();
			buttonStyle20.normal.background = (Texture2D)Resources.Load("UI/ui_anniu20_up", typeof(Texture2D));	
			buttonStyle20.active.background = (Texture2D)Resources.Load("UI/ui_anniu20_down", typeof(Texture2D));
		}
		else
		{
			buttonStyle20 = null;
		}		
	}
	
	/// <summary>
	/// Two-state push-button on the ui_anniu21 textures, colors 0 and 12, Size24.
	/// </summary>
	public static void LoadButtonStyle21(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle21 = new GUIStyle();
			buttonStyle21.normal.textColor = CommonText.textColors[0];
			buttonStyle21.normal.background = (Texture2D)Resources.Load("UI/ui_anniu21_up", typeof(Texture2D));	
			buttonStyle21.active.textColor = CommonText.textColors[12];
			buttonStyle21.active.background = (Texture2D)Resources.Load("UI/ui_anniu21_down", typeof(Texture2D));
			buttonStyle21.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle21.font = CommonFont.commonFont;
			buttonStyle21.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle21 = null;
		}			
	}

	/// <summary>
	/// Two-state push-button with Size20 text on the ui_anniu23 textures.
	/// </summary>
	public static void LoadButtonStyle23(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle23 = new GUIStyle();
			buttonStyle23.normal.textColor = CommonText.textColors[0];
			buttonStyle23.normal.background = (Texture2D)Resources.Load("UI/ui_anniu23_up", typeof(Texture2D));		
			buttonStyle23.active.textColor = CommonText.textColors[12];
			buttonStyle23.active.background = (Texture2D)Resources.Load("UI/ui_anniu23_down", typeof(Texture2D));
			buttonStyle23.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle23.font = CommonFont.commonFont;
			buttonStyle23.fontSize = CommonFont.Size20;
		}
		else
		{
			buttonStyle23 = null;
		}		
	}
	
	/// <summary>
	/// Two-state push-button on the ui_anniu24 textures, Size24; the grayed counterpart is built by
	/// LoadButtonStyle24Gray.
	/// </summary>
	public static void LoadButtonStyle24(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle24 = new GUIStyle();
			buttonStyle24.normal.textColor = CommonText.textColors[0];
			buttonStyle24.normal.background = (Texture2D)Resources.Load("UI/ui_anniu24_up", typeof(Texture2D));		
			buttonStyle24.active.textColor = CommonText.textColors[12];
			buttonStyle24.active.background = (Texture2D)Resources.Load("UI/ui_anniu24_down", typeof(Texture2D));
			buttonStyle24.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle24.font = CommonFont.commonFont;
			buttonStyle24.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle24 = null;
		}		
	}


	/// <summary>
	/// Three-state style at Size22: selected and pressed share ui_anniu25_down and color 12.
	/// </summary>
	public static void LoadButtonStyle25(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle25 = new GUIStyle();
			buttonStyle25.normal.textColor = CommonText.textColors[0];
			buttonStyle25.normal.background = (Texture2D)Resources.Load("UI/ui_anniu25_up", typeof(Texture2D));			
			buttonStyle25.onNormal.textColor = CommonText.textColors[12];
			buttonStyle25.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu25_down", typeof(Texture2D));	
			buttonStyle25.active.textColor = CommonText.textColors[12];
			buttonStyle25.active.background = (Texture2D)Resources.Load("UI/ui_anniu25_down", typeof(Texture2D));
			buttonStyle25.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle25.font = CommonFont.commonFont;
			buttonStyle25.fontSize = CommonFont.Size22;
		}
		else
		{
			buttonStyle25 = null;
		}		
	}


	/// <summary>
	/// Built the same way as buttonStyle25 (three states, colors 0 and 12, Size22), with its own
	/// ui_anniu26 textures.
	/// </summary>
	public static void LoadButtonStyle26(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle26 = new GUIStyle();
			buttonStyle26.normal.textColor = CommonText.textColors[0];
			buttonStyle26.normal.background = (Texture2D)Resources.Load("UI/ui_anniu26_up", typeof(Texture2D));	
			buttonStyle26.onNormal.textColor = CommonText.textColors[12];
			buttonStyle26.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu26_down", typeof(Texture2D));			
			buttonStyle26.active.textColor = CommonText.textColors[12];
			buttonStyle26.active.background = (Texture2D)Resources.Load("UI/ui_anniu26_down", typeof(Texture2D));
			buttonStyle26.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle26.font = CommonFont.commonFont;
			buttonStyle26.fontSize = CommonFont.Size22;
		}
		else
		{
			buttonStyle26 = null;
		}		
	}
	
	/// <summary>
	/// Grayed version of buttonStyle24 with matching colors and Size24, so the two can be swapped
	/// without changing the layout.
	/// </summary>
	public static void LoadButtonStyle24Gray(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle24Gray = new GUIStyle();
			buttonStyle24Gray.normal.textColor = CommonText.textColors[0];
			buttonStyle24Gray.normal.background = (Texture2D)Resources.Load("UI/ui_anniu24hui_up", typeof(Texture2D));		
			buttonStyle24Gray.active.textColor = CommonText.textColors[12];
			buttonStyle24Gray.active.background = (Texture2D)Resources.Load("UI/ui_anniu24hui_down", typeof(Texture2D));
			buttonStyle24Gray.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle24Gray.font = CommonFont.commonFont;
			buttonStyle24Gray.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle24Gray = null;
		}		
	}


	/// <summary>
	/// Two-state push-button on the ui_anniu30 textures, Size24.
	/// </summary>
	public static void LoadButtonStyle30(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle30 = new GUIStyle();
			buttonStyle30.normal.textColor = CommonText.textColors[0];
			buttonStyle30.normal.background = (Texture2D)Resources.Load("UI/ui_anniu30_up", typeof(Texture2D));		
			buttonStyle30.active.textColor = CommonText.textColors[12];
			buttonStyle30.active.background = (Texture2D)Resources.Load("UI/ui_anniu30_down", typeof(Texture2D));
			buttonStyle30.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle30.font = CommonFont.commonFont;
			buttonStyle30.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle30 = null;
		}		
	}

	/// <summary>
	/// Two-state push-button on the ui_anniu32 textures, Size24.
	/// </summary>
	public static void LoadButtonStyle32(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle32 = new GUIStyle();
			buttonStyle32.normal.textColor = CommonText.textColors[0];
			buttonStyle32.normal.background = (Texture2D)Resources.Load("UI/ui_anniu32_up", typeof(Texture2D));		
			buttonStyle32.active.textColor = CommonText.textColors[12];
			buttonStyle32.active.background = (Texture2D)Resources.Load("UI/ui_anniu32_down", typeof(Texture2D));
			buttonStyle32.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle32.font = CommonFont.commonFont;
			buttonStyle32.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle32 = null;
		}		
	}

	/// <summary>
	/// Two-state push-button with Size18 text on the ui_anniu34 textures.
	/// </summary>
	public static void LoadButtonStyle34(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle34 = new GUIStyle();
			buttonStyle34.normal.textColor = CommonText.textColors[0];
			buttonStyle34.normal.background = (Texture2D)Resources.Load("UI/ui_anniu34_up", typeof(Texture2D));		
			buttonStyle34.active.textColor = CommonText.textColors[12];
			buttonStyle34.active.background = (Texture2D)Resources.Load("UI/ui_anniu34_down", typeof(Texture2D));
			buttonStyle34.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle34.font = CommonFont.commonFont;
			buttonStyle34.fontSize = CommonFont.Size18;
		}
		else
		{
			buttonStyle34 = null;
		}		
	}

	/// <summary>
	/// Two-state push-button on the ui_anniu35 textures, Size24.
	/// </summary>
	public static void LoadButtonStyle35(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle35 = new GUIStyle();
			buttonStyle35.normal.textColor = CommonText.textColors[0];
			buttonStyle35.normal.background = (Texture2D)Resources.Load("UI/ui_anniu35_up", typeof(Texture2D));		
			buttonStyle35.active.textColor = CommonText.textColors[12];
			buttonStyle35.active.background = (Texture2D)Resources.Load("UI/ui_anniu35_down", typeof(Texture2D));
			buttonStyle35.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle35.font = CommonFont.commonFont;
			buttonStyle35.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle35 = null;
		}
	}

	/// <summary>
	/// Two-state push-button on the ui_anniu36 textures, Size24. The same textures are used
	/// whatever the platform, since nothing here branches on it.
	/// </summary>
	public static void LoadButtonStyle36(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle36 = new GUIStyle();
			buttonStyle36.normal.textColor = CommonText.textColors[0];
			buttonStyle36.normal.background = (Texture2D)Resources.Load("UI/ui_anniu36_up", typeof(Texture2D));	
			buttonStyle36.active.textColor = CommonText.textColors[12];
			buttonStyle36.active.background = (Texture2D)Resources.Load("UI/ui_anniu36_down", typeof(Texture2D));
			buttonStyle36.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle36.font = CommonFont.commonFont;
			buttonStyle36.fontSize = CommonFont.Size24;
		}
		else
		{
			buttonStyle36 = null;
		}		
	}

	/// <summary>
	/// Three-state style with Size20 text: selected and pressed share ui_anniu40_down and color 12.
	/// </summary>
	public static void LoadButtonStyle40(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle40 = new GUIStyle();
			buttonStyle40.normal.textColor = CommonText.textColors[0];
			buttonStyle40.normal.background = (Texture2D)Resources.Load("UI/ui_anniu40_up", typeof(Texture2D));	
			buttonStyle40.active.textColor = CommonText.textColors[12];
			buttonStyle40.active.background = (Texture2D)Resources.Load("UI/ui_anniu40_down", typeof(Texture2D));
			buttonStyle40.onNormal.textColor = CommonText.textColors[12];
			buttonStyle40.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu40_down", typeof(Texture2D));
			buttonStyle40.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle40.font = CommonFont.commonFont;
			buttonStyle40.fontSize = CommonFont.Size20;
		}
		else
		{
			buttonStyle40 = null;
		}		
	}

	/// <summary>
	/// Two-state push-button with Size20 text on the ui_anniu41 textures.
	/// </summary>
	public static void LoadButtonStyle41(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle41 = new GUIStyle();
			buttonStyle41.normal.textColor = CommonText.textColors[0];
			buttonStyle41.normal.background = (Texture2D)Resources.Load("UI/ui_anniu41_up", typeof(Texture2D));	
			buttonStyle41.active.textColor = CommonText.textColors[12];
			buttonStyle41.active.background = (Texture2D)Resources.Load("UI/ui_anniu41_down", typeof(Texture2D));
			buttonStyle41.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle41.font = CommonFont.commonFont;
			buttonStyle41.fontSize = CommonFont.Size20;
		}
		else
		{
			buttonStyle41 = null;
		}		
	}
	
	/// <summary>
	/// Two-state push-button with Size20 text on the ui_anniu60 textures.
	/// </summary>
	public static void LoadButtonStyle60(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle60 = new GUIStyle();
			buttonStyle60.normal.textColor = CommonText.textColors[0];
			buttonStyle60.normal.background = (Texture2D)Resources.Load("UI/ui_anniu60_up", typeof(Texture2D));	
			buttonStyle60.active.textColor = CommonText.textColors[12];
			buttonStyle60.active.background = (Texture2D)Resources.Load("UI/ui_anniu60_down", typeof(Texture2D));
			buttonStyle60.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle60.font = CommonFont.commonFont;
			buttonStyle60.fontSize = CommonFont.Size20;
		}
		else
		{
			buttonStyle60 = null;
		}		
	}

	/// <summary>
	/// Text-bearing two-state style on the sys1_xiadian textures, with the same colors and Size24
	/// as buttonStyle.
	/// </summary>
	public static void LoadDownButtonStyle(bool isLoad)
	{
		if(isLoad)
		{
			downButtonStyle = new GUIStyle();
			downButtonStyle.normal.textColor = CommonText.textColors[0];
			downButtonStyle.normal.background = (Texture2D)Resources.Load("UI/sys1_xiadian_up", typeof(Texture2D));		
			downButtonStyle.active.textColor = CommonText.textColors[12];
			downButtonStyle.active.background = (Texture2D)Resources.Load("UI/sys1_xiadian_down", typeof(Texture2D));
			downButtonStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			downButtonStyle.font = CommonFont.commonFont;
			downButtonStyle.fontSize = CommonFont.Size24;//默认
		}
		else
		{
			downButtonStyle = null;
		}
	}
	
	/// <summary>
	/// Image-only, like the other page and arrow buttons below: it sets resting and pressed
	/// backgrounds and no text settings.
	/// </summary>
	public static void LoadLeftPageButtonStyle(bool isLoad)//左箭头镀的滑动按钮
    {
        if (isLoad)
        {
			leftPageButtonStyle = new GUIStyle();		
			leftPageButtonStyle.normal.background = (Texture2D)Resources.Load("UI/ui_zuobiaofang_up", typeof(Texture2D));
			leftPageButtonStyle.active.background = (Texture2D)Resources.Load("UI/ui_zuobiaofang_down", typeof(Texture2D));
        }
        else
        {
			leftPageButtonStyle = null;
        }
    }

    /// <summary>
    /// Right-hand counterpart of leftPageButtonStyle, built the same way from the ui_youbiaofang
    /// textures.
    /// </summary>
    public static void LoadRightPageButtonStyle(bool isLoad)//右箭头镀的滑动按钮
    {
        if (isLoad)
        {
			rightPageButtonStyle = new GUIStyle();		
			rightPageButtonStyle.normal.background = (Texture2D)Resources.Load("UI/ui_youbiaofang_up", typeof(Texture2D));
			rightPageButtonStyle.active.background = (Texture2D)Resources.Load("UI/ui_youbiaofang_down", typeof(Texture2D));
        }
        else
        {
			rightPageButtonStyle = null;
        }
    }
	
	/// <summary>
	/// Smaller arrow pair, image-only, on the ui_jiantouzuo1 textures.
	/// </summary>
	public static void LoadLeftPageBtnSmallStyle(bool isLoad)//左滑动按钮
    {
        if (isLoad)
        {
			leftPageBtnSmallStyle = new GUIStyle();		
			leftPageBtnSmallStyle.normal.background = (Texture2D)Resources.Load("UI/ui_jiantouzuo1_up", typeof(Texture2D));
			leftPageBtnSmallStyle.active.background = (Texture2D)Resources.Load("UI/ui_jiantouzuo1_down", typeof(Texture2D));
        }
        else
        {
			leftPageBtnSmallStyle = null;
        }
    }

    /// <summary>
    /// Right-hand counterpart of leftPageBtnSmallStyle on the ui_jiantouyou1 textures.
    /// </summary>
    public static void LoadRightPageBtnSmallStyle(bool isLoad)//右滑动按钮
    {
        if (isLoad)
        {
			rightPageBtnSmallStyle = new GUIStyle();		
			rightPageBtnSmallStyle.normal.background = (Texture2D)Resources.Load("UI/ui_jiantouyou1_up", typeof(Texture2D));
			rightPageBtnSmallStyle.active.background = (Texture2D)Resources.Load("UI/ui_jiantouyou1_down", typeof(Texture2D));
        }
        else
        {
			rightPageBtnSmallStyle = null;
        }
    }
	
	/// <summary>
	/// normal.background is never assigned, so at rest only the label is drawn. The frame texture
	/// appears only while the button is held (active) or when it is selected (onNormal).
	/// </summary>
	public static void LoadRectEmptyButtonStyle(bool isLoad)//方框空按钮式样
	{
		if(isLoad)
		{
			rectEmptyButtonStyle = new GUIStyle();
			//  1080*1920 , 减少伸缩大小。
			int a = 15;
			// The 15-pixel insets on every side mark the nine-slice edges, which are kept at fixed
			// size while the middle stretches. Unlike sliderBarStyle and borderStyle, this value
			// does not follow Utils.scaleX.
			rectEmptyButtonStyle.border = new RectOffset(a, a, a, a);
			rectEmptyButtonStyle.normal.textColor = CommonText.textColors[0];
			rectEmptyButtonStyle.active.textColor = CommonText.textColors[12];
			// Loaded once and assigned to two states, so active and onNormal share a single
			// Texture2D reference.
			Texture2D tex = (Texture2D)Resources.Load("UI/ui_gomaikuangtexiao", typeof(Texture2D));
			rectEmptyButtonStyle.active.background = tex;
			rectEmptyButtonStyle.onNormal.background = tex;
			rectEmptyButtonStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			rectEmptyButtonStyle.font = CommonFont.commonFont;
			rectEmptyButtonStyle.fontSize = CommonFont.Size24;//默认
		}
		else
		{
			rectEmptyButtonStyle = null;
		}
	}
	
	/// <summary>
	/// Only the pressed background is set. At rest the button draws no image of its own; the
	/// ui_zhujiemian_anniu_xiaoguo1 texture appears only while it is held.
	/// </summary>
	public static void LoadFightGUIBtnStyle1(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle1 = new GUIStyle();
			fightGUIBtnStyle1.active.background = (Texture2D)Resources.Load("UI/ui_zhujiemian_anniu_xiaoguo1", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle1 = null;
		}
	}

	/// <summary>
	/// Pressed-only highlight, like fightGUIBtnStyle1, using the ui_zhujiemian_anniu_xiaoguo2
	/// texture.
	/// </summary>
	public static void LoadFightGUIBtnStyle2(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle2 = new GUIStyle();
			fightGUIBtnStyle2.active.background = (Texture2D)Resources.Load("UI/ui_zhujiemian_anniu_xiaoguo2", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle2 = null;
		}
	}

	/// <summary>
	/// Pressed-only highlight using the ui_zhujiemian_anniu_xiaoguo3 texture.
	/// </summary>
	public static void LoadFightGUIBtnStyle3(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle3 = new GUIStyle();
			fightGUIBtnStyle3.active.background = (Texture2D)Resources.Load("UI/ui_zhujiemian_anniu_xiaoguo3", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle3 = null;
		}
	}

	/// <summary>
	/// Unlike the pressed-only fight styles, this one has a resting image (ui_zhandoujiemian_guaji)
	/// as well as a pressed one.
	/// </summary>
	public static void LoadFightGUIBtnStyle4(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle4 = new GUIStyle();
			fightGUIBtnStyle4.normal.background = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_guaji", typeof(Texture2D));
			fightGUIBtnStyle4.active.background = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_guaji_guangxiao", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle4 = null;
		}
	}

	/// <summary>
	/// Pressed-only highlight using the ui_zhujiemian_anniu_xiaoguo5 texture.
	/// </summary>
	public static void LoadFightGUIBtnStyle5(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle5 = new GUIStyle();
			fightGUIBtnStyle5.active.background = (Texture2D)Resources.Load("UI/ui_zhujiemian_anniu_xiaoguo5", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle5 = null;
		}
	}

	/// <summary>
	/// Pressed-only highlight using the ui_zhujiemian_anniu_xiaoguo6 texture.
	/// </summary>
	public static void LoadFightGUIBtnStyle6(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle6 = new GUIStyle();
			fightGUIBtnStyle6.active.background = (Texture2D)Resources.Load("UI/ui_zhujiemian_anniu_xiaoguo6", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle6 = null;
		}
	}

	/// <summary>
	/// Pressed-only highlight using the ui_zhujiemian_renwudikuang_texiao texture.
	/// </summary>
	public static void LoadFightGUIBtnStyle7(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle7 = new GUIStyle();
			fightGUIBtnStyle7.active.background = (Texture2D)Resources.Load("UI/ui_zhujiemian_renwudikuang_texiao", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle7 = null;
		}
	}

	/// <summary>
	/// Resting and pressed images from the ui_zhandoujiemian_xiaojinling pair; no text settings.
	/// </summary>
	public static void LoadFightGUIBtnStyle8(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle8 = new GUIStyle();
			fightGUIBtnStyle8.normal.background = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_xiaojinling", typeof(Texture2D));
			fightGUIBtnStyle8.active.background = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_xiaojinling_down", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle8 = null;
		}
	}

	/// <summary>
	/// Resting and pressed images from the ui_zhandoujiemian_fuhuo pair; no text settings.
	/// </summary>
	public static void LoadFightGUIBtnStyle9(bool isLoad)
	{
		if(isLoad)
		{
			fightGUIBtnStyle9 = new GUIStyle();
			fightGUIBtnStyle9.normal.background = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_fuhuo", typeof(Texture2D));
			fightGUIBtnStyle9.active.background = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_fuhuo_down", typeof(Texture2D));
		}
		else
		{
			fightGUIBtnStyle9 = null;
		}
	}
	
	public static void LoadSliderBarStyle(bool isLoad)
	{
		if(isLoad)
		{
			sliderBarStyle = new GUIStyle();
			// The product is truncated toward zero before 1 is added. For example, scaleX 1.5
			// gives 9 + 1 = 10, and scaleX 1.25 gives (int)7.5 + 1 = 8. Any scaleX from 0 up to
			// just under 1/6 gives 0 + 1 = 1, so the inset never falls to 0 for non-negative
			// scales.
			int a = (int)(6 * Utils.scaleX) + 1;
			// Only the top and bottom edges are protected. With zero left and right insets, the
			// texture stretches across its whole width, while its top and bottom bands keep their
			// height.
			sliderBarStyle.border = new RectOffset(0, 0, a, a);
			sliderBarStyle.normal.background = (Texture2D)Resources.Load("UI/huandonganniu", typeof(Texture2D));
		}
		else
		{
			sliderBarStyle = null;
		}
	}

	/// <summary>
	/// Has no resting background: the ui_yuankuang_xuanze frame appears only while the button is
	/// held. Font, size and centering are still set, so a label stays readable at rest.
	/// </summary>
	public static void LoadCircleEmptyButtonStyle(bool isLoad)//圆框空按钮式样
	{
		if(isLoad)
		{
			circleEmptyButtonStyle = new GUIStyle();
			circleEmptyButtonStyle.active.background = (Texture2D)Resources.Load("UI/ui_yuankuang_xuanze", typeof(Texture2D));
			circleEmptyButtonStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			circleEmptyButtonStyle.font = CommonFont.commonFont;
			circleEmptyButtonStyle.fontSize = CommonFont.Size24;
		}
		else
		{
			circleEmptyButtonStyle = null;
		}
	}

	/// <summary>
	/// 充值按钮样式
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>
	public static void LoadRechargeBtnStyle(bool isLoad)
	{
		// Image-only style with resting and pressed backgrounds from the ui_chongzhianniu pair.
		if(isLoad)
		{
			rechargeBtnStyle = new GUIStyle();
			rechargeBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_chongzhianniu_up", typeof(Texture2D));
			rechargeBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_chongzhianniu_down", typeof(Texture2D));
		}
		else
		{
			rechargeBtnStyle = null;
		}
	}
	
	/// <summary>
	/// vip图标样式
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>
	public static void LoadVipBtnStyle(bool isLoad)
	{
		// Image-only style built from two texture paths, one for resting and one for pressed.
		if(isLoad)
		{
			vipBtnStyle = new GUIStyle();
			vipBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_VIPtequan_up", typeof(Texture2D));
			vipBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_ui_VIPtequan_down", typeof(Texture2D));
		}
		else
		{
			vipBtnStyle = null;
		}
	}

	/// <summary>
	/// Image-only style on the ui_fanhui pair. It carries no text settings, so any label drawn with
	/// it uses GUIStyle defaults.
	/// </summary>
	public static void LoadReturnButtonStyle(bool isLoad)
	{
		if(isLoad)
		{
			returnButtonStyle = new GUIStyle();
			returnButtonStyle.normal.background = (Texture2D)Resources.Load("UI/ui_fanhui_up", typeof(Texture2D));
			returnButtonStyle.active.background = (Texture2D)Resources.Load("UI/ui_fanhui_down", typeof(Texture2D));
		}
		else
		{
			returnButtonStyle = null;
		}
	}
	
	/// <summary>
	/// 红色按钮问号按钮
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>
	public static void LoadDoubtButtonStyle(bool isLoad)
	{
		// Image-only style: resting and pressed backgrounds come from two different textures, and
		// no text settings are applied.
		if(isLoad)
		{
			doubtButtonStyle = new GUIStyle();
			doubtButtonStyle.normal.background = (Texture2D)Resources.Load("UI/ui_hongbao_wenhao_up", typeof(Texture2D));
			doubtButtonStyle.active.background = (Texture2D)Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));
		}
		else
		{
			doubtButtonStyle = null;
		}
	}
	
	/// <summary>
	/// 搜索按钮
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>
	public static void LoadSearchButtonStyle(bool isLoad)
	{
		// Image-only style: ui_sousuo at rest and ui_sousuo2 while pressed.
		if(isLoad)
		{
			searchButtonStyle = new GUIStyle();
			searchButtonStyle.normal.background = (Texture2D)Resources.Load("UI/ui_sousuo", typeof(Texture2D));
			searchButtonStyle.active.background = (Texture2D)Resources.Load("UI/ui_sousuo2", typeof(Texture2D));
		}
		else
		{
			searchButtonStyle = null;
		}
	}
	
	/// <summary>
	///  圆框的加号按钮
	///  
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>	
	public static void LoadAddButtonCircleStyle(bool isLoad)
	{
		// Image-only style on the ui_yuanjiahao pair, built the same way as the other plus and
		// minus buttons below.
		if(isLoad)
		{
			addButtonCircleStyle = new GUIStyle();
			addButtonCircleStyle.normal.background = (Texture2D)Resources.Load("UI/ui_yuanjiahao_up", typeof(Texture2D));
			addButtonCircleStyle.active.background = (Texture2D)Resources.Load("UI/ui_yuanjiahao_down", typeof(Texture2D));
		}
		else
		{
			addButtonCircleStyle = null;
		}
	}
	
	public static void LoadAddButtonCircleGrayStyle(bool isLoad)
	{
		if(isLoad)
		{
		}
		else
		{
		}
	}
	
	/// <summary>
	///  圆框的减号按钮
	///  
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>	
	public static void LoadReduceButtonCircleStyle(bool isLoad)
	{
		// Minus counterpart of addButtonCircleStyle, on the ui_yuanjianhao textures.
		if(isLoad)
		{
			reduceButtonCircleStyle = new GUIStyle();
			reduceButtonCircleStyle.normal.background = (Texture2D)Resources.Load("UI/ui_yuanjianhao_up", typeof(Texture2D));
			reduceButtonCircleStyle.active.background = (Texture2D)Resources.Load("UI/ui_yuanjianhao_down", typeof(Texture2D));
		}
		else
		{
			reduceButtonCircleStyle = null;
		}
	}
	
	public static void LoadReduceButtonCircleGrayStyle(bool isLoad)
	{
		if(isLoad)
		{
			
		}
		else
		{
			
		}
	}
	
	/// <summary>
	///  方框的加号按钮
	///  
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>	
	public static void LoadAddButtonRectStyle(bool isLoad)
	{
		// Square-framed plus button, image-only, on the ui_fangjiahao pair.
		if(isLoad)
		{
			addButtonRectStyle = new GUIStyle();
			addButtonRectStyle.normal.background = (Texture2D)Resources.Load("UI/ui_fangjiahao_up", typeof(Texture2D));
			addButtonRectStyle.active.background = (Texture2D)Resources.Load("UI/ui_fangjiahao_down", typeof(Texture2D));
		}
		else
		{
			addButtonRectStyle = null;
		}
	}
	
	public static void LoadAddButtonRectGrayStyle(bool isLoad)
	{
		if(isLoad)
		{
		}
		else
		{
		}
	}
	
	/// <summary>
	///  方框的减号按钮
	///  
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>	
	public static void LoadReduceButtonRectStyle(bool isLoad)
	{
		// Square-framed minus button, image-only, on the ui_fangjianhao pair.
		if(isLoad)
		{
			reduceButtonRectStyle = new GUIStyle();
			reduceButtonRectStyle.normal.background = (Texture2D)Resources.Load("UI/ui_fangjianhao_up", typeof(Texture2D));
			reduceButtonRectStyle.active.background = (Texture2D)Resources.Load("UI/ui_fangjianhao_down", typeof(Texture2D));
		}
		else
		{
			reduceButtonRectStyle = null;
		}
	}
	
	public static void LoadReduceButtonRectGrayStyle(bool isLoad)
	{
		if(isLoad)
		{
		}
		else
		{
		}
	}
	
	/// <summary>
	///  方框的加号按钮
	///  
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>	
	public static void LoadAddButtonRect2Style(bool isLoad)
	{
		// Second square plus variant, loaded from the ui_fangjiahao2 textures.
		if(isLoad)
		{
			addButtonRect2Style = new GUIStyle();
			addButtonRect2Style.normal.background = (Texture2D)Resources.Load("UI/ui_fangjiahao2_up", typeof(Texture2D));
			addButtonRect2Style.active.background = (Texture2D)Resources.Load("UI/ui_fangjiahao2_down", typeof(Texture2D));
		}
		else
		{
			addButtonRect2Style = null;
		}
	}
	
	public static void LoadAddButtonRect2GrayStyle(bool isLoad)
	{
		if(isLoad)
		{
		}
		else
		{
		}
	}
	
	/// <summary>
	///  方框的减号按钮
	///  
	/// </summary>
	/// <param name='isLoad'>
	/// Is load.
	/// </param>	
	public static void LoadReduceButtonRect2Style(bool isLoad)
	{
		// Second square minus variant, loaded from the ui_fangjianhao2 textures.
		if(isLoad)
		{
			reduceButtonRect2Style = new GUIStyle();
			reduceButtonRect2Style.normal.background = (Texture2D)Resources.Load("UI/ui_fangjianhao2_up", typeof(Texture2D));
			reduceButtonRect2Style.active.background = (Texture2D)Resources.Load("UI/ui_fangjianhao2_down", typeof(Texture2D));
		}
		else
		{
			reduceButtonRect2Style = null;
		}
	}
	
	public static void LoadReduceButtonRect2GrayStyle(bool isLoad)
	{
		if(isLoad)
		{
		}
		else
		{
		}
	}
	
	
	/// <summary>
	/// Size16 text, color 0 at rest and color 10 while pressed. No onNormal state is defined here,
	/// so no selected look is set up.
	/// </summary>
	public static void LoadButtonStyle31(bool isLoad)
	{
		if(isLoad)
		{
			buttonStyle31 = new GUIStyle();
			buttonStyle31.normal.textColor = CommonText.textColors[0];
			buttonStyle31.normal.background = (Texture2D)Resources.Load("UI/ui_anniu31_up", typeof(Texture2D));
			buttonStyle31.active.textColor = CommonText.textColors[10];
			buttonStyle31.active.background = (Texture2D)Resources.Load("UI/ui_anniu31_down", typeof(Texture2D));
			buttonStyle31.alignment = TextAnchor.MiddleCenter;//设置文字居中
			buttonStyle31.font = CommonFont.commonFont;
			buttonStyle31.fontSize = CommonFont.Size16;
		}
		else
		{
			buttonStyle31 = null;
		}
	}
	
	/// <summary>
	/// Both states load ui_gaiming1, so pressing changes only the text color, from index 0 to 10,
	/// with Size16 text.
	/// </summary>
	public static void LoadModifyNameButtonStyle(bool isLoad)
	{
		if(isLoad)
		{
			modifyNameStyle = new GUIStyle();
			modifyNameStyle.normal.textColor = CommonText.textColors[0];
			modifyNameStyle.normal.background = (Texture2D)Resources.Load("UI/ui_gaiming1", typeof(Texture2D));
			modifyNameStyle.active.textColor = CommonText.textColors[10];
			modifyNameStyle.active.background = (Texture2D)Resources.Load("UI/ui_gaiming1", typeof(Texture2D));
			modifyNameStyle.alignment = TextAnchor.MiddleCenter;//设置文字居中
			modifyNameStyle.font = CommonFont.commonFont;
			modifyNameStyle.fontSize = CommonFont.Size16;
		}
		else
		{
			modifyNameStyle = null;
		}
	}
	
	public static void LoadBorderStyle(bool isLoad)
	{
		if(isLoad)
		{
			borderStyle = new GUIStyle();
			// Same truncate-then-add-1 rule as the slider. scaleX 1 gives 11, scaleX 1.5 gives 16,
			// and scaleX 0.75 gives (int)7.5 + 1 = 8. Anything from 0 up to just under 0.1 gives
			// 1.
			int a = (int)(10 * Utils.scaleX) + 1;
			// The same inset applies on all four sides. Because no background is set here, the
			// border only affects drawing once a background texture is present on this style.
			borderStyle.border = new RectOffset(a, a, a, a);
		}
		else
		{
			borderStyle = null;
		}
	}
	
	/// <summary>
	/// Each loader writes only its own field, so the order of these calls carries no dependency. A
	/// new style needs its own call added here so that it is both built and released with the rest.
	/// </summary>
	public static void Load(bool isLoad)//加载
	{
		// After Load(false) every field above is null until the next Load(true). After Load(true)
		// every field holds a newly allocated GUIStyle.
		LoadButtonStyle(isLoad);
		LoadButtonGrayStyle(isLoad);
		LoadButtonStyle2(isLoad);
		LoadButtonStyle2Gray(isLoad);
		LoadButtonStyle2Orange(isLoad);
		// The tab styles are built in the order Up, Right, Down. Because they share no state, this
		// order has no effect on the result.
		LoadSelectionGridUpStyle(isLoad);
		LoadSelectionGridRightStyle(isLoad);
		LoadSelectionGridDownStyle(isLoad);
		LoadButtonStyle3(isLoad);
		LoadButtonStyle50(isLoad);
		LoadButtonStyle4(isLoad);
		LoadButtonStyle4Gray(isLoad);
		LoadButtonStyle5(isLoad);
		LoadButtonStyle7(isLoad);
		LoadButtonStyle8(isLoad);
		LoadButtonStyle9(isLoad);
		LoadButtonStyle10(isLoad);
		LoadButtonStyle11(isLoad);
		LoadButtonStyle12(isLoad);
		LoadButtonStyle13(isLoad);
		LoadButtonStyle16(isLoad);
		LoadButtonStyle17(isLoad);
		LoadButtonStyle18(isLoad);
		LoadButtonStyle19(isLoad);
		LoadButtonStyle20(isLoad);
		LoadButtonStyle21(isLoad);
		LoadButtonStyle23(isLoad);
		LoadButtonStyle24(isLoad);
		LoadButtonStyle24Gray(isLoad);
		LoadButtonStyle25(isLoad);
		LoadButtonStyle26(isLoad);
		LoadButtonStyle30(isLoad);
		LoadButtonStyle31(isLoad);
		LoadButtonStyle32(isLoad);
		LoadButtonStyle34(isLoad);
		LoadButtonStyle35(isLoad);
		LoadButtonStyle36(isLoad);
		LoadButtonStyle40(isLoad);
		LoadButtonStyle41(isLoad);
		LoadButtonStyle60(isLoad);
		
		LoadModifyNameButtonStyle(isLoad);
		LoadDownButtonStyle(isLoad);
		LoadLeftPageButtonStyle(isLoad);
		LoadRightPageButtonStyle(isLoad);
		LoadLeftPageBtnSmallStyle(isLoad);
		LoadRightPageBtnSmallStyle(isLoad);
		LoadRectEmptyButtonStyle(isLoad);
		LoadFightGUIBtnStyle1(isLoad);
		LoadFightGUIBtnStyle2(isLoad);
		LoadFightGUIBtnStyle3(isLoad);
		LoadFightGUIBtnStyle4(isLoad);
		LoadFightGUIBtnStyle5(isLoad);
		LoadFightGUIBtnStyle6(isLoad);
		LoadFightGUIBtnStyle7(isLoad);
		LoadFightGUIBtnStyle8(isLoad);
		LoadFightGUIBtnStyle9(isLoad);
		// The slider and border insets depend on Utils.scaleX at this moment. If the scale changes
		// later, these two styles need another Load(true) to follow it.
		LoadSliderBarStyle(isLoad);
		LoadCircleEmptyButtonStyle(isLoad);
		LoadRechargeBtnStyle(isLoad);
		LoadVipBtnStyle(isLoad);
		LoadDoubtButtonStyle(isLoad);
		LoadSearchButtonStyle(isLoad);
		LoadReturnButtonStyle(isLoad);
		LoadAddButtonCircleStyle(isLoad);
		LoadAddButtonCircleGrayStyle(isLoad);
		LoadReduceButtonCircleStyle(isLoad);
		LoadReduceButtonCircleGrayStyle(isLoad);
		LoadAddButtonRectStyle(isLoad);
		LoadAddButtonRectGrayStyle(isLoad);
		LoadReduceButtonRectStyle(isLoad);
		LoadReduceButtonRectGrayStyle(isLoad);
		LoadAddButtonRect2Style(isLoad);
		LoadAddButtonRect2GrayStyle(isLoad);
		LoadReduceButtonRect2Style(isLoad);
		LoadReduceButtonRect2GrayStyle(isLoad);
		LoadBorderStyle(isLoad);
	}
}
