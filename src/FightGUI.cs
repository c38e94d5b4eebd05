/*
 * Runs the player's main on-screen HUD with Unity's immediate-mode GUI, in two layouts picked each
 * frame by PlayerManager.isInScene: the "Scene" layout (stamina, pet, task list, sliding menus,
 * top-up buttons) and the other layout (HP/MP bars, skill and medicine buttons, boss bar, team
 * lists, countdowns). Init loads textures and builds every screen rectangle from the scaled anchor
 * vectors below. UpdateButtons reads the kfs table and two helper tables from .dat files, builds
 * one BtnItem per function and sorts them into the ButtonList areas. Update advances timers, menu
 * animations and skill/medicine input each frame, and Draw renders the layout. Every click becomes
 * an integer event code that GUIEvent filters and SwitchModule turns into a window or action, so
 * kfs must be loaded before any OpenModule call or pet-button click, because those index it
 * directly.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

using ComponentEngine;

/// <summary>
/// Set up by its constructor rather than by Unity callbacks. Another object must call Update, Draw
/// and UpdateButtons, since none of these is a Unity message method. OnApplicationQuit is the one
/// engine callback used here.
/// </summary>
public class FightGUI : MonoBehaviour
{
	/// <summary>
	/// Set back to true by ResetNormalCounter. Code outside this class reads and clears it.
	/// </summary>
	public bool isFirstMsg=true;
	
#region 按钮
	/// <summary>
	/// Seconds left until the next network check in Update. It starts at 0, so the first game-loop
	/// frame runs a check at once and then waits PlayerManager.CHECK_NETWORK_INTER seconds.
	/// </summary>
	private float fCheckNetwork;
	/// <summary>
	/// Vertical spacing between task rows in DrawTaskIndicator. InitScene2 sets it to
	/// playerRectsScene[25].height (60 scaled units), and because it is static every instance
	/// shares it.
	/// </summary>
	public static float taskItemHeight;
	
	private GuiData gdata ;
	private Texture2D redDotTex;
	private Rect tipsRect;
	private GUIStyle tipsStyle;
	/// <summary>
	/// Rows from ti_kaifang.dat keyed by Kaifang.id. The code looks them up with (int)BtnFunc
	/// casts, so each BtnFunc used here needs a row whose id equals its numeric value, or the
	/// lookup throws KeyNotFoundException.
	/// </summary>
	internal Dictionary<int,Kaifang> kfs = new Dictionary<int, Kaifang>();
	/// <summary>
	/// One BtnItem per function, filled once by InitButtons. Dictionary.Add throws on a repeated
	/// key, so InitButtons must not run twice; the kfs.Count guard in LoadDataAndInit prevents
	/// that.
	/// </summary>
	internal Dictionary<BtnFunc, BtnItem> allBtns = new Dictionary<BtnFunc, BtnItem>();
	
	/// <summary>
	/// Unscaled pixel sizes of the four icon sizes. The public iconWidth_N fields multiply them by
	/// Utils.fightGUIScale; at scale 1.5, iconWidth_1 = 145.5 and iconWidth_4 = 136.5.
	/// </summary>
	private static float originIconWidth_1 = 97;
	private static float originIconWidth_2 = 101;
	private static float originIconWidth_3 = 58;
	private static float originIconWidth_4 = 91;
	/// <summary>
	/// Static field initializers run once, in source order, when the class is first used. Every
	/// scaled value and every Screen.width/height term below therefore freezes the scale and screen
	/// size of that moment.
	/// </summary>
	public static float iconWidth_1 = Utils.fightGUIScale * originIconWidth_1;
	public static float iconWidth_2 = Utils.fightGUIScale * originIconWidth_2;
	public static float iconWidth_3 = Utils.fightGUIScale * originIconWidth_3;
	public static float iconWidth_4 = Utils.fightGUIScale * originIconWidth_4;
	/// <summary>
	/// Anchors for the Scene layout, measured from the top-left corner. InitScene turns each into
	/// playerRectsScene entries by adding a scaled width and height.
	/// </summary>
	private static Vector2 topLeft_1_1 = new Vector2(Utils.fightGUIScale * 0, Utils.fightGUIScale * -6);
	private static Vector2 topLeft_1_2 = new Vector2(Utils.fightGUIScale * 6, Utils.fightGUIScale * 1);
	private static Vector2 topLeft_1_3 = new Vector2(Utils.fightGUIScale * 13, Utils.fightGUIScale * -2);
	private static Vector2 topLeft_1_4 = new Vector2(Utils.fightGUIScale * 15, Utils.fightGUIScale * 16);
	private static Vector2 topLeft_1_5 = new Vector2(Utils.fightGUIScale * 74, Utils.fightGUIScale * 5);
	private static Vector2 topLeft_1_6 = new Vector2(Utils.fightGUIScale * 130, Utils.fightGUIScale * 18);
	private static Vector2 topLeft_1_7 = new Vector2(Utils.fightGUIScale * 137, Utils.fightGUIScale * 14);
	private static Vector2 topLeft_1_8 = new Vector2(Utils.fightGUIScale * 165, Utils.fightGUIScale * 23);
	private static Vector2 topLeft_1_9 = new Vector2(Utils.fightGUIScale * 126, Utils.fightGUIScale * 43);
	private static Vector2 topLeft_1_10 = new Vector2(Utils.fightGUIScale * 128, Utils.fightGUIScale * 45);
	private static Vector2 topLeft_1_11 = new Vector2(Utils.fightGUIScale * 136, Utils.fightGUIScale * 48);
	private static Vector2 topLeft_1_12 = new Vector2(Utils.fightGUIScale * 165, Utils.fightGUIScale * 55);
	private static Vector2 topLeft_1_13 = new Vector2(Utils.fightGUIScale * 277, Utils.fightGUIScale * 43);
	private static Vector2 topLeft_1_14 = new Vector2(Utils.fightGUIScale * 110, Utils.fightGUIScale * 87);
	private static Vector2 topLeft_1_15 = new Vector2(Utils.fightGUIScale * 0, Utils.fightGUIScale * 300);
	private static Vector2 topLeft_1_16 = new Vector2(Utils.fightGUIScale * 175, Utils.fightGUIScale * 87);
	private static Vector2 topLeft_1_17 = new Vector2(Utils.fightGUIScale * 224, Utils.fightGUIScale * 122);
	private static Vector2 topLeft_1_18 = new Vector2(Utils.fightGUIScale * 220, Utils.fightGUIScale * 132);
	private static Vector2 topLeft_1_19 = new Vector2(Utils.fightGUIScale * 215, Utils.fightGUIScale * 117);
	private static Vector2 topLeft_1_20 = new Vector2(Utils.fightGUIScale * 229, Utils.fightGUIScale * 104);
	private static Vector2 topLeft_1_21 = new Vector2(Utils.fightGUIScale * 294, Utils.fightGUIScale * 91);
	private static Vector2 topLeft_1_22 = new Vector2(Utils.fightGUIScale * 16, Utils.fightGUIScale * 164);
	private static Vector2 topLeft_1_23 = new Vector2(Utils.fightGUIScale * 68, Utils.fightGUIScale *  255);
	private static Vector2 topLeft_1_24 = new Vector2(Utils.fightGUIScale * 80, Utils.fightGUIScale *  265);
	private static Vector2 topLeft_1_25 = new Vector2(Utils.fightGUIScale *  0, Utils.fightGUIScale *  254);
	private static Vector2 topLeft_1_26 = new Vector2(Utils.fightGUIScale * 15, Utils.fightGUIScale *  259);
	
	/// <summary>
	/// These anchors subtract topLeft_1_15 because they are drawn inside the GUI group
	/// DrawTaskIndicator opens at playerRectsScene[14], which sits at topLeft_1_15. For example,
	/// topLeft_1_28 = (13s - 0, 310s - 300s) = (13s, 10s) inside the panel. This works only because
	/// topLeft_1_15 is declared, and so initialized, earlier in the file.
	/// </summary>
	private static Vector2 topLeft_1_27 = new Vector2(Utils.fightGUIScale * 0 - topLeft_1_15.x, Utils.fightGUIScale * 300 - topLeft_1_15.y);
	private static Vector2 topLeft_1_27_2= new Vector2(Utils.fightGUIScale * 0, Utils.fightGUIScale * 300);
	private static Vector2 topLeft_1_28 = new Vector2(Utils.fightGUIScale * 13 - topLeft_1_15.x, Utils.fightGUIScale * 310 - topLeft_1_15.y);
	private static Vector2 topLeft_1_29 = new Vector2(Utils.fightGUIScale * 13 - topLeft_1_15.x, Utils.fightGUIScale * 333 - topLeft_1_15.y);
	private static Vector2 topLeft_1_30 = new Vector2(Utils.fightGUIScale * 188 - topLeft_1_15.x, Utils.fightGUIScale * 333 - topLeft_1_15.y);
	
	/// <summary>
	/// Anchors measured from the right edge: x is Screen.width minus a scaled offset, so at scale 1
	/// on a 1280-wide screen topRight_1_1.x is 1221.
	/// </summary>
	private static Vector2 topRight_1_1 = new Vector2(Screen.width - Utils.fightGUIScale * 59, Utils.fightGUIScale * -6);
	private static Vector2 topRight_1_2 = new Vector2(Screen.width - Utils.fightGUIScale * 129, Utils.fightGUIScale * 3);
	private static Vector2 topRight_1_3 = new Vector2(Screen.width - Utils.fightGUIScale * 115, Utils.fightGUIScale * 15);
	private static Vector2 topRight_1_4 = new Vector2(Screen.width - Utils.fightGUIScale * 174, Utils.fightGUIScale * 5);
	private static Vector2 topRight_1_5 = new Vector2(Screen.width - Utils.fightGUIScale * 194, Utils.fightGUIScale * 43);
	private static Vector2 topRight_1_6 = new Vector2(Screen.width - Utils.fightGUIScale * 221, Utils.fightGUIScale * 6);
	/// <summary>
	/// Same x as topRight_1_6 but lower by one unscaled iconWidth_2 (101) times the scale, so
	/// topRightArea_2 starts one icon below topRightArea_1.
	/// </summary>
	private static Vector2 topRight_1_7 = new Vector2(Screen.width - Utils.fightGUIScale * 221, Utils.fightGUIScale * (6 + originIconWidth_2));
	private static Vector2 topRight_1_8 = new Vector2(Screen.width - Utils.fightGUIScale * 17, Utils.fightGUIScale * 180);
	private static Vector2 bottomRight_1_1 = new Vector2(Screen.width - Utils.fightGUIScale * 121, Screen.height - Utils.fightGUIScale * 129);
	private static Vector2 bottomRight_1_2 = new Vector2(Screen.width - Utils.fightGUIScale * 121, Screen.height - Utils.fightGUIScale * 129);
	// 菜单按钮外围
	private static Vector2 bottomRight_1_3 = new Vector2(Screen.width - (Utils.fightGUIScale * (113 - originIconWidth_1) / 2f + Utils.fightGUIScale * 8), Screen.height - Utils.fightGUIScale * 129);
	/// <summary>
	/// Together with bottomRight_1_3 above: x = Screen.width - (s*(113-97)/2 + 8s) = Screen.width -
	/// 16s, so at scale 1 the right-hand button column starts 16 pixels from the right edge.
	/// </summary>
	private static Vector2 bottomRight_1_4 = new Vector2(Screen.width - (Utils.fightGUIScale * (113 - originIconWidth_1) / 2f + Utils.fightGUIScale * 8), Screen.height - Utils.fightGUIScale * 129);
	// 菜单按钮
	private static Vector2 bottomRight_1_5 = new Vector2(Screen.width - Utils.fightGUIScale * 121, Screen.height - (Utils.fightGUIScale * (113 - originIconWidth_1) / 2f + Utils.fightGUIScale * (originIconWidth_1 + 16)));
	/// <summary>
	/// With bottomRight_1_5 above and bottomRight_1_7 below, the y values are Screen.height minus
	/// 8s plus (97+16)s, (194+16)s and 16s. That gives Screen.height - 121s, -218s and -24s,
	/// stacking bottomArea_1, bottomArea_2 and bottomArea_3 one iconWidth_1 apart.
	/// </summary>
	private static Vector2 bottomRight_1_6 = new Vector2(Screen.width - Utils.fightGUIScale * 121, Screen.height - (Utils.fightGUIScale * (113 - originIconWidth_1) / 2f + Utils.fightGUIScale * (2 * originIconWidth_1 + 16)));
	private static Vector2 bottomRight_1_7 = new Vector2(Screen.width - Utils.fightGUIScale * 121, Screen.height - (Utils.fightGUIScale * (113 - originIconWidth_1) / 2f + Utils.fightGUIScale * 16));
	/// <summary>
	/// Measured from the right edge near the top. Init uses bottom_1_0 for the tips text
	/// (otherRects[9]) and bottom_1_1 for the tips panel (otherRects[5]) shown while the time-slot
	/// icon is held.
	/// </summary>
	private static Vector2 bottom_1_0 = new Vector2 (Screen.width - Utils.fightGUIScale * 220, Utils.fightGUIScale * 15);
	private static Vector2 bottom_1_1 = new Vector2 (Screen.width - Utils.fightGUIScale * 230, Utils.fightGUIScale * 1);
	/// <summary>
	/// x = -4s starts slightly left of the screen, and y is 20s above the bottom. Init uses these
	/// for the experience bar background (otherRects[6]) and its fill (otherRects[7]).
	/// </summary>
	private static Vector2 bottom_1_2 = new Vector2(Utils.fightGUIScale * (-4), Screen.height - Utils.fightGUIScale * 20);
	private static Vector2 bottom_1_3 = new Vector2(Utils.fightGUIScale * (-4), Screen.height - Utils.fightGUIScale * 20);
	
	/// <summary>
	/// Anchors for the layout used when PlayerManager.isInScene is false. InitScene2 turns them
	/// into playerRectsFuben and otherRectsFuben entries.
	/// </summary>
	private static Vector2 topLeft_2_1 = new Vector2(Utils.fightGUIScale * 0, Utils.fightGUIScale * -6);
	private static Vector2 topLeft_2_2 = new Vector2(Utils.fightGUIScale * 6, Utils.fightGUIScale * 1);
	private static Vector2 topLeft_2_3 = new Vector2(Utils.fightGUIScale * 15, Utils.fightGUIScale * 2);
	private static Vector2 topLeft_2_4 = new Vector2(Utils.fightGUIScale * 15, Utils.fightGUIScale * 16);
	private static Vector2 topLeft_2_5 = new Vector2(Utils.fightGUIScale * 78, Utils.fightGUIScale * 8);
	private static Vector2 topLeft_2_6 = new Vector2(Utils.fightGUIScale * 136, Utils.fightGUIScale * 6);
	private static Vector2 topLeft_2_7 = new Vector2(Utils.fightGUIScale * 161, Utils.fightGUIScale * 16);
	private static Vector2 topLeft_2_8 = new Vector2(Utils.fightGUIScale * 74, Utils.fightGUIScale * 31);
	private static Vector2 topLeft_2_9 = new Vector2(Utils.fightGUIScale * 124, Utils.fightGUIScale * 36);
	private static Vector2 topLeft_2_10 = new Vector2(Utils.fightGUIScale * 127, Utils.fightGUIScale * 41);
	private static Vector2 topLeft_2_11 = new Vector2(Utils.fightGUIScale * 146, Utils.fightGUIScale * 47);
	private static Vector2 topLeft_2_12 = new Vector2(Utils.fightGUIScale * 125, Utils.fightGUIScale * 66);
	private static Vector2 topLeft_2_13 = new Vector2(Utils.fightGUIScale * 128, Utils.fightGUIScale * 72);
	private static Vector2 topLeft_2_14 = new Vector2(Utils.fightGUIScale * 172, Utils.fightGUIScale * 72);
	private static Vector2 topLeft_2_15 = new Vector2(Utils.fightGUIScale * 104, Utils.fightGUIScale * 96);
	private static Vector2 topLeft_2_16 = new Vector2(Utils.fightGUIScale * 0, Utils.fightGUIScale * 250);
	private static Vector2 topLeft_2_17 = new Vector2(Utils.fightGUIScale * 169, Utils.fightGUIScale * 96);
	private static Vector2 topLeft_2_18 = new Vector2(Utils.fightGUIScale * 218, Utils.fightGUIScale * 131);
	private static Vector2 topLeft_2_19 = new Vector2(Utils.fightGUIScale * 214, Utils.fightGUIScale * 141);
	private static Vector2 topLeft_2_20 = new Vector2(Utils.fightGUIScale * 209, Utils.fightGUIScale * 126);
	private static Vector2 topLeft_2_21 = new Vector2(Utils.fightGUIScale * 223, Utils.fightGUIScale * 113);
	private static Vector2 topLeft_2_22 = new Vector2(Utils.fightGUIScale * 288, Utils.fightGUIScale * 100);
	/// <summary>
	/// These are the Scene-layout task-header anchors moved 52 scaled units up, so the task header
	/// sits higher in this layout.
	/// </summary>
	private static Vector2 topLeft_2_23 = new Vector2(Utils.fightGUIScale * 68, Utils.fightGUIScale *  (255-52));
	private static Vector2 topLeft_2_24 = new Vector2(Utils.fightGUIScale * 80, Utils.fightGUIScale *  (265-52));
	private static Vector2 topLeft_2_25 = new Vector2(Utils.fightGUIScale *  0, Utils.fightGUIScale *  (255-52));
	private static Vector2 topLeft_2_26 = new Vector2(Utils.fightGUIScale * 15, Utils.fightGUIScale *  (260-52));
	private static Vector2 topLeft_2_28 = new Vector2(Utils.fightGUIScale * 5, Utils.fightGUIScale *  250);
	private static Vector2 topLeft_2_29 = new Vector2(Utils.fightGUIScale * 69, Utils.fightGUIScale * 262);
	private static Vector2 topLeft_2_30 = new Vector2(Utils.fightGUIScale * 90, Utils.fightGUIScale * 267);
	private static Vector2 topLeft_2_31 = new Vector2(Utils.fightGUIScale * 65, Utils.fightGUIScale * 282);
	private static Vector2 topLeft_2_32 = new Vector2(Utils.fightGUIScale * 90, Utils.fightGUIScale * 283);
	private static Vector2 topLeft_2_33 = new Vector2(Utils.fightGUIScale * 89, Utils.fightGUIScale * 284);
	private static Vector2 topLeft_2_34 = new Vector2(Utils.fightGUIScale * 90, Utils.fightGUIScale * 302);
	private static Vector2 topLeft_2_35 = new Vector2(Utils.fightGUIScale * 93, Utils.fightGUIScale * 307);
	/// <summary>
	/// Centred horizontally: (Screen.width - 201s)/2 centres a 201s-wide rectangle. DrawFubenTime2
	/// draws its panel and text at these points.
	/// </summary>
	private static Vector2 topLeft_2_36 = new Vector2((Screen.width - Utils.fightGUIScale * 201) / 2f, Utils.fightGUIScale * (6 + 22));
	private static Vector2 topLeft_2_37 = new Vector2((Screen.width - Utils.fightGUIScale * 181) / 2f, Utils.fightGUIScale * (14 + 22));
	/// <summary>
	/// Only the y values of these three anchors are used, by otherRectsFuben[14..16] for the boss
	/// bar. The frame's x is recomputed there so that it is centred.
	/// </summary>
	private static Vector2 topLeft_2_38 = new Vector2(Utils.fightGUIScale * 386, Utils.fightGUIScale * (45 - 20));
	private static Vector2 topLeft_2_39 = new Vector2(Utils.fightGUIScale * (386+2+2), Utils.fightGUIScale * (57+25));
	private static Vector2 topLeft_2_40 = new Vector2(Utils.fightGUIScale * (386+2+2), Utils.fightGUIScale * 42);
	
	/// <summary>
	/// Right-edge anchors for the timer panel (otherRectsFuben[0], [1]), the auto-fight and helper
	/// buttons ([2], [3]), and the enemy team rows (playerRectsFuben[35..42]).
	/// </summary>
	private static Vector2 topRight_2_1 = new Vector2(Screen.width - Utils.fightGUIScale * 201, Utils.fightGUIScale * 172);
	private static Vector2 topRight_2_2 = new Vector2(Screen.width - Utils.fightGUIScale * 181, Utils.fightGUIScale * 180);
	private static Vector2 topRight_2_3 = new Vector2(Screen.width - Utils.fightGUIScale * 359, Utils.fightGUIScale * (7));
	private static Vector2 topRight_2_4 = new Vector2(Screen.width - Utils.fightGUIScale * 274, Utils.fightGUIScale * (7));
	private static Vector2 topRight_2_5 = new Vector2(Screen.width - Utils.fightGUIScale * 154, Utils.fightGUIScale * (64));
	private static Vector2 topRight_2_6 = new Vector2(Screen.width - Utils.fightGUIScale * 131, Utils.fightGUIScale * (69));
	private static Vector2 topRight_2_7 = new Vector2(Screen.width - Utils.fightGUIScale * 158, Utils.fightGUIScale * (83));
	private static Vector2 topRight_2_8 = new Vector2(Screen.width - Utils.fightGUIScale * 216, Utils.fightGUIScale * (52));
	private static Vector2 topRight_2_9 = new Vector2(Screen.width - Utils.fightGUIScale * 134, Utils.fightGUIScale * (84));
	private static Vector2 topRight_2_10 = new Vector2(Screen.width - Utils.fightGUIScale * 135, Utils.fightGUIScale * (86));
	private static Vector2 topRight_2_11 = new Vector2(Screen.width - Utils.fightGUIScale * 134, Utils.fightGUIScale * (103));
	private static Vector2 topRight_2_12 = new Vector2(Screen.width - Utils.fightGUIScale * 131, Utils.fightGUIScale * (108));
	private static Vector2 topRight_2_14 = new Vector2(Screen.width - Utils.fightGUIScale * (296), Utils.fightGUIScale * 246);
	private static Vector2 topRight_2_15 = new Vector2(Screen.width - Utils.fightGUIScale * (419), Utils.fightGUIScale * 237);
	private static Vector2 topRight_2_17 = new Vector2(Screen.width - Utils.fightGUIScale * 444, Utils.fightGUIScale * 7);
	/// <summary>
	/// Bottom-right anchors. The first five place the normal-attack button and the four skill
	/// buttons in attackBtnRects; the others place the medicine button, its counter and the chat
	/// button.
	/// </summary>
	private static Vector2 bottomRight_2_1 = new Vector2(Screen.width - Utils.fightGUIScale * 176, Screen.height - Utils.fightGUIScale * 160);
	private static Vector2 bottomRight_2_2 = new Vector2(Screen.width - Utils.fightGUIScale * 102, Screen.height - Utils.fightGUIScale * 265);
	private static Vector2 bottomRight_2_3 = new Vector2(Screen.width - Utils.fightGUIScale * 200, Screen.height - Utils.fightGUIScale * 272);
	private static Vector2 bottomRight_2_4 = new Vector2(Screen.width - Utils.fightGUIScale * 271, Screen.height - Utils.fightGUIScale * 209);
	private static Vector2 bottomRight_2_5 = new Vector2(Screen.width - Utils.fightGUIScale * 291, Screen.height - Utils.fightGUIScale * 113);
	private static Vector2 bottomRight_2_6 = new Vector2(Screen.width - Utils.fightGUIScale * 106, Screen.height - Utils.fightGUIScale * 372);
	private static Vector2 bottomRight_2_7 = new Vector2(Screen.width - Utils.fightGUIScale * 222, Screen.height - Utils.fightGUIScale * 379);
	private static Vector2 bottomRight_2_8 = new Vector2(Screen.width - Utils.fightGUIScale * 387, Screen.height - Utils.fightGUIScale * 109);
	private static Vector2 bottomRight_2_9 = new Vector2(Screen.width - Utils.fightGUIScale * 530, Screen.height - Utils.fightGUIScale * 94);
	private static Vector2 bottomRight_2_10 = new Vector2(Screen.width - Utils.fightGUIScale * 172, Screen.height - Utils.fightGUIScale * 340);
	
	/// <summary>
	/// Draw renders the ButtonList areas only while this is true. GroupButtons sets it to false
	/// before refilling the areas and back to true afterwards, so it stays false until the first
	/// GroupButtons call.
	/// </summary>
	private bool updateBtnsFlag=false;
	
	/// <summary>
	/// GroupButtons fills each ButtonList with the BtnItems whose showArea matches, and Draw draws
	/// them. The last three constructor arguments are the icon size and the scaled start point; the
	/// first two are interpreted by ButtonList.
	/// </summary>
	private ButtonList topRightArea_1 = new ButtonList(0, 1, iconWidth_2, topRight_1_6.x, topRight_1_6.y);
	private ButtonList topRightArea_2 = new ButtonList(0, 1, iconWidth_2, topRight_1_7.x, topRight_1_7.y);
	// 角色界面
	private ButtonList bottomArea_1 = new ButtonList(0, 1, iconWidth_1, bottomRight_1_5.x, bottomRight_1_5.y);
	private ButtonList bottomArea_2 = new ButtonList(0, 1, iconWidth_1, bottomRight_1_6.x, bottomRight_1_6.y);
	/// <summary>
	/// Drawn only while isMenuShow_1 is false, in place of bottomArea_1 and bottomArea_2.
	/// </summary>
	private ButtonList bottomArea_3 = new ButtonList(0, 3, iconWidth_1, bottomRight_1_7.x, bottomRight_1_7.y);
	// 系统
	private ButtonList bottomRightArea_1 = new ButtonList(1, 3, iconWidth_1, bottomRight_1_3.x, bottomRight_1_3.y);
	/// <summary>
	/// Drawn with bottomArea_3 while the menu is hidden; bottomRightArea_1 is drawn while it is
	/// shown.
	/// </summary>
	private ButtonList bottomRightArea_2 = new ButtonList(1, 3, iconWidth_1, bottomRight_1_4.x, bottomRight_1_4.y);
	
	/// <summary>
	/// Holds the buttons whose showArea is topLeft_2. It is sorted and drawn but never animated.
	/// </summary>
	private ButtonList topLeftArea_2 = new ButtonList(0, 0, iconWidth_4, topLeft_1_22.x, topLeft_1_22.y);
	
	/// <summary>
	/// Animation progress from 0 to 1 for the two menus. MenuUpdate_N adds 3 * deltaTime per frame,
	/// so one open or close takes about a third of a second.
	/// </summary>
	private float speed_1=0;
	private float speed_2=0;
	
	/// <summary>
	/// True while the matching menu animation runs. ToggleMenuBtn_N sets it, and MenuUpdate_N
	/// clears it when progress reaches 1.
	/// </summary>
	private bool grow_1=false;
	private bool grow_2=false;
		
	/// <summary>
	/// Icon rotation in degrees: rotateAngle_1 moves between 0 and 45 for the "more" button, and
	/// rotateAngle_2 between 0 and 180 for the task arrow. rotateAngle_2 also sets how far the task
	/// panel slides in DrawTaskIndicator.
	/// </summary>
	private float rotateAngle_1=0;
	private float rotateAngle_2=0;
	
	/// <summary>
	/// Chooses which bottom areas Draw shows. ToggleMenuBtn_1 sets it at the start of an animation,
	/// and only the end of a closing animation clears it, so the menu stays visible while it
	/// animates shut.
	/// </summary>
	private bool isMenuShow_1=false;
	/// <summary>
	/// Flips only when an animation ends, so during an animation it still holds the state the menu
	/// is leaving.
	/// </summary>
	private bool isMenuStatus_1=false; // false关闭 ,true 开启	
	
	private bool isMenuShow_2=false;
	public bool isMenuStatus_2=false; // false关闭 ,true 开启	
	
	/// <summary>
	/// Called by GroupButtons after all buttons are added, so each area orders its full set.
	/// </summary>
	private void ButtonListSortOrder()
	{
		topRightArea_1.SortOrder();
		topRightArea_2.SortOrder();
		bottomArea_1.SortOrder();
		bottomArea_2.SortOrder();
		bottomArea_3.SortOrder();
		bottomRightArea_1.SortOrder();
		bottomRightArea_2.SortOrder();
		topLeftArea_2.SortOrder();
	}
	
	/// <summary>
	/// Only topRightArea_1 passes true; what the flag changes is decided inside ButtonList.
	/// </summary>
	private void ButtonListCalculListLength()
	{
		topRightArea_1.CalculListLength(true);
		topRightArea_2.CalculListLength(false);
		bottomArea_1.CalculListLength(false);
		bottomArea_2.CalculListLength(false);
		bottomArea_3.CalculListLength(false);
		bottomRightArea_1.CalculListLength(false);
		bottomRightArea_2.CalculListLength(false);
		topLeftArea_2.CalculListLength(false);
	}
	
	/// <summary>
	/// Empties all eight areas so that GroupButtons can refill them from allBtns without
	/// duplicates.
	/// </summary>
	private void ButtonListClear()
	{
		topRightArea_1.Clear();
		topRightArea_2.Clear();
		bottomArea_1.Clear();
		bottomArea_2.Clear();
		bottomArea_3.Clear();
		bottomRightArea_1.Clear();
		bottomRightArea_2.Clear();
		topLeftArea_2.Clear();
	}
	
	/// <summary>
	/// Interpolates the "more" icon angle from the state being left: closed goes 0→45, open goes
	/// 45→0. At speed 0.5 the angle is 22.5 either way. The same speed and state go to the five
	/// bottom areas so their rectangles animate with it; the top areas are not animated.
	/// </summary>
	private void ButtonListUpdate_1(float speed,bool isMenuStatus)
	{
		if(!isMenuStatus_1)
		{
			rotateAngle_1 = Mathf.Lerp(0,45,speed);	
		}
		else
		{
			rotateAngle_1 = Mathf.Lerp(45,0,speed);	
		}
		
		bottomArea_1.UpdateRects(speed,isMenuStatus);
		bottomArea_2.UpdateRects(speed,isMenuStatus);
		bottomArea_3.UpdateRects(speed,isMenuStatus);
		bottomRightArea_1.UpdateRects(speed,isMenuStatus);
		bottomRightArea_2.UpdateRects(speed,isMenuStatus);
	}
	
	/// <summary>
	/// Only rotates the task arrow: 0→180 while opening and 180→0 while closing. DrawTaskIndicator
	/// reads the same angle to slide the panel, so the arrow and the panel move together.
	/// </summary>
	private void ButtonListUpdate_2(float speed,bool isMenuStatus)
	{
		if(!isMenuStatus_2)
		{
			rotateAngle_2 = Mathf.Lerp(0,180,speed);	
		}
		else
		{
			rotateAngle_2 = Mathf.Lerp(180,0,speed);	
		}
	}
	
	/// <summary>
	/// Puts the five animated areas at (1, false), the same end position MenuUpdate_1 applies when
	/// an opening animation finishes. It does not change isMenuStatus_1.
	/// </summary>
	private void InitButtonList()
	{
		bottomArea_1.UpdateRects(1,false);
		bottomArea_2.UpdateRects(1,false);
		bottomArea_3.UpdateRects(1,false);
		bottomRightArea_1.UpdateRects(1,false);
		bottomRightArea_2.UpdateRects(1,false);
		isMenuShow_2 = true;
	}
#endregion
	
#region 基本初始化
	
	/// <summary>
	/// When true, Draw returns at once and draws nothing; Update keeps running timers and input.
	/// </summary>
	private bool isHideAll=false;
	public bool HideAllUI 
	{
 		get { return isHideAll; }
  		set { isHideAll = value; }
	}
	/// <summary>
	/// Fifteen Resources textures loaded by Init and addressed by fixed index in the draw helpers;
	/// for example, 10 to 14 are used by the task header and task rows. Free unloads them.
	/// </summary>
	private Texture2D[] playerTexs;
	private Texture2D[] otherTexs;
	
	/// <summary>
	/// Layout rectangles shared by both layouts, filled in Init.
	/// </summary>
	private Rect[] otherRects;
	
	/// <summary>
	/// Helper entries keyed by their own id from ti_zhushou.dat. zhuShouTypes, below, is keyed by
	/// row position in its file, not by the id stored in that row.
	/// </summary>
	public Dictionary<int, ZhuShou> zhuShous = new Dictionary<int, ZhuShou>();
	public Dictionary<int, ZhuShouType> zhuShouTypes = new Dictionary<int, ZhuShouType>();
	
	/// <summary>
	/// All textures and rectangles are built here at construction, through Init.
	/// </summary>
	public FightGUI() {
		Init();
	}
	
	/// <summary>
	/// gdata starts hidden, so Draw shows nothing until Open is called. InitScene must run before
	/// InitScene2, because InitScene2 reads playerRectsScene[25] to set taskItemHeight.
	/// </summary>
	private void Init()
	{
		gdata = new GuiData();
		gdata.isShow=false;
		gdata.x = 0;
		gdata.y = 0;
		gdata.id = GUIDef.GUI_FightGUI;
		// A full-width strip 185 units tall, scaled by Utils.scaleY rather than fightGUIScale.
		tipsRect = tipsRect = new Rect(0*Utils.scaleX,0*Utils.scaleY,Screen.width,185 * Utils.scaleY);
		tipsStyle = new GUIStyle();
		tipsStyle.richText=true;
		tipsStyle.wordWrap=true;
		tipsStyle.alignment = TextAnchor.MiddleCenter;
		tipsStyle.normal.textColor=Color.white;
		tipsStyle.font = CommonFont.commonFont;
		tipsStyle.fontSize = CommonFont.Size22;
		playerTexs = new Texture2D[15];
		playerTexs[0] = (Texture2D)Resources.Load("UI/ui_anniu4_up",typeof(Texture2D));
		playerTexs[1] = (Texture2D)Resources.Load("UI/ui_zhujiemian_dengjikuang",typeof(Texture2D));
		playerTexs[2] = (Texture2D)Resources.Load("UI/ui_zhujiemian_zhandoulitubiao",typeof(Texture2D));
		playerTexs[3] = (Texture2D)Resources.Load("UI/ui_zhujiemian_zuoqi_shang",typeof(Texture2D));
		playerTexs[4] = (Texture2D)Resources.Load("UI/ui_zhujiemian_zuoqi_xia",typeof(Texture2D));
		playerTexs[5] = (Texture2D)Resources.Load("UI/ui_zhujiemian_chonwu",typeof(Texture2D));
		playerTexs[6] = (Texture2D)Resources.Load("UI/ui_zhujiemian_chonwuxuelian",typeof(Texture2D));
		playerTexs[7] = (Texture2D)Resources.Load("UI/ui_zhujiemian_chonwulanlian",typeof(Texture2D));
		playerTexs[8] = (Texture2D)Resources.Load("UI/ui_zhujiemian_chonwujinyandi",typeof(Texture2D));
		playerTexs[9] = (Texture2D)Resources.Load("UI/ui_zhujiemian_chongwugongji",typeof(Texture2D));
		playerTexs[10] = (Texture2D)Resources.Load("UI/ui_anniu1_up",typeof(Texture2D));
		playerTexs[11] = (Texture2D)Resources.Load("UI/ui_zhujiemian_1",typeof(Texture2D));
		playerTexs[12] = (Texture2D)Resources.Load("UI/ui_anniu2_down",typeof(Texture2D));
		playerTexs[13] = (Texture2D)Resources.Load("UI/ui_zhujiemian_renwusuohui2",typeof(Texture2D));
		playerTexs[14] = (Texture2D)Resources.Load("UI/ui_zhujiemian_renwudikuang",typeof(Texture2D));
		
		// Indices 0, 12 and 13 are the time-slot icons. Indices 10, 2, 3 and 4 are the one- to
		// four-bar signal icons used by DrawSignalStrength.
		otherTexs = new Texture2D[15];
		otherTexs[0] = (Texture2D)Resources.Load("UI/ui_zhujiemian_shijian_baitian",typeof(Texture2D));
		otherTexs[1] = (Texture2D)Resources.Load("UI/ui_zhujiemian_shijian_baikuang",typeof(Texture2D));
		otherTexs[2] = (Texture2D)Resources.Load("UI/ui_zhujiemian_shijian_wanluocha",typeof(Texture2D));
		otherTexs[3] = (Texture2D)Resources.Load("UI/ui_zhujiemian_shijian_wanluolian",typeof(Texture2D));
		otherTexs[4] = (Texture2D)Resources.Load("UI/ui_zhujiemian_shijian_wanluo",typeof(Texture2D));
		otherTexs[5] = (Texture2D)Resources.Load("UI/ui_zhujiemian_chonwu2",typeof(Texture2D));
		otherTexs[6] = (Texture2D)Resources.Load("UI/ui_zhujiemian_jinyantiaodi",typeof(Texture2D));
		otherTexs[7] = (Texture2D)Resources.Load("UI/ui_dengli_jiazai_jiazaitiao",typeof(Texture2D));
		otherTexs[8] = (Texture2D)Resources.Load("UI/ui_zhujiemian_liaotian",typeof(Texture2D));
		otherTexs[9] = (Texture2D)Resources.Load("UI/ui_zhujiemian_ditudiban",typeof(Texture2D));
		otherTexs[10] = (Texture2D)Resources.Load("UI/ui_zhujiemian_shijian_wanluowu",typeof(Texture2D));
		otherTexs[11] = (Texture2D)Resources.Load("UI/ui_zhujiemian_GM",typeof(Texture2D));
		otherTexs[12] = (Texture2D)Resources.Load("UI/ui_zhujiemian_shijian_huanghun",typeof(Texture2D));
		otherTexs[13] = (Texture2D)Resources.Load("UI/ui_zhujiemian_shijian_yewan",typeof(Texture2D));
		otherTexs[14] = (Texture2D)Resources.Load("UI/ui_ditu32",typeof(Texture2D));
		
		// 0 is the time-slot icon and its hold-button, 1–2 the clock, 3 the signal icon, 4 the
		// minimap, 5 and 9 the tips panel and text, 6–7 the experience bar, 8 the chat button.
		// Entry 10 is a strip 564s wide centred horizontally for the auto-path text.
		otherRects = new Rect[11];
		otherRects[0] = new Rect(topRight_1_1.x, topRight_1_1.y,Utils.fightGUIScale * 63,Utils.fightGUIScale * 63);
		otherRects[1] = new Rect(topRight_1_2.x, topRight_1_2.y,Utils.fightGUIScale * 101,Utils.fightGUIScale * 37);
		otherRects[2] = new Rect(topRight_1_3.x, topRight_1_3.y,Utils.fightGUIScale * 61,Utils.fightGUIScale * 17);
		otherRects[3] = new Rect(topRight_1_4.x, topRight_1_4.y,Utils.fightGUIScale * 42,Utils.fightGUIScale * 29);
		otherRects[4] = new Rect(topRight_1_5.x, topRight_1_5.y,Utils.fightGUIScale * 183,Utils.fightGUIScale * 134);
		otherRects[5] = new Rect(bottom_1_1.x, bottom_1_1.y,Utils.fightGUIScale * 210,Utils.fightGUIScale * 130);
		otherRects[6] = new Rect(bottom_1_2.x, bottom_1_2.y,Utils.fightGUIScale * 1286,Utils.fightGUIScale * 25);
		otherRects[7] = new Rect(bottom_1_3.x, bottom_1_3.y,Utils.fightGUIScale * 1287,Utils.fightGUIScale * 25);
		otherRects[8] = new Rect(bottomRight_2_9.x, bottomRight_2_9.y,Utils.fightGUIScale * 70,Utils.fightGUIScale * 60);
		otherRects[9] = new Rect(bottom_1_0.x, bottom_1_0.y,Utils.fightGUIScale * 170,Utils.fightGUIScale * 110);
		otherRects[10] = new Rect((Screen.width - Utils.fightGUIScale * 564) / 2f,Utils.fightGUIScale * 222,Utils.fightGUIScale * 564,Utils.fightGUIScale * 28);
		
		redDotTex = (Texture2D)Resources.Load("UI/ui_tafang_yuanquan_hong",typeof(Texture2D));
		
		// InitScene fills the Scene arrays first because InitScene2 reads playerRectsScene[25].
		InitScene();
		InitScene2();
	}
#endregion
	
#region 关卡界面资源初始化
	
	private Texture2D[] playerTexsScene;
	private Texture2D[] dynTexs;
	public Rect dynRect;
	private Rect[] playerRectsScene;
	/// <summary>
	/// -1 means no dynamic button; Draw reacts only to 1, 2 or 3.
	/// </summary>
	public int dynType=-1; // 1福利 2优惠卡 3投资卡
	
	/// <summary>
	/// Loads the Scene-layout textures and rectangles and the task panel's slider.
	/// </summary>
	private void InitScene()
	{
		playerTexsScene = new Texture2D[8];
		playerTexsScene[0] = (Texture2D)Resources.Load("UI/ui_zhujiemian_renwuditu",typeof(Texture2D));
		playerTexsScene[1] = (Texture2D)Resources.Load("UI/ui_zhujiemian_zhandoulidi",typeof(Texture2D));
		playerTexsScene[2] = (Texture2D)Resources.Load("UI/ui_zhujiemian_renwutilidi",typeof(Texture2D));
		playerTexsScene[3] = (Texture2D)Resources.Load("UI/ui_lantiao",typeof(Texture2D));
		playerTexsScene[4] = (Texture2D)Resources.Load("UI/ui_huobi_tili",typeof(Texture2D));
		playerTexsScene[5] = (Texture2D)Resources.Load("UI/ui_huobi_zengjiaup",typeof(Texture2D));
		playerTexsScene[6] = (Texture2D)Resources.Load("UI/ui_zhujiemian_xuanzhuandikuang",typeof(Texture2D));
		playerTexsScene[7] = (Texture2D)Resources.Load("UI/ui_zhujiemian_xuanzhuan",typeof(Texture2D));
		// Indexed by dynType - 1 in Draw: dynType 1 draws [0], 2 draws [1] and 3 draws [2].
		dynTexs = new Texture2D[3];
		dynTexs[0] = (Texture2D)Resources.Load("UI/ui_zhujiemian_wabao",typeof(Texture2D));
		dynTexs[1] = (Texture2D)Resources.Load("UI/ui_zhujiemian_youhui",typeof(Texture2D));
		dynTexs[2] = (Texture2D)Resources.Load("UI/ui_zhujiemian_touzi",typeof(Texture2D));
		// Entry 14 is the task panel's clipping area. Entries 25 and 27–29 are one task row's
		// background and three labels, relative to entry 14 (see topLeft_1_27).
		playerRectsScene = new Rect[30];
		playerRectsScene[0] = new Rect(topLeft_1_1.x, topLeft_1_1.y,Utils.fightGUIScale * 136,Utils.fightGUIScale * 126);
		playerRectsScene[1] = new Rect(topLeft_1_2.x, topLeft_1_2.y,Utils.fightGUIScale * 49,Utils.fightGUIScale * 49);
		playerRectsScene[2] = new Rect(topLeft_1_3.x, topLeft_1_3.y,Utils.fightGUIScale * 30,Utils.fightGUIScale * 23);
		playerRectsScene[3] = new Rect(topLeft_1_4.x, topLeft_1_4.y,Utils.fightGUIScale * 31,Utils.fightGUIScale * 23);
		playerRectsScene[4] = new Rect(topLeft_1_5.x, topLeft_1_5.y,Utils.fightGUIScale * 251,Utils.fightGUIScale * 88);
		playerRectsScene[5] = new Rect(topLeft_1_6.x, topLeft_1_6.y,Utils.fightGUIScale * 185,Utils.fightGUIScale * 27);
		playerRectsScene[6] = new Rect(topLeft_1_7.x, topLeft_1_7.y,Utils.fightGUIScale * 27,Utils.fightGUIScale * 36);
		playerRectsScene[7] = new Rect(topLeft_1_8.x, topLeft_1_8.y,Utils.fightGUIScale * 143,Utils.fightGUIScale * 20);
		playerRectsScene[8] = new Rect(topLeft_1_9.x, topLeft_1_9.y,Utils.fightGUIScale * 153,Utils.fightGUIScale * 41);
		playerRectsScene[9] = new Rect(topLeft_1_10.x, topLeft_1_10.y,Utils.fightGUIScale * 150,Utils.fightGUIScale * 38);
		playerRectsScene[10] = new Rect(topLeft_1_11.x, topLeft_1_11.y,Utils.fightGUIScale * 31,Utils.fightGUIScale * 30);
		playerRectsScene[11] = new Rect(topLeft_1_12.x, topLeft_1_12.y,Utils.fightGUIScale * 106,Utils.fightGUIScale * 20);
		playerRectsScene[12] = new Rect(topLeft_1_13.x, topLeft_1_13.y,Utils.fightGUIScale * 41,Utils.fightGUIScale * 41);
		playerRectsScene[13] = new Rect(topLeft_1_14.x, topLeft_1_14.y,Utils.fightGUIScale * 58,Utils.fightGUIScale * 58);
		playerRectsScene[14] = new Rect(topLeft_1_15.x, topLeft_1_15.y,Utils.fightGUIScale * 261,Utils.fightGUIScale * 180);
		playerRectsScene[15] = new Rect(topLeft_1_16.x, topLeft_1_16.y,Utils.fightGUIScale * 58,Utils.fightGUIScale * 58);
		playerRectsScene[16] = new Rect(topLeft_1_17.x, topLeft_1_17.y,Utils.fightGUIScale * 56,Utils.fightGUIScale * 9);
		playerRectsScene[17] = new Rect(topLeft_1_18.x, topLeft_1_18.y,Utils.fightGUIScale * 58,Utils.fightGUIScale * 6);
		playerRectsScene[18] = new Rect(topLeft_1_19.x, topLeft_1_19.y,Utils.fightGUIScale * 72,Utils.fightGUIScale * 28);
		playerRectsScene[19] = new Rect(topLeft_1_20.x, topLeft_1_20.y,Utils.fightGUIScale * 51,Utils.fightGUIScale * 15);
		playerRectsScene[20] = new Rect(topLeft_1_21.x, topLeft_1_21.y,Utils.fightGUIScale * 35,Utils.fightGUIScale * 35);
		playerRectsScene[21] = new Rect(topLeft_1_23.x, topLeft_1_23.y,Utils.fightGUIScale * 126,Utils.fightGUIScale * 50);
		playerRectsScene[22] = new Rect(topLeft_1_24.x, topLeft_1_24.y,Utils.fightGUIScale * 31,Utils.fightGUIScale * 30);
		playerRectsScene[23] = new Rect(topLeft_1_25.x, topLeft_1_25.y,Utils.fightGUIScale * 70,Utils.fightGUIScale * 50);
		playerRectsScene[24] = new Rect(topLeft_1_26.x, topLeft_1_26.y,Utils.fightGUIScale * 40,Utils.fightGUIScale * 40);
		playerRectsScene[25] = new Rect(topLeft_1_27.x, topLeft_1_27.y,Utils.fightGUIScale * 261, Utils.fightGUIScale * 60);
		playerRectsScene[26] = new Rect(bottomRight_1_1.x, bottomRight_1_1.y,Utils.fightGUIScale * 113,Utils.fightGUIScale * 113);
		playerRectsScene[27] = new Rect(topLeft_1_28.x, topLeft_1_28.y, Utils.fightGUIScale * 235, Utils.fightGUIScale * 20);
		playerRectsScene[28] = new Rect(topLeft_1_29.x, topLeft_1_29.y, Utils.fightGUIScale * 180, Utils.fightGUIScale * 20);
		playerRectsScene[29] = new Rect(topLeft_1_30.x, topLeft_1_30.y, Utils.fightGUIScale * 60, Utils.fightGUIScale * 20);
		
		// The slider covers the task panel, offset by gdata.x/y, which Init sets to 0. Update
		// stores its SliderUpDown result in sliderY, which scrolls the task rows.
		sliderControl = new SliderControl(new Rect(playerRectsScene[14].x+gdata.x,playerRectsScene[14].y+gdata.y,playerRectsScene[14].width,playerRectsScene[14].height), 
 		Control.inputManager ,gdata,1,0);
		// The task list starts unscrolled.
		sliderY = 0f;
	}
#endregion
	
#region 战斗界面资源初始化
	private Texture2D normalBtnUp = null;
	private Texture2D normalBtnDown = null;
	
	private Texture2D skillBtnUp = null;
	private Texture2D skillBtnDown = null;
	
	private Rect[] attackBtnRects;
	/// <summary>
	/// Five buttons paired by index with attackBtnRects, skillMarks and PlayerManager.playerSkills.
	/// </summary>
	private MultipleButton[] attackBtn = null; // 技能按钮

	private Texture2D medicineBtnTexUp = null;
	private Texture2D medicineBtnTexDown = null;
	
	private MultipleButton medicineButton = null;

	
	private GUIStyle skillBtnStyle;

	/// <summary>
	/// Cooldown overlays for the five attack buttons. Their MarkMaterial is used to draw each skill
	/// icon, and ColdDown blocks presses while a skill cools.
	/// </summary>
	private SkillMark[] skillMarks;
	private int[] skillId;

	private PlayerSkill clickPlayerSkill = null;
	
	/// <summary>
	/// Cooldown for the medicine button. It stays null until ColdMedicine first gets a positive
	/// time, and until then the button is never blocked.
	/// </summary>
	public SkillMark coldHPMarks = null;
	
	private Texture2D texSkillUnLock;
	
	private Texture2D magicKeyBtnTex = null;
	
	/// <summary>
	/// Countdown in seconds for the current challenge. When Update takes it below zero it is
	/// clamped to 0 and a 10-second exit countdown starts.
	/// </summary>
	public float fLimitTime;
	
	public int timeCounterType = 0; // 0 coundown look fLimitTime, 1 counterup started from 0
	public float normalCounter=0; // 单纯时间计数

	/// <summary>
	/// Hit count since the last pause. LocalPlayerHitDelegate raises it, and Update sets it back to
	/// 0 after 4 seconds without a hit.
	/// </summary>
	private int iBattleCount = 0;
	private float lastHitTime = 0;
	private BattleNumberMsg battleNumber;
	
	private Rect rectPlayerIconBtn;
	private Rect rectCallGM;
	
	private Texture2D[] playerTexsFuben;
	private Rect[] playerRectsFuben;
	/// <summary>
	/// -1 means no exit countdown. Draw shows the leave message while the value is 0 or more, and
	/// when the count runs out Update calls HandleExitCheckpoint.
	/// </summary>
	public float fFubenCountDownTime = -1;
	
	private Texture2D[] otherTexsFuben;
	private Rect[] otherRectsFuben;
	
	/// <summary>
	/// Both -1 when idle. Update counts a positive value down and stops at 0, and Draw shows it
	/// only while it is above 0.
	/// </summary>
	public float fFightLimitTime = -1;
	public float fReadyTime=-1;
	
	/// <summary>
	/// The task row clicked in DrawTaskIndicator, kept for event 213, which SwitchModule handles
	/// later in the same call chain.
	/// </summary>
	private Task clickTask = null;
	
	/// <summary>
	/// Loads the textures and rectangles for the layout used when PlayerManager.isInScene is false,
	/// and sets the shared task row height.
	/// </summary>
	private void InitScene2()
	{
		normalBtnUp = (Texture2D)Resources.Load("UI/ui_pugong_up",typeof(Texture2D));
		normalBtnDown = (Texture2D)Resources.Load("UI/ui_pugong_down",typeof(Texture2D));
		
		skillBtnUp = (Texture2D)Resources.Load("UI/ui_jineng_up",typeof(Texture2D));
		skillBtnDown = (Texture2D)Resources.Load("UI/ui_jineng_down",typeof(Texture2D));
		texSkillUnLock = (Texture2D)Resources.Load("UI/ui_suo",typeof(Texture2D));
		
		magicKeyBtnTex = (Texture2D)Resources.Load("UI/ui_fabao",typeof(Texture2D)); 		// 法宝
		
		// Entry 0 is the large 131s normal-attack button and entries 1–4 are the 94s skill
		// buttons, matching attackBtn and skillMarks by index.
		attackBtnRects = new Rect[5];
		attackBtnRects[0] = new Rect(bottomRight_2_1.x,bottomRight_2_1.y,Utils.fightGUIScale * 131,Utils.fightGUIScale * 131);
		attackBtnRects[1] = new Rect(bottomRight_2_2.x,bottomRight_2_2.y,Utils.fightGUIScale * 94,Utils.fightGUIScale * 94);
		attackBtnRects[2] = new Rect(bottomRight_2_3.x,bottomRight_2_3.y,Utils.fightGUIScale * 94,Utils.fightGUIScale * 94);
		attackBtnRects[3] = new Rect(bottomRight_2_4.x,bottomRight_2_4.y,Utils.fightGUIScale * 94,Utils.fightGUIScale * 94);
		attackBtnRects[4] = new Rect(bottomRight_2_5.x,bottomRight_2_5.y,Utils.fightGUIScale * 94,Utils.fightGUIScale * 94);
		attackBtn = new MultipleButton[5];
		attackBtn[0] = new MultipleButton(0,normalBtnUp,normalBtnDown,true);
		attackBtn[1] = new MultipleButton(0,skillBtnUp,skillBtnDown,false);
		attackBtn[2] = new MultipleButton(0,skillBtnUp,skillBtnDown,false);
		attackBtn[3] = new MultipleButton(0,skillBtnUp,skillBtnDown,false);
		attackBtn[4] = new MultipleButton(0,skillBtnUp,skillBtnDown,false);
		
		medicineBtnTexUp = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_xueping_up",typeof(Texture2D));
		medicineBtnTexDown = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_xueping_down",typeof(Texture2D));
		medicineButton = new MultipleButton(0,medicineBtnTexUp,medicineBtnTexDown, false);

		// Each mark starts with no cooldown; ColdSkill and ResetSkillCold change them later.
		skillMarks = new SkillMark[5];
		for (int i=0; i<skillMarks.Length; i++) {
			skillMarks[i] = new SkillMark(0.0f);
		}

		skillBtnStyle = new GUIStyle();
		skillBtnStyle.normal.background = skillBtnUp;
        skillBtnStyle.active.background = skillBtnDown;
	
		// The same invisible button over the portrait in both layouts. It raises event 200.
		rectPlayerIconBtn = new Rect(Utils.fightGUIScale * 20,Utils.fightGUIScale * 0,Utils.fightGUIScale * 86,Utils.fightGUIScale * 86);
		rectCallGM = new Rect(topLeft_1_22.x,topLeft_1_22.y,iconWidth_4,iconWidth_4);
		
		playerTexsFuben = new Texture2D[13];
		playerTexsFuben[0] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_di",typeof(Texture2D));
		playerTexsFuben[1] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_zhandoulidiban",typeof(Texture2D));
		playerTexsFuben[2] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_HPdiban",typeof(Texture2D));
		playerTexsFuben[3] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_HP",typeof(Texture2D));
		playerTexsFuben[4] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_landi",typeof(Texture2D));
		playerTexsFuben[5] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_MP",typeof(Texture2D));
		playerTexsFuben[6] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_zudui_renwukuang",typeof(Texture2D));
		playerTexsFuben[7] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_zudui_heikuang",typeof(Texture2D));
		playerTexsFuben[8] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_zudui_renwu dikuang",typeof(Texture2D));
		playerTexsFuben[9] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_zudui_HPdi",typeof(Texture2D));
		playerTexsFuben[10] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_zudui_HP",typeof(Texture2D));
		playerTexsFuben[11] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_zudui_MPdi",typeof(Texture2D));
		playerTexsFuben[12] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_zudui_MP",typeof(Texture2D));
		
		// Entries 14–21 are one own-team member row, repeated at steps of entry 14's height.
		// Entries 35–42 are one enemy row, repeated at steps of entry 38's height.
		playerRectsFuben = new Rect[43];
		playerRectsFuben[0] = new Rect(topLeft_2_1.x, topLeft_2_1.y,Utils.fightGUIScale * 136,Utils.fightGUIScale * 126);
		playerRectsFuben[1] = new Rect(topLeft_2_2.x, topLeft_2_2.y,Utils.fightGUIScale * 49,Utils.fightGUIScale * 48);
		playerRectsFuben[2] = new Rect(topLeft_2_3.x, topLeft_2_3.y,Utils.fightGUIScale * 26,Utils.fightGUIScale * 15);
		playerRectsFuben[3] = new Rect(topLeft_2_4.x, topLeft_2_4.y,Utils.fightGUIScale * 29,Utils.fightGUIScale * 24);
		playerRectsFuben[4] = new Rect(topLeft_2_5.x, topLeft_2_5.y,Utils.fightGUIScale * 222,Utils.fightGUIScale * 39);
		playerRectsFuben[5] = new Rect(topLeft_2_6.x, topLeft_2_6.y,Utils.fightGUIScale * 27,Utils.fightGUIScale * 36);
		playerRectsFuben[6] = new Rect(topLeft_2_7.x, topLeft_2_7.y,Utils.fightGUIScale * 103,Utils.fightGUIScale * 16);
		playerRectsFuben[7] = new Rect(topLeft_2_8.x, topLeft_2_8.y,Utils.fightGUIScale * 249,Utils.fightGUIScale * 68);
		playerRectsFuben[8] = new Rect(topLeft_2_9.x, topLeft_2_9.y,Utils.fightGUIScale * 196,Utils.fightGUIScale * 38);
		playerRectsFuben[9] = new Rect(topLeft_2_10.x, topLeft_2_10.y,Utils.fightGUIScale * 188,Utils.fightGUIScale * 31);
		playerRectsFuben[10] = new Rect(topLeft_2_11.x, topLeft_2_11.y,Utils.fightGUIScale * 152,Utils.fightGUIScale * 16);
		playerRectsFuben[11] = new Rect(topLeft_2_12.x, topLeft_2_12.y,Utils.fightGUIScale * 196,Utils.fightGUIScale * 29);
		playerRectsFuben[12] = new Rect(topLeft_2_13.x, topLeft_2_13.y,Utils.fightGUIScale * 188,Utils.fightGUIScale * 22);
		playerRectsFuben[13] = new Rect(topLeft_2_14.x, topLeft_2_14.y,Utils.fightGUIScale * 99,Utils.fightGUIScale * 16);
		
		// Member-row template: the 96s square at [14] is the portrait and also the row step, with
		// name, frame and HP/MP bars at [15]–[21].
		playerRectsFuben[14] = new Rect(topLeft_2_28.x,topLeft_2_28.y,Utils.fightGUIScale * 96,Utils.fightGUIScale * 96);
		playerRectsFuben[15] = new Rect(topLeft_2_29.x, topLeft_2_29.y, Utils.fightGUIScale * 150, Utils.fightGUIScale * 29);
		playerRectsFuben[16] = new Rect(topLeft_2_30.x, topLeft_2_30.y, Utils.fightGUIScale * 123, Utils.fightGUIScale * 18);
		playerRectsFuben[17] = new Rect(topLeft_2_31.x,topLeft_2_31.y,Utils.fightGUIScale * 156,Utils.fightGUIScale * 55);
		playerRectsFuben[18] = new Rect(topLeft_2_32.x,topLeft_2_32.y,Utils.fightGUIScale * 130,Utils.fightGUIScale * 26);
		playerRectsFuben[19] = new Rect(topLeft_2_33.x,topLeft_2_33.y,Utils.fightGUIScale * 130,Utils.fightGUIScale * 25);
		playerRectsFuben[20] = new Rect(topLeft_2_34.x,topLeft_2_34.y,Utils.fightGUIScale * 130,Utils.fightGUIScale * 20);
		playerRectsFuben[21] = new Rect(topLeft_2_35.x,topLeft_2_35.y,Utils.fightGUIScale * 122,Utils.fightGUIScale * 13);
		
		playerRectsFuben[22] = new Rect(topLeft_2_15.x, topLeft_2_15.y,Utils.fightGUIScale * 58,Utils.fightGUIScale * 58);
		// Task panel clipping area for this layout. It matches the Scene layout's [14] size but
		// sits 50 units higher.
		playerRectsFuben[23] = new Rect(topLeft_2_16.x, topLeft_2_16.y,Utils.fightGUIScale * 261,Utils.fightGUIScale * 180);
		playerRectsFuben[24] = new Rect(topLeft_2_17.x, topLeft_2_17.y,Utils.fightGUIScale * 58,Utils.fightGUIScale * 58);
		playerRectsFuben[25] = new Rect(topLeft_2_18.x,topLeft_2_18.y,Utils.fightGUIScale * 56,Utils.fightGUIScale * 9);
		playerRectsFuben[26] = new Rect(topLeft_2_19.x,topLeft_2_19.y,Utils.fightGUIScale * 58,Utils.fightGUIScale * 6);
		playerRectsFuben[27] = new Rect(topLeft_2_20.x,topLeft_2_20.y,Utils.fightGUIScale * 72,Utils.fightGUIScale * 28);
		playerRectsFuben[28] = new Rect(topLeft_2_21.x,topLeft_2_21.y,Utils.fightGUIScale * 51,Utils.fightGUIScale * 15);
		playerRectsFuben[29] = new Rect(topLeft_2_22.x,topLeft_2_22.y,Utils.fightGUIScale * 35,Utils.fightGUIScale * 35);
		playerRectsFuben[30] = new Rect(topLeft_2_23.x, topLeft_2_23.y,Utils.fightGUIScale * 126,Utils.fightGUIScale * 50);
		playerRectsFuben[31] = new Rect(topLeft_2_24.x, topLeft_2_24.y,Utils.fightGUIScale * 31,Utils.fightGUIScale * 30);
		playerRectsFuben[32] = new Rect(topLeft_2_25.x, topLeft_2_25.y,Utils.fightGUIScale * 70,Utils.fightGUIScale * 50);
		playerRectsFuben[33] = new Rect(topLeft_2_26.x, topLeft_2_26.y,Utils.fightGUIScale * 40,Utils.fightGUIScale * 40);
		
		// Enemy-row template along the right edge; DrawEnemyTeamInfo moves each row down by i *
		// [38].height (93s).
		playerRectsFuben[35] = new Rect(topRight_2_5.x, topRight_2_5.y,Utils.fightGUIScale * 150,Utils.fightGUIScale * 28);
		playerRectsFuben[36] = new Rect(topRight_2_6.x, topRight_2_6.y,Utils.fightGUIScale * 120,Utils.fightGUIScale * 17);
		playerRectsFuben[37] = new Rect(topRight_2_7.x,topRight_2_7.y,Utils.fightGUIScale * 156,Utils.fightGUIScale * 53);
		playerRectsFuben[38] = new Rect(topRight_2_8.x,topRight_2_8.y,Utils.fightGUIScale * 93,Utils.fightGUIScale * 93);
		playerRectsFuben[39] = new Rect(topRight_2_9.x,topRight_2_9.y,Utils.fightGUIScale * 130,Utils.fightGUIScale * 26);
		playerRectsFuben[40] = new Rect(topRight_2_10.x,topRight_2_10.y,Utils.fightGUIScale * 130,Utils.fightGUIScale * 24);
		playerRectsFuben[41] = new Rect(topRight_2_11.x,topRight_2_11.y,Utils.fightGUIScale * 130,Utils.fightGUIScale * 19);
		playerRectsFuben[42] = new Rect(topRight_2_12.x,topRight_2_12.y,Utils.fightGUIScale * 122,Utils.fightGUIScale * 12);
		
		// DrawMedicineBtn checks slot 9 for null before drawing it.
		otherTexsFuben = new Texture2D[14];
		otherTexsFuben[0] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_shijiandi",typeof(Texture2D));
		otherTexsFuben[1] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_guaji_guangxiao",typeof(Texture2D));
		otherTexsFuben[3] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_pugong",typeof(Texture2D));
		otherTexsFuben[4] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_jineng1",typeof(Texture2D));
		otherTexsFuben[5] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_xuepinkuang",typeof(Texture2D));
		otherTexsFuben[6] = (Texture2D)Resources.Load("UI/ui_lianji",typeof(Texture2D));
		
		otherTexsFuben[9] = (Texture2D)Resources.Load("UI/ui_zhandoujiemian_xuepincishu",typeof(Texture2D));
		
		otherTexsFuben[10] = (Texture2D)Resources.Load("UI/ui_boss_dikuang",typeof(Texture2D));
		otherTexsFuben[11] = (Texture2D)Resources.Load("UI/ui_boos_xuetiao_1",typeof(Texture2D));
		otherTexsFuben[12] = (Texture2D)Resources.Load("UI/ui_boos_xuetiao_2",typeof(Texture2D));
		otherTexsFuben[13] = (Texture2D)Resources.Load("UI/ui_boos_xuetiao_3",typeof(Texture2D));
		
		// Twenty rectangles for timers, buttons, the boss bar and the battle-info strip, filled
		// below and partly derived from one another.
		otherRectsFuben = new Rect[20];
		otherRectsFuben[0] = new Rect(topRight_2_1.x, topRight_2_1.y,Utils.fightGUIScale * 201,Utils.fightGUIScale * 33);
		otherRectsFuben[1] = new Rect(topRight_2_2.x, topRight_2_2.y,Utils.fightGUIScale * 181,Utils.fightGUIScale * 21);
		otherRectsFuben[2] = new Rect(topRight_2_3.x, topRight_2_3.y,Utils.fightGUIScale * 77,Utils.fightGUIScale * 76);
		otherRectsFuben[3] = new Rect(topRight_2_4.x, topRight_2_4.y,Utils.fightGUIScale * 76,Utils.fightGUIScale * 76);
		otherRectsFuben[6] = new Rect(bottomRight_2_7.x,bottomRight_2_7.y,Utils.fightGUIScale * 82,Utils.fightGUIScale * 82);
		otherRectsFuben[7] = new Rect(bottomRight_2_10.x,bottomRight_2_10.y,Utils.fightGUIScale * 46,Utils.fightGUIScale * 46);
		otherRectsFuben[8] = new Rect(topLeft_2_36.x, topLeft_2_36.y,Utils.fightGUIScale * 201,Utils.fightGUIScale * 33);
		otherRectsFuben[9] = new Rect(topLeft_2_37.x, topLeft_2_37.y,Utils.fightGUIScale * 181,Utils.fightGUIScale * 21);
		otherRectsFuben[10] = new Rect(topRight_2_15.x, topRight_2_15.y,Utils.fightGUIScale * 228,Utils.fightGUIScale * 81);
		otherRectsFuben[13] = new Rect(topRight_2_14.x, topRight_2_14.y,Utils.fightGUIScale * 54,Utils.fightGUIScale * 61);
		// The boss frame is 509s wide and centred. The HP bar [15] starts 4s inside it, and the
		// name label [16] shares the bar's x, so the three stay aligned at any screen width.
		otherRectsFuben[14] = new Rect((Screen.width - Utils.fightGUIScale * 509) / 2f, topLeft_2_38.y,Utils.fightGUIScale * 509,Utils.fightGUIScale * 101);
		otherRectsFuben[15] = new Rect(otherRectsFuben[14].x + Utils.fightGUIScale * 4,topLeft_2_39.y,Utils.fightGUIScale * 396,Utils.fightGUIScale * 16);
		otherRectsFuben[16] = new Rect(otherRectsFuben[15].x, topLeft_2_40.y,Utils.fightGUIScale * 396,Utils.fightGUIScale * 40);
		otherRectsFuben[17] = new Rect(topRight_2_17.x, topRight_2_17.y, Utils.fightGUIScale * 77, Utils.fightGUIScale * 76);
		// The x and y from topRight_2_17 are replaced: x centres the 77s button, y sits 200s above
		// the bottom. At scale 1 on a 1280-wide screen, x = (1280-77)*0.5 = 601.5.
		otherRectsFuben[17].x = (Screen.width - otherRectsFuben[17].width) * 0.5f;
		otherRectsFuben[17].y = Screen.height - Utils.fightGUIScale * 200;
		// The battle-info strip starts under the timer panel ([0].yMax) and runs to the right
		// edge. [19] is the same strip inset by 10s on each side for the text.
		otherRectsFuben[18] = new Rect(otherRectsFuben[0].x ,otherRectsFuben[0].yMax,Screen.src_width-otherRectsFuben[0].x,Utils.fightGUIScale * 60);
		otherRectsFuben[19] = new Rect(otherRectsFuben[18]);
		otherRectsFuben[19].x += 10f * Utils.fightGUIScale;
		otherRectsFuben[19].width -= 20f * Utils.fightGUIScale;
		// The hit-count display gets its number and background rectangles and its texture here.
		// Update and LocalPlayerHitDelegate feed it, and Draw renders it.
		battleNumber = new BattleNumberMsg(otherRectsFuben[13],otherRectsFuben[10],otherTexsFuben[6]);
		
		// Second task-panel slider for this layout, working like sliderControl in InitScene.
		sliderControl2 = new SliderControl(new Rect(playerRectsFuben[23].x+gdata.x,playerRectsFuben[23].y+gdata.y,playerRectsFuben[23].width,playerRectsFuben[23].height), 
 		Control.inputManager ,gdata,1,0);
		sliderY2 = 0f;
		
		// Both layouts draw task rows with the Scene row rectangles, so one row height serves
		// both.
		taskItemHeight = playerRectsScene[25].height;
	}
#endregion

#region 内存释放
	/// <summary>
	/// Draw and DrawBossHP both check gdata.isShow, so Open and Close switch all drawing on and
	/// off.
	/// </summary>
	public void Open() {
		gdata.isShow = true;
	}

	public void Close() {
		gdata.isShow = false;
	}

	/// <summary>
	/// Unity calls this on quit, which releases the assets through Free.
	/// </summary>
	private void OnApplicationQuit()
	{
		Free();
	}
	
	/// <summary>
	/// Unloads the loaded textures and drops the references. Afterwards gdata and skillMarks are
	/// null, so Draw and Update cannot run again on this object.
	/// </summary>
	public void Free() {
		gdata = null;
		
		Resources.UnloadAsset(redDotTex);
		redDotTex = null;
		
		kfs.Clear();
		kfs = null;
		
		allBtns.Clear();
		allBtns = null;
		
		tipsStyle = null;
		
		foreach(Texture2D tex in playerTexs)
		{
			Resources.UnloadAsset(tex);
		}
		playerTexs = null;
		
		foreach(Texture2D tex in otherTexs)
		{
			Resources.UnloadAsset(tex);
		}
		otherTexs = null;
		
		topRightArea_1.Clear();
		topRightArea_1 = null;
		
		topRightArea_2.Clear();
		topRightArea_2 = null;
		
		bottomArea_1.Clear();
		bottomArea_1 = null;
		
		bottomArea_2.Clear();
		bottomArea_2 = null;
		
		bottomArea_3.Clear();
		bottomArea_3 = null;
		
		bottomRightArea_1.Clear();
		bottomRightArea_1 = null;
		
		bottomRightArea_2.Clear();
		bottomRightArea_2 = null;
		
		topLeftArea_2.Clear();
		topLeftArea_2 = null;
		
		zhuShous.Clear();
		zhuShous = null;
		
		zhuShouTypes.Clear();
		zhuShouTypes = null;
		
		sliderControl = null;
		sliderControl2 = null;
		
		foreach(Texture2D tex in playerTexsScene)
		{
			Resources.UnloadAsset(tex);
		}
		playerTexsScene = null;
		
		foreach(Texture2D tex in dynTexs)
		{
			Resources.UnloadAsset(tex);
		}
		dynTexs = null;
		
		Resources.UnloadAsset(normalBtnUp);
		normalBtnUp = null;
		
		Resources.UnloadAsset(normalBtnDown);
		normalBtnDown = null;
		
		Resources.UnloadAsset(skillBtnUp);
		skillBtnUp = null;
		
		Resources.UnloadAsset(skillBtnDown);
		skillBtnDown = null;
		
		attackBtn = null;
		
		Resources.UnloadAsset(medicineBtnTexUp);
		medicineBtnTexUp = null;
		
		Resources.UnloadAsset(medicineBtnTexDown);
		medicineBtnTexDown = null;
		
		medicineButton = null;
		
		skillBtnStyle = null;
		skillMarks = null;
		coldHPMarks = null;
		
		Resources.UnloadAsset(texSkillUnLock);
		texSkillUnLock = null;
		
		Resources.UnloadAsset(magicKeyBtnTex);
		magicKeyBtnTex = null;
		
		// The hit-count display frees its own resources here before the remaining texture arrays
		// are unloaded.
		battleNumber.Free();
		foreach(Texture2D tex in playerTexsFuben)
		{
			Resources.UnloadAsset(tex);
		}
		playerTexsFuben = null;
		
		foreach(Texture2D tex in otherTexsFuben)
		{
			Resources.UnloadAsset(tex);
		}
		otherTexsFuben = null;
	}
	
	/// <summary>
	/// Returns per-level state to idle: the counter goes back to countdown mode, cooldowns clear,
	/// the task panel starts closing if open, and all four timers go to -1 so Update and Draw
	/// ignore them.
	/// </summary>
	public void FreeScene()
	{
		ResetNormalCounter();
		ResetSkillCold();
		CloseMenu_2();
		fFubenCountDownTime = -1;
		fReadyTime = -1;
		fFightLimitTime = -1;
		fLimitTime = -1;
	}
#endregion
	
#region 事件处理
	/// <summary>
	/// Calls Reset on every area; what Reset clears is decided inside ButtonList.
	/// </summary>
	public void ResetNotifyNum()
	{
		topRightArea_1.Reset();
		topRightArea_2.Reset();
		bottomArea_1.Reset();
		bottomArea_2.Reset();
		bottomArea_3.Reset();
		bottomRightArea_1.Reset();
		bottomRightArea_2.Reset();
		topLeftArea_2.Reset();
	}
	
	/// <summary>
	/// Switches the timer back to counting down fLimitTime and zeroes the count-up value.
	/// </summary>
	public void ResetNormalCounter () {
		timeCounterType = 0;
		normalCounter = 0f;
		isFirstMsg = true;
	}

	/// <summary>
	/// Clears both the timed and the enforced cooldown on every skill mark. The null check covers
	/// calls after Free.
	/// </summary>
	public void ResetSkillCold () {
		if(skillMarks == null)
			return;
		for (int i=0; i<skillMarks.Length; i++) {
			skillMarks[i].SetColdTime(0f);
			skillMarks[i].EnforceCold(false);
		}
	}

	/// <summary>
	/// Times of zero or less are ignored. The first valid call creates the mark in black, and later
	/// calls restart the same mark with the new time.
	/// </summary>
	public void ColdMedicine (float time) {
		if (time <= 0f) return;

		if (coldHPMarks == null) {
			coldHPMarks = new SkillMark(time);
			coldHPMarks.SetMarkColor(Color.black);
		} else {
			coldHPMarks.SetColdTime(time);
		}
	}
	
	/// <summary>
	/// Point just below the own-team member row at index: x = [14].x, y = [14].y + [14].width +
	/// index * [14].height. At scale 1, [14] is (5, 250, 96, 96), so index 2 gives (5, 538).
	/// </summary>
	public Vector2 GetMemberChatVector2(int index) {
		Vector2 iVector2 = new Vector2(playerRectsFuben[14].x ,playerRectsFuben[14].y);
		iVector2.y += playerRectsFuben[14].width;
		iVector2.y += index * playerRectsFuben[14].height;
		return iVector2;
	}
	
	/// <summary>
	/// Runs once per frame: network check, menu animations and skill cooldowns always; input,
	/// timers and the hit count only in the non-Scene layout once the scene is ready; then
	/// task-list scrolling and the chat and guild widgets.
	/// </summary>
	public void Update() {
		if(Control.gameStatus == Control.STATUS_GAMELOOP)
		{
			// Only during the game loop; fCheckNetwork is reset to the interval before the check
			// is sent.
			fCheckNetwork -= Time.deltaTime;
			if(fCheckNetwork <= 0)
			{
				fCheckNetwork = PlayerManager.CHECK_NETWORK_INTER;
				Control.playerManager.HandleCheckNetwrok(true,null);
			}
		}
		
		MenuUpdate_1();
		MenuUpdate_2();
		
		// Cooldowns tick in both layouts, so a skill keeps cooling while the Scene layout is
		// shown.
		for (int i=0; i<skillMarks.Length; i++) {
			if (skillMarks[i] != null) {
				skillMarks[i].Update();
			}
		}
		// Everything up to the end of this block is battle input and timing. It is skipped until
		// SceneManager.isReady, so no timer runs before the scene is ready.
		if(!PlayerManager.isInScene)
		{
			if(!SceneManager.isReady)
				return;
			
			if (PlayerManager.playerSkills != null) {
				// Each attackBtn.Update returns true when its button is pressed. A press marks the
				// touch as taken by the GUI so the scene ignores it. Skills in state 1, which Draw
				// covers with the lock icon, and skills still cooling are ignored. The first
				// accepted press stores its skill and fires event 208; break limits this to one
				// skill per frame.
				for (int i=0; i<attackBtn.Length; i++) {
					if(attackBtn[i].Update(attackBtnRects[i]))
					{
						SceneManager.isTouchGUIButton = true;
						if (PlayerManager.playerSkills[i].iCurrState != 1) {
							if (skillMarks[i] == null || !skillMarks[i].ColdDown) {
								clickPlayerSkill = PlayerManager.playerSkills[i];
								GUIEvent(208);
								break;
							}
						}
					}
				}
			}
			
			// 更新血药cold time
			if (coldHPMarks != null) {
				coldHPMarks.Update();
			}

			// SceneLimit is checked first, so the medicine button takes no input where UseHPMP is
			// not allowed. A press during cooldown is absorbed without raising event 206.
			if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.UseHPMP) && medicineButton.Update(otherRectsFuben[6])) {
				SceneManager.isTouchGUIButton = true;
				if (coldHPMarks == null || !coldHPMarks.ColdDown) {
					GUIEvent(206);
				}
			}
			
			// 副本倒计时
			if (fFubenCountDownTime > 0f && !Control.myGuideManager.IsGuiding) {
				fFubenCountDownTime -= Time.deltaTime;
				if (fFubenCountDownTime <= 0f && !PlayerManager.isInScene) {
					fFubenCountDownTime = 0f;
					FubenManager.HandleExitCheckpoint(true,null);
				}
			}
			
			// 倒计时时间计数
			if (fLimitTime != -1 && fLimitTime > 0) {
				fLimitTime -= Time.deltaTime;
				if (fLimitTime < 0) {
					fLimitTime = 0f;
					fFubenCountDownTime = 10f;
				}
			}
		
			// 副本准备时间计数
			if (fReadyTime > 0) {
				fReadyTime -= Time.deltaTime;
				if (fReadyTime < 0) {
					fReadyTime = 0f;
				}
			}
			
			// 副本战斗时间计数
			if (fFightLimitTime > 0) {
				fFightLimitTime -= Time.deltaTime;
				if (fFightLimitTime < 0) {
					fFightLimitTime = 0f;
				}
			}
			
			// 普通时间计数
			if (timeCounterType == 1) {
				// In count-up mode the elapsed time grows without limit until ResetNormalCounter.
				normalCounter += Time.deltaTime;
			} 
			
			// battle number
			if (Time.realtimeSinceStartup-lastHitTime > 4f && iBattleCount > 0)
			{
				iBattleCount = 0;
				battleNumber.ModifyValue(iBattleCount);
			}
			battleNumber.Action();
		}
	
		// 战斗界面下主线任务拉框
        if (PlayerManager.isInScene) {
            // Scrolling is read only while the task panel is open, from the slider of the layout
            // shown. sideHeight and sideHeight2 are set from outside and bound how far the list
            // scrolls.
            if (sliderControl != null && isMenuStatus_2) {
                sliderY = sliderControl.SliderUpDown(sideHeight, 0.0f);
            }
        }
        else if (sliderControl2 != null && isMenuStatus_2) {
            sliderY2 = sliderControl2.SliderUpDown(sideHeight2, 0.0f);
        }
        // The guild-fight widget runs only in the two guild scene types. The chat widgets run
        // every frame, even when this GUI is hidden.
        if (DomeSceneCore.Instance.eSceneType == ESceneType.EBrotherhood || DomeSceneCore.Instance.eSceneType == ESceneType.EStrideGuild)
        {
            GuildFightGUI.Instance.Action();
        }
        ChatMiniGUI.Instance.Action();
        ChatBubbleGUI.Instance.Action();
        ChatBillboardGUI.Instance.Action();
	}
	
	/// <summary>
	/// Advances the "more" menu animation. On completion it snaps to the final pose: a closing menu
	/// returns the areas to speed 0, hides them, zeroes the angle and reopens the mini chat. An
	/// opening menu applies the full pose, sets the angle to 45 and closes the mini chat.
	/// isMenuStatus_1 flips last, so the branches test the state being left.
	/// </summary>
	private void MenuUpdate_1()
	{
		if(grow_1)
		{
			speed_1 += Time.deltaTime*3;
			ButtonListUpdate_1(speed_1,isMenuStatus_1);
			if(speed_1 >= 1)
			{
				grow_1 = false;
				speed_1 = 0;
				
				if(isMenuStatus_1)
				{
					ButtonListUpdate_1(0,isMenuStatus_1);
					
					isMenuShow_1 = false;
					rotateAngle_1 = 0;
					ChatMiniGUI.Instance.Open();
				}
				else
				{
					ButtonListUpdate_1(1,isMenuStatus_1);
					
					rotateAngle_1 = 45;
					ChatMiniGUI.Instance.Close();
				}
				
				isMenuStatus_1 = !isMenuStatus_1;
			}
		}
	}
	/// <summary>
	/// Same sequence for the task panel, without area rectangles or chat: closing ends at angle 0
	/// with isMenuShow_2 cleared, opening ends at 180, then isMenuStatus_2 flips.
	/// </summary>
	private void MenuUpdate_2()
	{
		if(grow_2)
		{
			speed_2 += Time.deltaTime*3;
			ButtonListUpdate_2(speed_2,isMenuStatus_2);
			if(speed_2 >= 1)
			{
				grow_2 = false;
				speed_2 = 0;
				
				if(isMenuStatus_2)
				{
					ButtonListUpdate_2(0,isMenuStatus_2);
					
					isMenuShow_2 = false;
					rotateAngle_2 = 0;
				}
				else
				{
					ButtonListUpdate_2(1,isMenuStatus_2);
					
					rotateAngle_2 = 180;
				}
				
				isMenuStatus_2 = !isMenuStatus_2;
			}
		}
	}

	/// <summary>
	/// Starts an animation whose direction comes from isMenuStatus_1 each frame. A second call
	/// mid-animation only keeps grow_1 true, so it cannot reverse a running animation.
	/// </summary>
	public void ToggleMenuBtn_1()
	{
		grow_1 = true;
		
		if(!isMenuShow_1)
			isMenuShow_1 = true;
	}
	/// <summary>
	/// Same for the task panel; SwitchModule calls it for event 201.
	/// </summary>
	public void ToggleMenuBtn_2()
	{
		grow_2 = true;
		
		if(!isMenuShow_2)
			isMenuShow_2 = true;
	}
	
	/// <summary>
	/// Values outside 1..4 are clamped first, so 0 draws one bar and 7 draws four. Levels 1–4 map
	/// to otherTexs 10, 2, 3 and 4.
	/// </summary>
	private void DrawSignalStrength(int i)
	{
		if(i < 1)
			i = 1;
		if(i > 4)
			i = 4;
		switch(i)
		{
		case 1:
			GUI.DrawTexture(otherRects[3],otherTexs[10]);
			break;
		case 2:
			GUI.DrawTexture(otherRects[3],otherTexs[2]);
			break;
		case 3:
			GUI.DrawTexture(otherRects[3],otherTexs[3]);
			break;
		case 4:
			GUI.DrawTexture(otherRects[3],otherTexs[4]);
			break;
		}
	}
#endregion
	
#region GUI 显示
	/// <summary>
	/// Picks the dynamic button: 1 if the fuli detail text is neither empty nor "~", else 2 if
	/// hasYouhuika is false, else 3 if hasTouzika is false. If none applies, dynType keeps its
	/// previous value. The fuli lookup needs kfs loaded.
	/// </summary>
	public void UpdateDynBtns()
	{
		string str = Control.fightGUI.GetModuleDetailDes(BtnFunc.fuli);
		if(str != "~" && str != string.Empty)
		{
			dynType = 1;
		}
		else if(!hasYouhuika)
		{
			dynType = 2;
		}
		else if(!hasTouzika)
		{
			dynType = 3;
		}
	}

	/// <summary>
	/// Set from outside and read only by UpdateDynBtns, so a change shows only after UpdateDynBtns
	/// runs again.
	/// </summary>
	public bool hasYouhuika=false;
	public bool hasTouzika=false;
	public bool isShowRechargeBtn;

	/// <summary>
	/// Draws nothing while hidden, before the player exists, or while isHideAll is set. It then
	/// draws one of the two layouts, followed by the shared parts: experience bar, minimap and
	/// timer, auto-path text, signal, clock and time-slot icon, chat and boss rank. Later calls
	/// draw on top of earlier ones.
	/// </summary>
	public void Draw() {
		if (gdata.isShow) {
			if(PlayerManager.player == null)
				return;
			if(isHideAll)
				return;
			if(PlayerManager.isInScene) {	
				#region 关卡界面显示
				// The task background goes first. The portrait frame comes next, the player photo
				// over it when present, and an invisible button over both for event 200.
				GUI.DrawTexture(playerRectsScene[4],playerTexsScene[0]);
				
				GUI.DrawTexture(playerRectsScene[0],playerTexs[0]);
				if(PlayerManager.player.texPhoto != null)
				{
					GUI.DrawTexture(playerRectsScene[0],PlayerManager.player.texPhoto);
				}
				
				if(GUI.Button(rectPlayerIconBtn, string.Empty, CommonStyle.fightGUIBtnStyle6))
				{
					GUIEvent(200);
				}
				
				GUI.DrawTexture(playerRectsScene[1],playerTexs[1]);

				GUI.Label(playerRectsScene[2],"Lv",CommonText.str16middleStyles[0]);
				GUI.Label(playerRectsScene[3],PlayerManager.player.iLevel.ToString(),CommonText.str16middleStyles[0]);
				
				GUI.DrawTexture(playerRectsScene[5],playerTexsScene[1]);
				
				GUI.DrawTexture(playerRectsScene[6],playerTexs[2]);
				GUI.Label(playerRectsScene[7],PlayerManager.player.iPlayerTotalZhanLi.ToString(),CommonText.str18leftStyles[0]);

				GUI.DrawTexture(playerRectsScene[8],playerTexsScene[2]);
				
				// Bars are drawn by clipping: the group's width is the filled fraction and the
				// full texture inside is cut off at that edge. At 60 of 120 stamina with a 150s
				// bar, 75s is shown.
				GUI.BeginGroup(new Rect(playerRectsScene[9].x, playerRectsScene[9].y , playerRectsScene[9].width * (PlayerManager.player.iTiLi / (float)PlayerManager.player.iMaxTiLi), playerRectsScene[9].height));
	            GUI.DrawTexture(new Rect(0,0,playerRectsScene[9].width,playerRectsScene[9].height),playerTexsScene[3]);
	            GUI.EndGroup();
				
				GUI.DrawTexture(playerRectsScene[10],playerTexsScene[4]);
				GUI.Label(playerRectsScene[11],PlayerManager.player.iTiLi + "/" + PlayerManager.player.iMaxTiLi,CommonText.str20leftStyles[0]);
				// The plus button next to stamina raises event 203.
				if(GUI.Button(playerRectsScene[12],string.Empty,CommonStyle.addButtonRectStyle))
				{
					GUIEvent(203);
				}
				
				// 左下区
				DrawControlButtonsScene();
				DrawTaskInfoBlockScene();
				
				// 更多
				GUI.DrawTexture(playerRectsScene[26],playerTexsScene[6]);
				// The invisible button sits under the rotating icon drawn next, so the icon shows
				// while the whole square takes clicks for event 205.
				if(GUI.Button(playerRectsScene[26],string.Empty,GUIStyle.none)) 
				{
					GUIEvent(205);
				}
				Graphics.DrawRotateTexture(playerRectsScene[26],rotateAngle_1,playerTexsScene[7]);
				
				// 更多按钮群
				if(updateBtnsFlag)
				{
					topRightArea_1.Draw();
					topRightArea_2.Draw();
					if(isMenuShow_1)
					{
						bottomArea_1.Draw();
						bottomArea_2.Draw();
						bottomRightArea_1.Draw();
					}
					else
					{
						bottomArea_3.Draw();
						bottomRightArea_2.Draw();			
					}
					topLeftArea_2.Draw();
				}		
				
				// Badges show counts 1 to 9 and "N" for anything above 9. The empty-text button
				// drawn last takes the click for event 32.
				if(baokuBtn != null)
				{
					Graphics.DrawEffectImage(baokuBtn.rect,baokuBtn.texture,0.5f);
					if(baokuBtn.notifyCount > 0)
					{
						GUI.DrawTexture(new Rect(baokuBtn.rect.x+(baokuBtn.rect.width - ButtonList.NOTIFY_BG_WIDTH),baokuBtn.rect.y,ButtonList.NOTIFY_BG_WIDTH,ButtonList.NOTIFY_BG_WIDTH),CommonTexture2.notifyBG);
						
						GUI.Label(new Rect(baokuBtn.rect.x+(baokuBtn.rect.width - ButtonList.NOTIFY_BG_WIDTH),baokuBtn.rect.y,ButtonList.NOTIFY_BG_WIDTH,ButtonList.NOTIFY_BG_WIDTH),
						baokuBtn.notifyCount > 9 ? "N":baokuBtn.notifyCount.ToString(),CommonText.str18middleStyles[0]);
					}
					
					if(GUI.Button(baokuBtn.rect,string.Empty,CommonStyle.fightGUIBtnStyle3)) 
					{
						GUIEvent(32);
					}
				}
				// The first-top-up button shows while the player has recharged no ingots or
				// isShowRechargeBtn is set. Otherwise the VIP button shows, if isNeedShowVIP is
				// set. Both were given the same rectangle in InitButtons, so only one is ever
				// drawn there.
				if(VIPManager.iRechargedIngot == 0 || Control.fightGUI.isShowRechargeBtn)
				{
					if(shouchongBtn != null)
					{
						Graphics.DrawEffectImage(shouchongBtn.rect,shouchongBtn.texture,0.5f);
						if(shouchongBtn.notifyCount > 0)
						{
							GUI.DrawTexture(new Rect(shouchongBtn.rect.x+(shouchongBtn.rect.width - ButtonList.NOTIFY_BG_WIDTH),shouchongBtn.rect.y,ButtonList.NOTIFY_BG_WIDTH,ButtonList.NOTIFY_BG_WIDTH),CommonTexture2.notifyBG);
							
							GUI.Label(new Rect(shouchongBtn.rect.x+(shouchongBtn.rect.width - ButtonList.NOTIFY_BG_WIDTH),shouchongBtn.rect.y,ButtonList.NOTIFY_BG_WIDTH,ButtonList.NOTIFY_BG_WIDTH),
							shouchongBtn.notifyCount > 9 ? "N":shouchongBtn.notifyCount.ToString(),CommonText.str18middleStyles[0]);
						}
						
						if(GUI.Button(shouchongBtn.rect,string.Empty,CommonStyle.fightGUIBtnStyle3)) 
						{
							GUIEvent(17);
						}
					}
				}
				else
				{
					if(isNeedShowVIP)
					{
						if(vipBtn != null)
						{
							Graphics.DrawEffectImage(vipBtn.rect,vipBtn.texture,0.5f);
							if(vipBtn.notifyCount > 0)
							{
								GUI.DrawTexture(new Rect(vipBtn.rect.x+(vipBtn.rect.width - ButtonList.NOTIFY_BG_WIDTH),vipBtn.rect.y,ButtonList.NOTIFY_BG_WIDTH,ButtonList.NOTIFY_BG_WIDTH),CommonTexture2.notifyBG);
								
								GUI.Label(new Rect(vipBtn.rect.x+(vipBtn.rect.width - ButtonList.NOTIFY_BG_WIDTH),vipBtn.rect.y,ButtonList.NOTIFY_BG_WIDTH,ButtonList.NOTIFY_BG_WIDTH),
								vipBtn.notifyCount > 9 ? "N":vipBtn.notifyCount.ToString(),CommonText.str18middleStyles[0]);
							}
							
							if(GUI.Button(vipBtn.rect,string.Empty,CommonStyle.fightGUIBtnStyle3)) 
							{
								GUIEvent(31);
							}
						}
					}
				}

				// dynType 1, 2 and 3 draw their texture and raise events 214, 215 and 216.
				if(dynType == 1)
				{
					Graphics.DrawEffectImage(dynRect,dynTexs[0],0.5f);
					if(GUI.Button(dynRect,string.Empty,CommonStyle.fightGUIBtnStyle1))
					{
						GUIEvent(214);
					}
				}
				else if(dynType == 2)
				{
					Graphics.DrawEffectImage(dynRect,dynTexs[1],0.5f);
					if(GUI.Button(dynRect,string.Empty,CommonStyle.fightGUIBtnStyle1))
					{
						GUIEvent(215);
					}
				}
				else if(dynType == 3)
				{
					Graphics.DrawEffectImage(dynRect,dynTexs[2],0.5f);
					if(GUI.Button(dynRect,string.Empty,CommonStyle.fightGUIBtnStyle1))
					{
						GUIEvent(216);
					}
				}
				Control.noviceGuideManager.DrawDefaultGuidArrow();
				#endregion
			}
			else {
				#region 战斗界面显示
				// Non-Scene layout. The guild widget is drawn in the two guild scene types, and
				// each guild scene type below draws its member and enemy counts in the battle-info
				// strip when the matching GuildActivity lookup tests true.
				if(DomeSceneCore.Instance.eSceneType == ESceneType.EBrotherhood || DomeSceneCore.Instance.eSceneType == ESceneType.EStrideGuild)
				{
					GuildFightGUI.Instance.Draw();
				}
                switch (DomeSceneCore.Instance.eSceneType)
                {
                    case ESceneType.EBrotherhood:
                        {
                            GuildActivity temp = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.Arena);
                            if (temp)
                            {
                                DrawBattleInfo(string.Format("成员:{0}/{1}\n敌方:{2}/{3}", temp.self_teams.Count, temp.team_max_player, temp.enemy_teams.Count, temp.team_max_player));
                            }
                        }
                        break;
                    case ESceneType.EStrideGuild:
                        {
                            GuildActivity temp = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.ArenaCS);
                            if (temp)
                            {
                                DrawBattleInfo(string.Format("成员:{0}/{1}\n敌方:{2}/{3}", temp.self_teams.Count, temp.team_max_player, temp.enemy_teams.Count, temp.team_max_player));
                            }
                        }
                        break;
                    case ESceneType.EGuildBoss:
                        {
                            GuildActivity temp = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeBoss);
                            if (temp)
                            {
                                DrawBattleInfo(string.Format("成员:{0}/{1}\nBOSS总数:{2}", DomeSceneCore.Instance.GetUnits(item => item.uType == EUnitType.EPlayer).Count, temp.team_max_player, GuildManager.GuildHomeBosses.Count));
                            }
                        }
                        break;
                    case ESceneType.EGuildPillage:
                        {
                            GuildActivity temp = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeLoot);
                            if (temp)
                            {
                                // Allies and enemies are players on the same or another camp than
                                // LocalPlayerUnit; both are shown against the same team_max_player
                                // limit.
                                DrawBattleInfo(string.Format("成员:{0}/{1}\n敌方:{2}/{3}", DomeSceneCore.Instance.GetUnits(item => item.uType == EUnitType.EPlayer && item.bCamp == DomeSceneCore.Instance.LocalPlayerUnit.bCamp).Count, temp.team_max_player, DomeSceneCore.Instance.GetUnits(item => item.uType == EUnitType.EPlayer && item.bCamp != DomeSceneCore.Instance.LocalPlayerUnit.bCamp).Count, temp.team_max_player));
                            }
                        }
                        break;
                    case ESceneType.EGuildRobber:
                        {
                            GuildActivity temp = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeRobber);
                            if (temp)
                            {
                                DrawBattleInfo(string.Format("成员:{0}/{1}\n强盗总波数:{2}", DomeSceneCore.Instance.GetUnits(item => item.uType == EUnitType.EPlayer).Count, temp.team_max_player, GuildManager.GuildHomeRobers.Count));
                            }
                        }
                        break;
                }
				
				// Team lists appear only where the scene allows it. The own-team rows start near
				// (5s, 250s) where the task panel also sits, and are hidden while the panel is
				// open.
				if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowMember))
				{
					if((Control.athleticsTeamManager.myTeam != null) && !isMenuStatus_2)
					{
						DrawTeamInfo(Control.athleticsTeamManager.myTeam);
					}
                    if ((Control.athleticsTeamManager.otherTeam != null) )
					{
						DrawEnemyTeamInfo(Control.athleticsTeamManager.otherTeam);
					}
				}
				
				// The countdown is shown as a truncated whole number, so 9.7 seconds reads as 9;
				// -1 hides the message.
				if(fFubenCountDownTime >= 0)
				{
					MyGUI.Label(new Rect(352 * Utils.scaleX,129 * Utils.scaleY,591 * Utils.scaleX,57 * Utils.scaleY),
					string.Format("<color=green>你将在</color><color=yellow>{0}</color><color=green>秒后离开副本</color>",(int)Mathf.Abs(fFubenCountDownTime)),
					CommonText.str28middleStyles[0],1f);
				}
				
				GUI.DrawTexture(playerRectsFuben[4],playerTexsFuben[1]);
				
				GUI.DrawTexture(playerRectsFuben[7],playerTexsFuben[0]);
				GUI.DrawTexture(playerRectsFuben[0],playerTexs[0]);
				if(PlayerManager.player.texPhoto != null)
				{
					GUI.DrawTexture(playerRectsFuben[0],PlayerManager.player.texPhoto);
				}
				
				if(GUI.Button(rectPlayerIconBtn, string.Empty, CommonStyle.fightGUIBtnStyle6))
				{
					GUIEvent(200);
				}
				
				TrialsManager.DrawTips();
				
				// 玩家区
				GUI.DrawTexture(playerRectsFuben[1],playerTexs[1]);

				GUI.Label(playerRectsFuben[2],"Lv",CommonText.str16middleStyles[0]);
				GUI.Label(playerRectsFuben[3],PlayerManager.player.iLevel.ToString(),CommonText.str16middleStyles[0]);
				GUI.DrawTexture(playerRectsFuben[5],playerTexs[2]);
				GUI.Label(playerRectsFuben[6],PlayerManager.player.iPlayerTotalZhanLi.ToString(),CommonText.str18leftStyles[0]);
				
				// HP
				GUI.DrawTexture(playerRectsFuben[8],playerTexsFuben[2]);
	            // HP and MP bars use the same clipping as the stamina bar, with the numeric value
	            // drawn over the full bar rectangle.
	            GUI.BeginGroup(new Rect(playerRectsFuben[9].x, playerRectsFuben[9].y , playerRectsFuben[9].width * (PlayerManager.playerFightAttr.iCurrHp / (float)PlayerManager.playerFightAttr.iMaxHp), playerRectsFuben[9].height));
	            GUI.DrawTexture(new Rect(0,0,playerRectsFuben[9].width,playerRectsFuben[9].height),playerTexsFuben[3]);
	            GUI.EndGroup();
				GUI.Label(playerRectsFuben[9],PlayerManager.playerFightAttr.iCurrHp + "/" + PlayerManager.playerFightAttr.iMaxHp,CommonText.str18middleStyles[0]);
				// MP
				GUI.DrawTexture(playerRectsFuben[11],playerTexsFuben[4]);
	            GUI.BeginGroup(new Rect(playerRectsFuben[12].x, playerRectsFuben[12].y , playerRectsFuben[12].width * (PlayerManager.playerFightAttr.iCurrEnergy / (float)PlayerManager.playerFightAttr.iMaxEnergy), playerRectsFuben[12].height));
	            GUI.DrawTexture(new Rect(0,0,playerRectsFuben[12].width,playerRectsFuben[12].height),playerTexsFuben[5]);
	            GUI.EndGroup();
				GUI.Label(playerRectsFuben[12],PlayerManager.playerFightAttr.iCurrEnergy + "/" + PlayerManager.playerFightAttr.iMaxEnergy,CommonText.str18middleStyles[0]);
				
				// 左下区
				DrawControlButtonsFuben();
				// Where team members are shown, the task block is left out, since both occupy the
				// left side from about y 250s.
				if(!Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowMember))
					DrawTaskInfoBlockFuben();
				
				// BOSS血条
				DrawBossHP(SceneManager.sceneCore.NearestBoss);
				
				battleNumber.Draw();

				// While the avatar object exists, the auto-fight button is drawn without acting on
				// its click and the revive button raises event 211. Otherwise, in scenes allowing
				// auto-fight or range hang-up, the button raises event 209 and glows while the AI
				// controls the player.
				if(PlayerManager.avatarGameObject != null)
				{
					GUI.Button(otherRectsFuben[2],string.Empty,CommonStyle.fightGUIBtnStyle4);
					if (GUI.Button(otherRectsFuben[17], "", CommonStyle.fightGUIBtnStyle9)) {
						SceneManager.isTouchGUIButton = true;
						GUIEvent(211);
					}
				}
				else if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.AutoFight)||Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.RangeHangUp))
				{
					if(GUI.Button(otherRectsFuben[2],string.Empty,CommonStyle.fightGUIBtnStyle4))
					{
						SceneManager.isTouchGUIButton = true;
						GUIEvent(209);
					}
					
					if(PlayerManager.playerState.IsAiControl)
					{
						GUI.DrawTexture(otherRectsFuben[2],otherTexsFuben[1]);
					}
				}
				
				// The helper button raises event 212 in every non-Scene layout scene.
				if(GUI.Button(otherRectsFuben[3],string.Empty,CommonStyle.fightGUIBtnStyle8))
				{
					GUIEvent(212);
				}

				// 补血区
				if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.UseHPMP)) {
					DrawMedicineBtn(otherRectsFuben[6],otherRectsFuben[7]);
				}

				DrawSkillButtons(PlayerManager.playerSkills);
				

				// The ready countdown is drawn as picture digits two rows below the centred timer
				// text, truncated to whole seconds.
				if(fReadyTime > 0)
				{
					// 准备时间
					AthleticsGUI.DrawPicNumber(new Rect(otherRectsFuben[9].x,otherRectsFuben[9].y+otherRectsFuben[9].height * 2,54 * Utils.fightGUIScale,61 * Utils.fightGUIScale),(int)fReadyTime,CommonTexture2.NumberStyle5);
				}
				if (fFightLimitTime > 0) {
					string timeStr = Utils.GetTime(fFightLimitTime);
					DrawFubenTime2("战斗时间:" + timeStr);
				}
				#endregion
			}
			
			// 基本
			
			// 经验条
			GUI.DrawTexture(otherRects[6],otherTexs[6]);
			// The fill is drawn only when iUpdateExp is positive, which keeps the division away
			// from zero; the empty bar background is drawn either way.
			if(PlayerManager.player.iUpdateExp > 0)
			{
	            GUI.BeginGroup(new Rect(otherRects[7].x, otherRects[7].y , otherRects[7].width * (PlayerManager.player.iCurExp / (float)PlayerManager.player.iUpdateExp), otherRects[7].height));
	            GUI.DrawTexture(new Rect(0,0,otherRects[7].width,otherRects[7].height),otherTexs[7]);
	            GUI.EndGroup();
			}

			// 地图图标
			if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowMap))
			{
				GUI.DrawTexture(otherRects[4],otherTexs[9]);
				Control.sceneManager.miniMap.Draw();
				if(GUI.Button(otherRects[4],string.Empty,GUIStyle.none))
				{
					SceneManager.isTouchGUIButton = true;
					GUIEvent(210);
				}
				
				// 计时器
				if (!PlayerManager.isInScene) {
					if (timeCounterType == 1) {
						DrawFubenTime1( "挑战时间:" + Utils.GetTime(normalCounter));
					} else if (timeCounterType == 0) {
						DrawFubenTime1( "挑战时间:" + Utils.GetTime(fLimitTime));
					}
				}
			}
			
			// Animated text while the player follows a navigation path, with a different text
			// under AI control. Time.time modulo 3 gives six half-second phases with 1 to 5 dots
			// on each side and then none; at Time.time 7.2 the phase value is 1.2, so three dots.
			if(PlayerManager.playerState.CurrNavPathPoint != null)
			{
				string str = "自动寻路中";
				if(PlayerManager.playerState.IsAiControl)
				{
					str = "自动战斗中";
				}
				
				if(Time.time % 3f < 0.5f)
				{
					MyGUI.Label(otherRects[10],"·"+str+"·",CommonText.str24middleStyles[0],1f);
				}
				else if(Time.time % 3f >= 0.5f && Time.time % 3f < 1f)
				{
					MyGUI.Label(otherRects[10],"··"+str+"··",CommonText.str24middleStyles[0],1f);
				}
				else if(Time.time % 3f >= 1f && Time.time % 3f < 1.5f)
				{
					MyGUI.Label(otherRects[10],"···"+str+"···",CommonText.str24middleStyles[0],1f);
				}
				else if(Time.time % 3f >= 1.5f && Time.time % 3f < 2f)
				{
					MyGUI.Label(otherRects[10],"····"+str+"····",CommonText.str24middleStyles[0],1f);
				}
				else if(Time.time % 3f >= 2f && Time.time % 3f < 2.5f)
				{
					MyGUI.Label(otherRects[10],"·····"+str+"·····",CommonText.str24middleStyles[0],1f);
				}
				else
				{
					MyGUI.Label(otherRects[10],str,CommonText.str24middleStyles[0],1f);
				}
			}
			
			// 信号强弱
			if(PlayerManager.lCurrNetwork <= 100)
			{
				DrawSignalStrength(4);
			}
			else if(PlayerManager.lCurrNetwork <= 200)
			{
				DrawSignalStrength(3);
			}
			else if(PlayerManager.lCurrNetwork <= 350)
			{
				DrawSignalStrength(2);
			}
			else
			{
				DrawSignalStrength(1);
			}
			
			// 时间
			GUI.DrawTexture(otherRects[1],otherTexs[1]);
			// Local clock as hours:minutes.
			GUI.Label(otherRects[2],DateTime.Now.ToString("HH:mm") ,CommonText.str18middleStyles[0]);
			
			// 天气时段
			if(GUI.RepeatButton(otherRects[0],string.Empty,CommonStyle.circleEmptyButtonStyle))
			{
	            Graphics.DrawTextureWithPixBorder(otherRects[5], otherTexs[14], 10);
				MyGUI.Label(otherRects[9], string.Format("{0}\n------------------\nTips：每个整点野外将有精英出没,黄昏和夜晚变异宠物更是横行！", TimeManager.LeftTimeInfo), CommonText.str16upperleftStyles[0], 1f);
			}
			switch(TimeManager.CurrentTimeSlot)
			{
			case WeatherState.TimeSlot.DayTime:
				GUI.DrawTexture(otherRects[0],otherTexs[0]);
				break;
			case WeatherState.TimeSlot.Dusk:
				GUI.DrawTexture(otherRects[0],otherTexs[12]);
				break;
			case WeatherState.TimeSlot.Evening:
				GUI.DrawTexture(otherRects[0],otherTexs[13]);
				break;
			}
	        // Players from level 25 to 30 inclusive see an animated frame on the time-slot icon,
	        // stepping 80 frames per second.
	        if (PlayerManager.player.iLevel >= 25 && PlayerManager.player.iLevel <= 30)
	        {
	            Graphics.DrawFrameTexture(otherRects[0], CommonTexture2.frameTex, 8, 8,
	              (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
	        }
			
			ChatMiniGUI.Instance.Draw();
			
			if(BossRank.rank_list.Count > 0)
			{
				BossRank.DrawRank(new Vector2(330 * Utils.scaleX,0));
			}

			ChatBubbleGUI.Instance.Draw();
			ChatBillboardGUI.Instance.Draw();
		}
	}
	
	/// <summary>
	/// The boss HP bar is three stacked layers, one per third of max HP. [13] is the bottom third,
	/// [12] the middle and [11] the top, each drawn full, partly clipped or not at all. With max
	/// 300 and current 250: [13] and [12] are full and [11] gets 1 - 50/100 = 0.5 of its width. At
	/// 150: [13] is full, [12] is at 1 - (300-150-100)/100 = 0.5, and [11] is empty.
	/// </summary>
	public void DrawBossHP(DomeUnitCore boss)
	{
		if(!gdata.isShow)
			return;
		
		if(boss == null)
			return;
		
		if(boss.CombatPart == null)
			return;
		
		if(boss.IsDead)
			return;
		
		MyGUI.Label(otherRectsFuben[16],string.Format("Lv.{0} {1}",boss.iLevel,boss.strName),CommonText.str22middleStyles[4],1f);
		
		GUI.DrawTexture(otherRectsFuben[14],otherTexsFuben[10]);
		float sliceHP = boss.CombatPart.iMaxHp / 3.0f;
		float sliceHP2 = sliceHP * 2.0f;
		float sliceHP3 = sliceHP * 3.0f;
		if(boss.CombatPart.iCurrHp > sliceHP)
		{
			GUI.DrawTexture(otherRectsFuben[15],otherTexsFuben[13]);
		}
		else if(boss.CombatPart.iCurrHp > 0)
		{
			float value = 1f - (boss.CombatPart.iMaxHp - (float)boss.CombatPart.iCurrHp - sliceHP2) / sliceHP;
	        GUI.BeginGroup(new Rect(otherRectsFuben[15].x, otherRectsFuben[15].y , otherRectsFuben[15].width * value, otherRectsFuben[15].height));
	            GUI.DrawTexture(new Rect(0,0,otherRectsFuben[15].width,otherRectsFuben[15].height),otherTexsFuben[13]);
	        GUI.EndGroup();
		}
		
		if(boss.CombatPart.iCurrHp > sliceHP2)
		{
			GUI.DrawTexture(otherRectsFuben[15],otherTexsFuben[12]);
		}
		else if(boss.CombatPart.iCurrHp > sliceHP)
		{
			float value = 1f - (boss.CombatPart.iMaxHp - (float)boss.CombatPart.iCurrHp - sliceHP) / sliceHP;
	        GUI.BeginGroup(new Rect(otherRectsFuben[15].x, otherRectsFuben[15].y , otherRectsFuben[15].width * value, otherRectsFuben[15].height));
	        GUI.DrawTexture(new Rect(0,0,otherRectsFuben[15].width,otherRectsFuben[15].height),otherTexsFuben[12]);
	        GUI.EndGroup();
		}
		
		if(boss.CombatPart.iCurrHp >= boss.CombatPart.iMaxHp)
		{
			GUI.DrawTexture(otherRectsFuben[15],otherTexsFuben[11]);
		}
		else if(boss.CombatPart.iCurrHp > sliceHP2)
		{
			float value =  1f - (boss.CombatPart.iMaxHp - (float)boss.CombatPart.iCurrHp) / sliceHP;
	        GUI.BeginGroup(new Rect(otherRectsFuben[15].x, otherRectsFuben[15].y , otherRectsFuben[15].width * value, otherRectsFuben[15].height));
	        GUI.DrawTexture(new Rect(0,0,otherRectsFuben[15].width,otherRectsFuben[15].height),otherTexsFuben[11]);
	        GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Timer panel at the top right, used for the challenge time under the minimap.
	/// </summary>
	private void DrawFubenTime1(string info)
	{
		GUI.DrawTexture(otherRectsFuben[0],otherTexsFuben[0]);
		MyGUI.Label(otherRectsFuben[1],info,CommonText.str18leftStyles[0],1f);
	}

	/// <summary>
	/// Dims the strip under the timer panel and writes the guild battle counts into it.
	/// </summary>
	private void DrawBattleInfo(string info)
	{
		FadeInOut.DrawAlpha(otherRectsFuben[18]);
		MyGUI.Label(otherRectsFuben[19],info,CommonText.str18leftStyles[0],1f);
	}
	
	/// <summary>
	/// Centred timer panel used for the fight time limit.
	/// </summary>
	private void DrawFubenTime2(string info)
	{
		GUI.DrawTexture(otherRectsFuben[8],otherTexsFuben[0]);
		GUI.Label(otherRectsFuben[9],info,CommonText.str18leftStyles[0]);
	}
	
	/// <summary>
	/// Draws one enemy row per team entry, stepping down by [38].height. The row index stays i, so
	/// a skipped entry leaves its slot empty. Frames are drawn before the CombatPart check, and
	/// each bar only when its maximum is positive, which avoids dividing by zero.
	/// </summary>
	private void DrawEnemyTeamInfo(List<DomeUnitCore> team)
	{
		for(int i = 0;i<team.Count;i++)
		{
			if(team[i].iRealId == SceneManager.sceneCore.LocalPlayerId)
				continue;
			
			if(team[i] == null)
				continue;
				
			GUI.DrawTexture(new Rect(playerRectsFuben[35].x ,playerRectsFuben[35].y +i* playerRectsFuben[38].height,playerRectsFuben[35].width,playerRectsFuben[35].height),playerTexsFuben[7]);
			 GUI.Label(new Rect(playerRectsFuben[36].x ,playerRectsFuben[36].y+ i*playerRectsFuben[38].height ,playerRectsFuben[36].width,playerRectsFuben[36].height),team[i].strName,
			  CommonText.str18middleStyles[0]);
			
			GUI.DrawTexture(new Rect(playerRectsFuben[37].x ,playerRectsFuben[37].y + i*playerRectsFuben[38].height,playerRectsFuben[37].width,playerRectsFuben[37].height),playerTexsFuben[8]);
			GUI.DrawTexture(new Rect(playerRectsFuben[38].x ,playerRectsFuben[38].y + i*playerRectsFuben[38].height,playerRectsFuben[38].width,playerRectsFuben[38].height),playerTexsFuben[6]);
			GUI.DrawTexture(new Rect(playerRectsFuben[38].x ,playerRectsFuben[38].y + i*playerRectsFuben[38].height,playerRectsFuben[38].width,playerRectsFuben[38].height),CommonIcon.ProfessorIcon[team[i].bProfession]);
			
			GUI.DrawTexture(new Rect(playerRectsFuben[39].x ,playerRectsFuben[39].y + i*playerRectsFuben[38].height,playerRectsFuben[39].width,playerRectsFuben[39].height),playerTexsFuben[9]);
			GUI.DrawTexture(new Rect(playerRectsFuben[41].x ,playerRectsFuben[41].y + i*playerRectsFuben[38].height,playerRectsFuben[41].width,playerRectsFuben[41].height),playerTexsFuben[11]);
			
			if(team[i].CombatPart == null)
				continue;
			
			if(team[i].CombatPart.iMaxHp > 0)
			{
				GUI.BeginGroup(new Rect(playerRectsFuben[40].x, playerRectsFuben[40].y + i*playerRectsFuben[38].height , (float)team[i].CombatPart.iCurrHp /team[i].CombatPart.iMaxHp * playerRectsFuben[40].width, playerRectsFuben[40].height));
   				GUI.DrawTexture(new Rect(0,0,playerRectsFuben[40].width,playerRectsFuben[40].height),playerTexsFuben[10]);
				GUI.EndGroup();
			}
			
			if(team[i].CombatPart.iMaxEnergy > 0)
			{
				GUI.BeginGroup(new Rect(playerRectsFuben[42].x, playerRectsFuben[42].y + i*playerRectsFuben[38].height , (float)team[i].CombatPart.iCurrEnergy / team[i].CombatPart.iMaxEnergy * playerRectsFuben[42].width, playerRectsFuben[42].height));
	            GUI.DrawTexture(new Rect(0,0,playerRectsFuben[42].width,playerRectsFuben[42].height),playerTexsFuben[12]);
	            GUI.EndGroup();
			}
		}
	}
	
	/// <summary>
	/// Same drawing as DrawEnemyTeamInfo for the own team on the left, stepping by [14].height
	/// (96s). A null list draws nothing.
	/// </summary>
	private void DrawTeamInfo(List<DomeUnitCore> team)
	{
		if(team == null)
			return;
		
		for(int i = 0;i<team.Count;i++)
		{
			if(team[i].iRealId == SceneManager.sceneCore.LocalPlayerId)
				continue;
			
			if(team[i] == null)
				continue;
				
			GUI.DrawTexture(new Rect(playerRectsFuben[15].x ,playerRectsFuben[15].y +i* playerRectsFuben[14].height,playerRectsFuben[15].width,playerRectsFuben[15].height),playerTexsFuben[7]);
			 GUI.Label(new Rect(playerRectsFuben[16].x ,playerRectsFuben[16].y+ i*playerRectsFuben[14].height ,playerRectsFuben[16].width,playerRectsFuben[16].height),team[i].strName,
			  CommonText.str18middleStyles[0]);
			
			GUI.DrawTexture(new Rect(playerRectsFuben[17].x ,playerRectsFuben[17].y + i*playerRectsFuben[14].height,playerRectsFuben[17].width,playerRectsFuben[17].height),playerTexsFuben[8]);
			GUI.DrawTexture(new Rect(playerRectsFuben[14].x ,playerRectsFuben[14].y + i*playerRectsFuben[14].height,playerRectsFuben[14].width,playerRectsFuben[14].height),playerTexsFuben[6]);
			GUI.DrawTexture(new Rect(playerRectsFuben[14].x ,playerRectsFuben[14].y + i*playerRectsFuben[14].height,playerRectsFuben[14].width,playerRectsFuben[14].height),CommonIcon.ProfessorIcon[team[i].bProfession]);
			
			GUI.DrawTexture(new Rect(playerRectsFuben[18].x ,playerRectsFuben[18].y + i*playerRectsFuben[14].height,playerRectsFuben[18].width,playerRectsFuben[18].height),playerTexsFuben[9]);
			GUI.DrawTexture(new Rect(playerRectsFuben[20].x ,playerRectsFuben[20].y + i*playerRectsFuben[14].height,playerRectsFuben[20].width,playerRectsFuben[20].height),playerTexsFuben[11]);
			
			if(team[i].CombatPart == null)
				continue;
			
			if(team[i].CombatPart.iMaxHp > 0)
			{
				GUI.BeginGroup(new Rect(playerRectsFuben[19].x, playerRectsFuben[19].y + i*playerRectsFuben[14].height , (float)team[i].CombatPart.iCurrHp /team[i].CombatPart.iMaxHp * playerRectsFuben[19].width, playerRectsFuben[19].height));
   				GUI.DrawTexture(new Rect(0,0,playerRectsFuben[19].width,playerRectsFuben[19].height),playerTexsFuben[10]);
				GUI.EndGroup();
			}
			
			if(team[i].CombatPart.iMaxEnergy > 0)
			{
				GUI.BeginGroup(new Rect(playerRectsFuben[21].x, playerRectsFuben[21].y + i*playerRectsFuben[14].height , (float)team[i].CombatPart.iCurrEnergy / team[i].CombatPart.iMaxEnergy * playerRectsFuben[21].width, playerRectsFuben[21].height));
	            GUI.DrawTexture(new Rect(0,0,playerRectsFuben[21].width,playerRectsFuben[21].height),playerTexsFuben[12]);
	            GUI.EndGroup();
			}
		}
	}
	
	/// <summary>
	/// All five button frames are drawn, but an icon only for indexes the skill array covers.
	/// UnityEngine.Graphics is named in full so these calls reach Unity's Graphics rather than the
	/// Graphics class this file uses elsewhere. The cooldown shading comes from each mark's
	/// material, and state 1 adds the lock icon.
	/// </summary>
	private void DrawSkillButtons(PlayerSkill[] quickItems) {
		if (quickItems == null) {
			return;
		}
		for (int i=0; i<attackBtnRects.Length; i++) {
			attackBtn[i].Draw(attackBtnRects[i], string.Empty);
			if (quickItems.Length > i) {
				// 绘制技能图标
				UnityEngine.Graphics.DrawTexture(attackBtnRects[i], quickItems[i].texPicture, skillMarks[i].MarkMaterial);
				
				// 绘制技能上锁图标
				if (quickItems[i].iCurrState == 1) {
					GUI.DrawTexture(attackBtnRects[i], texSkillUnLock);
				}
			}
		}
	}
	
	/// <summary>
	/// The medicine icon and stack count are drawn only when a stack exists; the icon uses the
	/// cooldown material while cooling. A missing icon is loaded here instead, so it first appears
	/// on a later frame. The remaining-uses counter is hidden at -1 and uses a different text style
	/// at 0 or below.
	/// </summary>
	private void DrawMedicineBtn(Rect medicineBtnRect,Rect numRect) {
		medicineButton.Draw(medicineBtnRect, string.Empty);

		if (PackageManager.HP_BUFF != null && PackageManager.HP_BUFF.iMaxStack > 0)  {
			if (PackageManager.HP_BUFF.texIcon != null) {
				// 绘制血药图标
				if (coldHPMarks != null && coldHPMarks.ColdDown) {
					UnityEngine.Graphics.DrawTexture(medicineBtnRect, PackageManager.HP_BUFF.texIcon, coldHPMarks.MarkMaterial);
					MyGUI.Label(medicineBtnRect, PackageManager.HP_BUFF.iMaxStack+"",CommonText.str28middleStyles[0],1f);
				} else {
					GUI.DrawTexture(medicineBtnRect, PackageManager.HP_BUFF.texIcon);
					MyGUI.Label(medicineBtnRect, PackageManager.HP_BUFF.iMaxStack+"",CommonText.str28middleStyles[0],1f);
				}
			} else {
				PackageManager.HP_BUFF.texIcon = Resource.GetIcon (PackageManager.HP_BUFF.strIcon, 1, 1);
			}
		}

		if (PackageManager.HP_Permission != null && PackageManager.HP_Permission.iLeftCount != -1)  {
			if(otherTexsFuben[9] != null)
			{
				GUI.DrawTexture(numRect,otherTexsFuben[9]);
			}
			if(PackageManager.HP_Permission.iLeftCount > 0)	
			{
				GUI.Label(numRect,PackageManager.HP_Permission.iLeftCount + "",CommonText.str24middleStyles[1]);
			}
			else
			{
				GUI.Label(numRect,PackageManager.HP_Permission.iLeftCount + "",CommonText.str24middleStyles[7]);
			}
		}
	}
	
	// 左下区域设定
	public float sliderY=0;
	/// <summary>
	/// Current scroll offsets of the two task lists, written by Update from the sliders.
	/// </summary>
	public float sliderY2=0;
	/// <summary>
	/// Extra height passed to SliderUpDown and added to the scrolling group. Code outside this
	/// class sets it to fit the number of task rows.
	/// </summary>
	public float sideHeight;
	public float sideHeight2;
	
	/// <summary>
	/// Horizontal shift of the task header, computed inside DrawTaskIndicator. The header is drawn
	/// before that call, so it uses the previous frame's value.
	/// </summary>
	private float taskShiftH;
	private SliderControl sliderControl;
	private SliderControl sliderControl2;
	
	/// <summary>
	/// Scene-layout task header and toggle: the header slides with taskShiftH, the square button
	/// raises event 201, and the arrow rotates with rotateAngle_2 before the rows are drawn.
	/// </summary>
	private void DrawTaskInfoBlockScene()
	{
		GUI.DrawTexture(new Rect(playerRectsScene[21].x+taskShiftH,playerRectsScene[21].y,playerRectsScene[21].width,playerRectsScene[21].height),playerTexs[10]);
		GUI.DrawTexture(new Rect(playerRectsScene[22].x+taskShiftH,playerRectsScene[22].y,playerRectsScene[22].width,playerRectsScene[22].height),playerTexs[11]);
		GUI.Label(new Rect(playerRectsScene[21].x+taskShiftH,playerRectsScene[21].y,playerRectsScene[21].width,playerRectsScene[21].height),"任务",CommonText.str20middleStyles[0]);
		GUI.DrawTexture(playerRectsScene[23],playerTexs[12]);
		if(GUI.Button(playerRectsScene[23],string.Empty,GUIStyle.none)) 
		{
			GUIEvent(201);
		}
		Graphics.DrawRotateTexture(playerRectsScene[24],rotateAngle_2,playerTexs[13]);
		
		DrawTaskIndicator(true);
	}

	/// <summary>
	/// Same as the Scene version, using this layout's header rectangles and task list.
	/// </summary>
	private void DrawTaskInfoBlockFuben()
	{
		GUI.DrawTexture(new Rect(playerRectsFuben[30].x+taskShiftH,playerRectsFuben[30].y,playerRectsFuben[30].width,playerRectsFuben[30].height),playerTexs[10]);
		GUI.DrawTexture(new Rect(playerRectsFuben[31].x+taskShiftH,playerRectsFuben[31].y,playerRectsFuben[31].width,playerRectsFuben[31].height),playerTexs[11]);
		GUI.Label(new Rect(playerRectsFuben[30].x+taskShiftH,playerRectsFuben[30].y,playerRectsFuben[30].width,playerRectsFuben[30].height),"任务",CommonText.str20middleStyles[0]);
		GUI.DrawTexture(playerRectsFuben[32],playerTexs[12]);
		if(GUI.Button(playerRectsFuben[32],string.Empty,GUIStyle.none)) 
		{
			GUIEvent(201);
		}
		Graphics.DrawRotateTexture(playerRectsFuben[33],rotateAngle_2,playerTexs[13]);
		
		DrawTaskIndicator(false);
	}
	
	/// <summary>
	/// The map button only shows a tip. Without a live pet, the button calls HandlePetCall with 1;
	/// with one, it draws the pet's HP/MP bars and level and calls it with 0. The level check comes
	/// after GUI.Button, so kfs is read only on a click.
	/// </summary>
	private void DrawControlButtonsScene()
	{
		// 地图
		GUI.DrawTexture(playerRectsScene[13],playerTexs[4]);	
		if(GUI.Button(playerRectsScene[13],string.Empty,CommonStyle.rectEmptyButtonStyle))
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,"敬请期待！",Color.red,false));
		}
		
		if(PetManager.currPetState == null || PetManager.currPetState.GameObject == null)
		{
			GUI.DrawTexture(playerRectsScene[15],otherTexs[5]);
			if(GUI.Button(playerRectsScene[15],string.Empty,CommonStyle.rectEmptyButtonStyle) && 
				kfs[(int)BtnFunc.chongwu].kaifang_dengji <= PlayerManager.player.iLevel)
			{
				PlayerManager.petManager.HandleCallPet(true, 1, null);
			}
		}
		else
		{
			GUI.DrawTexture(playerRectsScene[18],playerTexs[8]);
			GUI.BeginGroup(new Rect(playerRectsScene[16].x, playerRectsScene[16].y , PetManager.currPetState.CombatPart.iCurrHp / (float)PetManager.currPetState.CombatPart.iMaxHp * playerRectsScene[16].width, playerRectsScene[16].height));
   			GUI.DrawTexture(new Rect(0,0,playerRectsScene[16].width,playerRectsScene[16].height),playerTexs[6]);
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(playerRectsScene[17].x, playerRectsScene[17].y , PetManager.currPetState.CombatPart.iCurrEnergy / (float)PetManager.currPetState.CombatPart.iMaxEnergy * playerRectsScene[17].width, playerRectsScene[17].height));
            GUI.DrawTexture(new Rect(0,0,playerRectsScene[17].width,playerRectsScene[17].height),playerTexs[7]);
            GUI.EndGroup();
			
			MyGUI.Label(playerRectsScene[19],"Lv" + PetManager.currPetState.iLevel,CommonText.str16leftStyles[0],1f);
			GUI.DrawTexture(playerRectsScene[15],playerTexs[5]);
			if(GUI.Button(playerRectsScene[15],string.Empty,CommonStyle.rectEmptyButtonStyle) && 
				kfs[(int)BtnFunc.chongwu].kaifang_dengji <= PlayerManager.player.iLevel)
			{
				PlayerManager.petManager.HandleCallPet(true, 0, null);
			}
		}
	}
	
	/// <summary>
	/// Same pet controls for the non-Scene layout. Where TakePet is allowed and the player's level
	/// is above the required level, the call button also gets an animated frame and a text label.
	/// </summary>
	private void DrawControlButtonsFuben()
	{
		// 地图
		GUI.DrawTexture(playerRectsFuben[22],playerTexs[4]);	
		if(GUI.Button(playerRectsFuben[22],string.Empty,CommonStyle.rectEmptyButtonStyle))
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,"敬请期待！",Color.red,false));
		}
		
		if(PetManager.currPetState == null || PetManager.currPetState.GameObject == null)
		{
			GUI.DrawTexture(playerRectsFuben[24],otherTexs[5]);
			if(GUI.Button(playerRectsFuben[24],string.Empty,CommonStyle.rectEmptyButtonStyle) && 
				kfs[(int)BtnFunc.chongwu].kaifang_dengji <= PlayerManager.player.iLevel)
			{
				PlayerManager.petManager.HandleCallPet(true, 1, null);
			}
			
			if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.TakePet) && kfs[(int)BtnFunc.chongwu].kaifang_dengji < PlayerManager.player.iLevel)
			{
				Graphics.DrawFrameTexture(playerRectsFuben[24],CommonTexture2.frameTex,8,8,(int)(Time.time*80),Graphics.addtiveTextureMaterial);
				MyGUI.Label(playerRectsFuben[24],"召唤",CommonText.str18middleStyles[0],1f);
			}
		}
		else
		{
			GUI.DrawTexture(playerRectsFuben[27],playerTexs[8]);
			GUI.BeginGroup(new Rect(playerRectsFuben[25].x, playerRectsFuben[25].y , PetManager.currPetState.CombatPart.iCurrHp / (float)PetManager.currPetState.CombatPart.iMaxHp * playerRectsFuben[25].width, playerRectsFuben[25].height));
   			GUI.DrawTexture(new Rect(0,0,playerRectsFuben[25].width,playerRectsFuben[25].height),playerTexs[6]);
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(playerRectsFuben[26].x, playerRectsFuben[26].y , PetManager.currPetState.CombatPart.iCurrEnergy / (float)PetManager.currPetState.CombatPart.iMaxEnergy * playerRectsFuben[26].width, playerRectsFuben[26].height));
            GUI.DrawTexture(new Rect(0,0,playerRectsFuben[26].width,playerRectsFuben[26].height),playerTexs[7]);
            GUI.EndGroup();
			
			MyGUI.Label(playerRectsFuben[28],"Lv" + PetManager.currPetState.iLevel,CommonText.str16leftStyles[0],1f);
			GUI.DrawTexture(playerRectsFuben[24],playerTexs[5]);
			if(GUI.Button(playerRectsFuben[29],string.Empty,CommonStyle.rectEmptyButtonStyle) && 
				kfs[(int)BtnFunc.chongwu].kaifang_dengji <= PlayerManager.player.iLevel)
			{
				PlayerManager.petManager.HandleCallPet(true, 0, null);
			}
		}
	}
	
	/// <summary>
	/// Slides the task panel horizontally with rotateAngle_2: offset = (angle/180 - 1) * width, so
	/// 0 hides it one width to the left, 90 shows half and 180 shows all of it. The outer group
	/// clips to the panel; the inner group scrolls by sliderY and is taller by sideHeight. A row
	/// click counts only when no animation runs and the slider reports a click rather than a drag.
	/// Tasks missing from the tasks dictionary are skipped but keep their row slot.
	/// </summary>
	private void DrawTaskIndicator(bool isScene)
	{
		if(isScene)
		{
			taskShiftH = (rotateAngle_2 / 180f - 1f) * playerRectsScene[14].width;
			float t = (rotateAngle_2 / 180f - 1f) * playerRectsScene[14].width;
			GUI.BeginGroup(new Rect(t+playerRectsScene[14].x,playerRectsScene[14].y,playerRectsScene[14].width,playerRectsScene[14].height));
			
			GUI.BeginGroup(new Rect(0, sliderY,  playerRectsScene[14].width,playerRectsScene[14].height+sideHeight));
			for(int i=0; i<Control.taskManager.taskIndicator.Count; ++i) {
				Task task;
				if(Control.taskManager.tasks.TryGetValue(Control.taskManager.taskIndicator[i], out task)) {
					float shiftY = i * taskItemHeight;
					
					Graphics.DrawTextureWithPixBorder(new Rect(playerRectsScene[25].x,shiftY+playerRectsScene[25].y,playerRectsScene[25].width,playerRectsScene[25].height),playerTexs[14], 15);
					if(GUI.Button(new Rect(playerRectsScene[25].x,shiftY+playerRectsScene[25].y,playerRectsScene[25].width,playerRectsScene[25].height),string.Empty,CommonStyle.fightGUIBtnStyle7)  && !grow_2 && sliderControl.IsClick)
					{
						clickTask = task;
						GUIEvent(213);
					}
					
					// TYPE_STRING is indexed by task.type - 1, so task types start at 1.
					GUI.Label(new Rect(playerRectsScene[27].x,shiftY+playerRectsScene[27].y,playerRectsScene[27].width,playerRectsScene[27].height),Task.TYPE_STRING[task.type-1]+task.name,CommonText.str16leftStyles[4]);
					GUI.Label(new Rect(playerRectsScene[28].x,shiftY+playerRectsScene[28].y,playerRectsScene[28].width,playerRectsScene[28].height),task.mini_desc,CommonText.str16leftStyles[0]);
					GUI.Label(new Rect(playerRectsScene[29].x,shiftY+playerRectsScene[29].y,playerRectsScene[29].width,playerRectsScene[29].height),task.mini_count,CommonText.str16rightStyles[1]);
					
				}
			}
			 GUI.EndGroup();
			GUI.EndGroup();
		}
		else
		{
			taskShiftH = (rotateAngle_2 / 180f - 1f) * playerRectsFuben[23].width;
			// This layout adds 3 scaled units to the hidden offset so that the panel's edge clears
			// the screen completely.
			float t = (rotateAngle_2 / 180f - 1f) * (playerRectsFuben[23].width + 3 * Utils.fightGUIScale);
			GUI.BeginGroup(new Rect(t + playerRectsFuben[23].x,playerRectsFuben[23].y,playerRectsFuben[23].width,playerRectsFuben[23].height));
			
			GUI.BeginGroup(new Rect(0, sliderY2,  playerRectsFuben[23].width,playerRectsFuben[23].height + sideHeight2));
			for(int i=0; i<Control.taskManager.fuBenTaskTrackList.Count; ++i) {
				Task task;
				if(Control.taskManager.tasks.TryGetValue(Control.taskManager.fuBenTaskTrackList[i], out task)) {
					float shiftY = i * taskItemHeight;
					
					GUI.DrawTexture(new Rect(playerRectsScene[25].x,shiftY+playerRectsScene[25].y,playerRectsScene[25].width,playerRectsScene[25].height), playerTexs[14]);
					// In this layout a row click also requires the current scene to be EWild.
					if(GUI.Button(new Rect(playerRectsScene[25].x,shiftY+playerRectsScene[25].y,playerRectsScene[25].width,playerRectsScene[25].height),string.Empty,CommonStyle.fightGUIBtnStyle7) && !grow_2 && sliderControl2.IsClick && SceneManager.sceneCore.eSceneType == ESceneType.EWild)
					{
						clickTask = task;
						GUIEvent(213);
					}
					
					GUI.Label(new Rect(playerRectsScene[27].x,shiftY+playerRectsScene[27].y,playerRectsScene[27].width,playerRectsScene[27].height),Task.TYPE_STRING[task.type-1]+task.name,CommonText.str16leftStyles[4]);
					GUI.Label(new Rect(playerRectsScene[28].x,shiftY+playerRectsScene[28].y,playerRectsScene[28].width,playerRectsScene[28].height),task.mini_desc,CommonText.str16leftStyles[0]);
					GUI.Label(new Rect(playerRectsScene[29].x,shiftY+playerRectsScene[29].y,playerRectsScene[29].width,playerRectsScene[29].height),task.mini_count,CommonText.str16rightStyles[1]);
					
				}
			}
			 GUI.EndGroup();
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Chat button raising event 202.
	/// </summary>
	private void DrawChatBtn() {
		GUI.DrawTexture(otherRects[8],otherTexs[8]);
		if(GUI.Button(otherRects[8],string.Empty,GUIStyle.none)) 
		{
			GUIEvent(202);
		}
	}
	
	#region 战斗数字
	
	/// <summary>
	/// -1 clears the combo. Any other value adds one hit and stamps the time Update uses for its
	/// 4-second reset, and the display is refreshed in both cases.
	/// </summary>
	public void LocalPlayerHitDelegate(int value)
	{
		if(value != -1)
		{
			iBattleCount ++;
			lastHitTime = Time.realtimeSinceStartup;	
		}
		else
		{
			iBattleCount = 0;
		}
		
		battleNumber.ModifyValue(iBattleCount);
	}
	#endregion
#endregion
	
#region 其他方法
	/// <summary>
	/// Gives the window manager this GUI's shared data, including isShow and filterEvent.
	/// </summary>
	public GuiData GetGUIData() {
		return gdata;
	}

	public int CurrentClickButton()
	{
		return 1;
	}
	
	/// <summary>
	/// Close and Open act only when the state differs. Since isMenuStatus flips only when an
	/// animation ends, a call during an animation is tested against the state being left.
	/// </summary>
	public void CloseMenu_1()
	{
		if(isMenuStatus_1)
		{
			ToggleMenuBtn_1();
		}
	}
	
	public void CloseMenu_2()
	{
		if(isMenuStatus_2)
		{
			ToggleMenuBtn_2();
		}
	}
	public void OpenMenu_2()
	{
		if(!isMenuStatus_2)
		{
			ToggleMenuBtn_2();
		}
	}
	public void OpenMenu_1()
	{
		if(!isMenuStatus_1)
		{
			ToggleMenuBtn_1();
		}
	}

	/// <summary>
	/// Checks the function's kfs row: -1 shows a "not open" tip and a value above the player's
	/// level shows a tip with that level, both returning false. For example, a required 20 at
	/// player level 15 is refused. On success the "more" menu is closed before returning true.
	/// </summary>
	public bool OpenModule(BtnFunc func)
	{
		bool isOpen = true;
		if(kfs[(int)func].kaifang_dengji == -1)
	    {
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,"系统暂未开放！",Color.green,false));
			isOpen = false;
		}
		else if(kfs[(int)func].kaifang_dengji > PlayerManager.player.iLevel)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,kfs[(int)func].kaifang_dengji + "级开放！",Color.green,false));
			isOpen = false;
		}
		
		if(isOpen)
			CloseMenu_1();
		
		return isOpen;
	}
	
	/// <summary>
	/// Checks only for -1 and ignores the player's level, unlike OpenModule.
	/// </summary>
	public bool CheckOpenModule(BtnFunc func)
	{
		bool isOpen = true;
		if(kfs[(int)func].kaifang_dengji == -1)
	    {
			isOpen = false;
		}
		return isOpen;
	}
	
	public string GetModuleDetailDes(BtnFunc func)
	{
		return kfs[(int)func].str_detail_des;
	}

	/// <summary>
	/// Entry point for every click code. A filterEvent other than -1 passes only that code. The
	/// code is recorded and given to the guide check before the other gates, so a guide sees events
	/// that are then dropped. Any open window also blocks every event, menu toggles included.
	/// </summary>
	public void GUIEvent(int eventType) {
		if(gdata.filterEvent != -1  && gdata.filterEvent != eventType)
			return;
		
		Control.guiManager.currentGUIEventType = eventType;
		// 新手指引
		Control.guideManager.CheckEventActive(eventType);
		if (!Control.myGuideManager.CanTriggerUiEvent()) {
			return;
		}
		
		if(Control.guiManager.IsHaveOpenGUI())
		{
			return;
		}
		
		SceneManager.isTouchGUIButton = true;
		SwitchModule(eventType);
	}
	
	/// <summary>
	/// Modules other managers open through SwitchModule.
	/// </summary>
	public enum Module
	{
		/// <summary>
		/// Each member equals a BtnFunc value, so casting a member to int gives the case label
		/// SwitchModule matches.
		/// </summary>
		eTreasure = BtnFunc.xingjiebaoku,
		eActivity = BtnFunc.huodong,
		eMall = BtnFunc.shangcheng,
		eFuliChongzhi = BtnFunc.fuli,
	}

	/// <summary>
	/// Module buttons arrive as (int)BtnFunc and, apart from a few, pass OpenModule before closing
	/// other windows and opening theirs. Fixed controls use 200–216 and 300. C# requires distinct
	/// case constants, so a BtnFunc value equal to one of these codes would fail to compile.
	/// </summary>
	public void SwitchModule(int eventType)
	{
		switch (eventType) {
		#region 低级 --------------
		case (int)BtnFunc.renwu:
		{
			if(OpenModule(BtnFunc.renwu))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new TaskGUI(0));
			}
			break;
		}

		case (int)BtnFunc.jineng:
		{
			if(OpenModule(BtnFunc.jineng))
			{
				Control.guiManager.CloseAllGUI();
				Control.heroSoulManager.Init(true);
			}
			break;
		}
		case (int)BtnFunc.chongwu:{
			if(OpenModule(BtnFunc.chongwu))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(PetGUI.Instance(0,0));
			}
			break;
		}
		// Opens the mount window without an OpenModule check.
		case (int)BtnFunc.zuoqi:{
			Control.guiManager.CloseAllGUI();
			Control.guiManager.OpenGUI(MountGUI.Instance(0, 1));
			break;
		}
		
		case (int)BtnFunc.fabao:{
			if(OpenModule(BtnFunc.fabao))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new MagicWeaponGUI(MagicWeaponGUITag.Baptize));
			}
			break;
		}
			
		case (int)BtnFunc.fuwen:{
			if(OpenModule(BtnFunc.fuwen))
			{
				Control.guiManager.CloseAllGUI();
			}
			break;
		}
		
		case (int)BtnFunc.tujian:{
			if(OpenModule(BtnFunc.tujian))
			{
				Control.guiManager.CloseAllGUI();
			}
			break;
		}
		
		// Players with bCamp 0 get a tip instead of the camp window.
		case (int)BtnFunc.zhenying:{
			if(OpenModule(BtnFunc.zhenying))
			{
				Control.guiManager.CloseAllGUI();
				if(PlayerManager.player.bCamp == 0)
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(3f,"完成主线任务后，即可选择加入阵营！",false));
					}
					else
					{
						// 去国战界面	
						Control.guiManager.OpenGUI(new HordeMainGUI(2));
					}
			}
			break;
		}
		
		// Checks in order: no camp gives a tip, an existing guild opens its main window, a guild
		// the player created that is still waiting for responses opens the response window, and
		// otherwise the guild ranking opens with a tip.
		case (int)BtnFunc.gonghui:{
			if(OpenModule(BtnFunc.gonghui))
			{
				Control.guiManager.CloseAllGUI();
                if(PlayerManager.player.bCamp == 0)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f,"你需要先加入一个阵营!",false));
				}
                else if(GuildManager.PlayerGuild != null)
                {
                    Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.MainInfo, false));
                }
                else if(GuildManager.ResponsedGuild != null && GuildManager.ResponsedGuild.creator_id == PlayerManager.player.id)
                {
                    Control.guiManager.OpenGUI(new GuildResponseGUI());
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3f, "您的公会正在响应阶段,请等待其他玩家响应", false));
                }
				else {
					Control.guiManager.OpenGUI(new GuildRankGUI(null,null, true, null));
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f,"您当前没有公会,可以加入或创建(响应)公会",false));
				}
			}
			break;
		}

		case (int)BtnFunc.haoyou:{
			if(OpenModule(BtnFunc.haoyou))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new SocialGUI(0));
			}
			break;
		}
		
		case (int)BtnFunc.zhuchengxiaozhushou:{
			if(OpenModule(BtnFunc.zhuchengxiaozhushou))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new HelperMainGUI(1));
			}
			break;
		}
			
		case (int)BtnFunc.shezhi:{
			if(OpenModule(BtnFunc.shezhi))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new SettingGUI(0));
			}
			break;
		}
		
		case (int)BtnFunc.paihang:
		{
			if(OpenModule(BtnFunc.paihang))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new RankBoardGUI());
			}
			break;
		}
		
		// Opens equipment and package together in one full-screen window.
		case (int)BtnFunc.beibao:{
			if(OpenModule(BtnFunc.beibao))
			{
				Control.guiManager.CloseAllGUI();
				PackageGUI pg = new PackageGUI(true, 2);
				PlayerEquipGUI pg2 = new PlayerEquipGUI(0, 0);
				Control.guiManager.OpenGUI(new FullScreenGUI(pg2, pg));
			}
			break;
		}
			
		case (int)BtnFunc.fuben: {
			if(OpenModule(BtnFunc.fuben))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(ChooseFubenGUI.Instance(-1));
			}
		} break;
			
		case (int)BtnFunc.huodong: {
			if(OpenModule(BtnFunc.huodong))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new PlayEntranceGUI());
			}
		} break;
		
		case (int)BtnFunc.shangcheng: {
			if(OpenModule(BtnFunc.shangcheng))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new StoreBusinessGUI(BusinessManager.EnumStoreTab.Normal));
			}
		} break;
			
		case (int)BtnFunc.jishou: {
			if(OpenModule(BtnFunc.jishou))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new AuctionMainGUI());
			}
		} break;
			
		case (int)BtnFunc.jiangli:{
			if(OpenModule(BtnFunc.jiangli))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new RewardMainGUI(RewardMainGUI.enumSonGUIType.T_rewardDailySign));
			}
		} break;
		
		case (int)BtnFunc.fuli:{
			if(OpenModule(BtnFunc.fuli)) {
				Control.guiManager.CloseAllGUI();
				Control.rechargeAwardsManager.Init(true,-1,0);
			}
		} break;
		
		case (int)BtnFunc.kuafu:{
			if(OpenModule(BtnFunc.kuafu)) {
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new KuaFuEntranceGUI());
			}
		} break;
		
		case (int)BtnFunc.shouchong:{
			if(OpenModule(BtnFunc.shouchong)) {
				Control.guiManager.CloseAllGUI();
				Control.rechargeAwardsManager.Init(true,-1,1);
			}
		} break;
			
		case (int)BtnFunc.vip:{
			if(OpenModule(BtnFunc.vip)) {
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new VIPDesGUI());
			}
		} break;
		
		case (int)BtnFunc.xingjiebaoku:{
			if(OpenModule(BtnFunc.xingjiebaoku)) {
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new StoreBusinessGUI(BusinessManager.EnumStoreTab.LuckyStore));
			}
		} break;
		#endregion
		
		#region 活动三项 --------------
		case (int)BtnFunc.zuduifuben: {
			if(OpenModule(BtnFunc.zuduifuben))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new TeamFubenGUI());
			}
		} break;

		case (int)BtnFunc.yongzheshilian: {
			if(OpenModule(BtnFunc.yongzheshilian))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new TrialsGUI());
			}
		} break;
		
		case (int)BtnFunc.jiqingtafang: {
			if(OpenModule(BtnFunc.jiqingtafang))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new TowerGUI());
			}
		} break;

		// The only module case that opens its window without closing the others first.
		case (int)BtnFunc.baguazhenfa: {
			if(OpenModule(BtnFunc.baguazhenfa))
			{
				Control.guiManager.OpenGUI(new BaGuaFuBenGUI());
			}
		} break;
			
		case (int)BtnFunc.quanminleitai: {
			if(OpenModule(BtnFunc.quanminleitai))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new ArenaGUI());
			}
		} break;
			
		case (int)BtnFunc.zhanduijingji: {
			if(OpenModule(BtnFunc.zhanduijingji))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new AthleticsGUI());
			}
		} break;
		
		case (int)BtnFunc.wuziyayun: {
			if(OpenModule(BtnFunc.wuziyayun))
			{
				Control.guiManager.CloseAllGUI();
			}
		} break;
		#endregion
		
		#region 跨服系统
		case (int)BtnFunc.kuafuyaozhan: {
			if(OpenModule(BtnFunc.kuafuyaozhan))
			{
				Control.guiManager.CloseAllGUI();
			}
		} break;

		case (int)BtnFunc.kuafugeren: {
			if(OpenModule(BtnFunc.kuafugeren))
			{
				Control.guiManager.CloseAllGUI();
			}
		} break;
		
		case (int)BtnFunc.kuafuzudui: {
			if(OpenModule(BtnFunc.kuafuzudui))
			{
				Control.guiManager.CloseAllGUI();
			}
		} break;

		case (int)BtnFunc.kuafugonghuizhan: {
			if(OpenModule(BtnFunc.kuafugonghuizhan))
			{
				Control.guiManager.CloseAllGUI();
			}
		} break;

		case (int)BtnFunc.kuafuzhenyingzhan: {
			if(OpenModule(BtnFunc.kuafuzhenyingzhan))
			{
				Control.guiManager.CloseAllGUI();
			}
		} break;
		#endregion
		
		#region 功能按钮 --------------
		// Where OpenPackage is allowed, the portrait shows equipment with attributes in the Scene
		// layout and equipment with the package otherwise; elsewhere it shows a tip.
		case 200:
		{
			if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenPackage))
			{
				Control.guiManager.CloseAllGUI();
				PackageGUI pg = new PackageGUI(true, 2);
				PlayerAttributeGUI pg3 = new PlayerAttributeGUI(true);
				PlayerEquipGUI pg2 = new PlayerEquipGUI(0, 0);
				if (PlayerManager.isInScene) {
					Control.guiManager.OpenGUI(new FullScreenGUI(pg2, pg3));
				} else {
					Control.guiManager.OpenGUI(new FullScreenGUI(pg2, pg));
				}
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,"当前场景无法查看角色属性",false));
			}
			
			break;
		}
		
		case 201:
		{
			ToggleMenuBtn_2();
			break;
		}
			
		case 202:
		{
			Control.guiManager.CloseAllGUI();
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			break;
		}
		
		case 203:
		{
			Control.guiManager.CloseAllGUI();
			Control.playerManager.HandleAddTiLi();
			break;
		}

		case 204:
		{
			Control.guiManager.CloseAllGUI();
			Control.playerManager.HandleAddDiamond();
			break;
		}
		
		case 205:
		{
			ToggleMenuBtn_1();
			break;
		}
		
		// 血药
		case 206:
		{
			// Uses a medicine when a stack exists. Otherwise it offers a jump to the item store,
			// unless a question window is already open, so repeated presses do not stack dialogs.
			if(PackageManager.HP_BUFF != null && PackageManager.HP_BUFF.iMaxStack > 0)
			{
				Control.packageManager.UseHpMedicine(true,PackageManager.HP_BUFF.iBufferLevel, null, -1);
			}
			else
			{
				if(PackageManager.HP_BUFF == null || PackageManager.HP_BUFF.iMaxStack <= 0)
				{
					if(Control.guiManager.FindGUI(GUIDef.GUI_QuestionGUI) == null)
					{
						JumpToStoreQuestion JTSQ=new JumpToStoreQuestion();
						JTSQ.SetJumpType(BusinessManager.EnumStoreType.DaoJu);
						QuestionGUI qGUI=new QuestionGUI("血药不足，是否前往商城购买？",JTSQ,false);
						Control.guiManager.OpenGUI(qGUI);
					}
				}
			}
			break;
		}
			
		case 207:
		{
			break;
		}
		
		// 技能事件
		case 208:
		{
			// Ignored while the avatar object exists. Otherwise the stored skill is sent with slot
			// type 0 when iEquipPos is 0 and 1 for anything else.
			if(PlayerManager.avatarGameObject != null)
			{
				return;
			}
			
			if(clickPlayerSkill != null)
			{
				SceneManager.sceneCore.ReceiveAttackInput(clickPlayerSkill.iBaseSkill,clickPlayerSkill.iEquipPos == 0 ? 0 : 1);
			}
			break;
		}
		case 209:
		{
			// RangeHangUp is checked before AutoFight. In a RangeHangUp scene, a press stops AI
			// control or opens the hang-up window; with AutoFight only, it toggles AI control
			// directly with 200f.
			if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.RangeHangUp))
			{
				if(PlayerManager.playerState.IsAiControl)
				{
					PlayerManager.playerState.EndAiControl();
				}
				else
				{
					Control.guiManager.OpenGUI(new HangUpGUI());
				}
			}
			else if(Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.AutoFight))
			{
				if(PlayerManager.playerState.IsAiControl)
				{
					PlayerManager.playerState.EndAiControl();
				}
				else
				{
					PlayerManager.playerState.StartAiControl(200f,null);
				}
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,"当前场景无法自动战斗!",CommonText.textColors[7],false));
			}
			break;
		}
		
		case 211:
		{
			// Opens the revive window only when FindGUI(309) returns null, so presses do not stack
			// copies.
			if (Control.guiManager.FindGUI (309) == null) {
				Control.guiManager.OpenGUI (new ReliveGUI ());
			}
			break;
		}
			
		case 300:
		{
			Control.guiManager.OpenGUI(new FeedbackGUI());
			break;
		}
		
		case 210:
		{
			Control.guiManager.OpenGUI(new MapGUI());
			break;
		}
		
		case 212:
		{
			Control.guiManager.CloseAllGUI();
			Control.guiManager.OpenGUI(new HelperFightingGUI());
			break;
		}
		
		case 213:
		{
			// clickTask was stored by DrawTaskIndicator just before this event.
			Control.taskManager.ProcessTrackTask(clickTask);
			break;
		}
		
		// 动态功能
		case 214:
		{
			// Events 214–216 pass 9, 16 and 17 as the first-argument ids to the same manager.
			Control.rechargeAwardsManager.Init(true,9,0);
			break;
		}
		case 215:
		{
			Control.rechargeAwardsManager.Init(true,16,0);
			break;
		}
		case 216:
		{
			Control.rechargeAwardsManager.Init(true,17,0);
			break;
		}
		#endregion
		default:
			break;
		}
	}
	
	/// <summary>
	/// Passes focus to both task sliders as well as gdata.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if(sliderControl != null)
			sliderControl.SetFoucs(ok);
		if(sliderControl2 != null)
			sliderControl2.SetFoucs(ok);
	}
#endregion

#region 技能相关
	/// <summary>
	/// Times of zero or less are ignored, so an enforce call also needs a positive time. Type 0
	/// sets a timed cooldown, -1 turns enforced cooldown on, and any other type turns it off.
	/// Indexes outside skillMarks are ignored.
	/// </summary>
	public void ColdSkill (int index, float time, int type = 0) {
		if (time <= 0) {
			return;
		}
		if (skillMarks.Length > index && index >= 0) {
			if (type == 0) {
				skillMarks[index].SetColdTime(time);
			} else {
				skillMarks[index].EnforceCold(type == -1);
			}
		}
	}
#endregion

#region 静态资源加载
	/// <summary>
	/// One helper entry. kaifangMol links to its kfs row and is null when the file's open_id has no
	/// row there.
	/// </summary>
	public class ZhuShou {
		public int id;
		
		internal Kaifang kaifangMol;
		public string name;
		public string des;
		public string iconname;
		public Texture2D iconTex;
		
	}
	
	/// <summary>
	/// A helper category. minLevel is the smallest kaifang_dengji among members with a kfs row,
	/// using 0 as "not set yet", so members at 12 and 8 give 8.
	/// </summary>
	public class ZhuShouType{
		public int id;
		public string name;
		public List<ZhuShou> zhushou;
		public int minLevel;
	}
	
	/// <summary>
	/// Reads three binary tables in a fixed field order that must match the file layout exactly.
	/// Each starts with a short row count. An exception stops that table at the failing row but
	/// keeps rows already added; only the first table logs it. ti_zhushou.dat is read after kfs
	/// because each helper links to a kfs row.
	/// </summary>
	private void LoadStaticData()
	{
		FileIO file = new FileIO( "ti_kaifang.dat", true);

	    if( file.CheckFile() ) {
	        try
	        {
	            short count = file.GetShort();
	            for(int i=0; i < count ; i++)
	            {
					Kaifang mol = new Kaifang();
					mol.id = file.GetInt();
					mol.xu_hao=file.GetShort();
					mol.str_xitong_mingcheng=file.GetString();
					mol.type = file.GetByte();
					mol.xianshi_dengji=file.GetShort();
					mol.kaifang_dengji = file.GetShort();
					mol.str_picture = file.GetString();
					mol.str_des=file.GetString();
					mol.str_jiangli_des=file.GetString();
					mol.str_detail_des=file.GetString();
					
					// A repeated id throws here and, through the catch, ends loading of the rest
					// of the table.
					kfs.Add(mol.id,mol);

	            }
	        }
	        catch(System.Exception e) { Debuger.Log(e.ToString()); }
	    }
	    file.Close();
		
		FileIO fileZhuShou = new FileIO( "ti_zhushou.dat", true);
		
	    if( fileZhuShou.CheckFile() ) {
	        try
	        {
	            short count = fileZhuShou.GetShort();
	            for(int i=0; i < count ; i++)
	            {
					int id = fileZhuShou.GetInt();
					int open_id = fileZhuShou.GetInt();
					string name = fileZhuShou.GetString();
					string des = fileZhuShou.GetString();
					string iconname = fileZhuShou.GetString();
					
					Kaifang kaifangMol;
					if(kfs.TryGetValue(open_id,out kaifangMol))
					{
						ZhuShou mol = new ZhuShou();
						mol.id = id;
						mol.kaifangMol = kaifangMol;
						mol.name = name;
						mol.des = des;
						mol.iconname = iconname;
						
						zhuShous.Add(id,mol);
					}
					else
					{
						ZhuShou mol = new ZhuShou();
						mol.id = id;
						mol.kaifangMol = null;
						mol.name = name;
						mol.des = des;
						mol.iconname = iconname;
						
						zhuShous.Add(id,mol);
					}
	            }
	        }
	        catch(System.Exception) { }
	    }
	    fileZhuShou.Close();
		
		FileIO fileZhuShouType = new FileIO( "ti_zhushou_fenlei.dat", true);
		
	    if( fileZhuShouType.CheckFile() ) {
	        try
	        {
	            short count = fileZhuShouType.GetShort();
	            for(int i=0; i < count ; i++)
	            {
					int id = fileZhuShouType.GetInt();
					string name = fileZhuShouType.GetString();
					string con_id = fileZhuShouType.GetString();
						
					ZhuShouType mol = new ZhuShouType();
					mol.id = id;
					mol.name = name;
					mol.zhushou = new List<ZhuShou>();
					mol.minLevel = 0;
					// con_id lists helper ids separated by commas. Ids not in zhuShous are
					// skipped, but int.Parse throws on a non-number, which ends this table's
					// loading.
					string[] conArray = con_id.Split(new char[]{','});
					for(int j = 0 ;j< conArray.Length;j++)
					{
						ZhuShou zhuShou;
						if(zhuShous.TryGetValue(int.Parse(conArray[j]),out zhuShou))
						{
							if(zhuShou.kaifangMol != null)
							{
								if(mol.minLevel == 0 || mol.minLevel > zhuShou.kaifangMol.kaifang_dengji)
								{
									mol.minLevel = zhuShou.kaifangMol.kaifang_dengji;
								}
							}
							
							mol.zhushou.Add(zhuShou);
						}
					}					
					// Keyed by row position i, not by the id stored in the row.
					zhuShouTypes.Add(i,mol);
	            }
	        }
	        catch(System.Exception) { }
	    }
	    fileZhuShouType.Close();
		
		// Whether the VIP button may appear depends only on the VIP row not being -1; Draw reads
		// this static flag.
		if(CheckOpenModule(BtnFunc.vip))
		{
			isNeedShowVIP = true;
		}
		else
		{
			isNeedShowVIP = false;
		}
	}
#endregion
	
#region GUI按钮初始化
	public static bool isNeedShowVIP=false;
	
	/// <summary>
	/// True until the first flag-0 call records the initial set of open functions.
	/// </summary>
	private bool tipFlag = true;
	/// <summary>
	/// sysIdList holds the function ids open at the player's current level. oldSysIdList is a copy
	/// taken before recomputing, used to spot the newly opened ones.
	/// </summary>
	private List<int> oldSysIdList = new List<int>();
	private List<int> sysIdList = new List<int>();
	
	/// 检查系统是否开启
	public void CheckSystemOpen(int flag) 
	{
		if(flag == 0)
		{
			if(tipFlag)
			{
				HandleTips();
				tipFlag = false;
			}
		}
		else if(flag == 1)
		{
			oldSysIdList.Clear();
			oldSysIdList.AddRange(sysIdList);
			
			HandleTips();
			
			foreach(int id in sysIdList)
			{
				BtnItem item;
				if(!oldSysIdList.Contains(id) && allBtns.TryGetValue((BtnFunc)(id),out item))
				{
					if(item.btnFunc == BtnFunc.zuduifuben ||item.btnFunc == BtnFunc.quanminleitai ||
                    item.btnFunc == BtnFunc.jiqingtafang|| item.btnFunc == BtnFunc.baguazhenfa ||
                    item.btnFunc == BtnFunc.zhanduijingji|| item.btnFunc == BtnFunc.yongzheshilian ||
                    item.btnFunc == BtnFunc.wuziyayun)  
					{
						Control.noviceGuideManager.SetOpenSystemInfo(Resource.GetIcon(Control.fightGUI.kfs[(int)item.btnFunc].str_picture,1,1,false,false), 
						string.Format("开启新系统 [{0}]",item.name),item.btnFunc);
					}
					else
					{
						Control.noviceGuideManager.SetOpenSystemInfo(item.texture,
						string.Format("开启新系统 [{0}]",item.name),item.btnFunc);
					}
					
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds sysIdList from every button whose open_level is at or below the player's level. An
	/// open_level of -1 also passes this test.
	/// </summary>
	private void HandleTips()
	{
		sysIdList.Clear();
		foreach(BtnItem btn in allBtns.Values)
		{
			if(btn.open_level <= PlayerManager.player.iLevel)
			{
				sysIdList.Add((int)btn.btnFunc);
			}
		}
	}
	
	/// <summary>
	/// Loads data and builds buttons on the first call, then regroups the buttons for the player's
	/// current level on every call.
	/// </summary>
	public void UpdateButtons() {
		LoadDataAndInit();
		GroupButtons();
	}
	
	/// <summary>
	/// Runs once, while kfs is empty. If the table yields no rows, kfs stays empty and InitButtons'
	/// first lookup throws KeyNotFoundException.
	/// </summary>
	public void LoadDataAndInit() {
		if (kfs.Count == 0) {
			LoadStaticData(); //加载静态通用数据
			InitButtons();
		}
	}
	
	/// <summary>
	/// Each button copies the display level (xianshi_dengji), required level (kaifang_dengji),
	/// order (xu_hao) and name from its kfs row and gets a fixed area. The seven activity buttons
	/// get no texture or order and use kaifang_dengji for both levels.
	/// </summary>
	private void InitButtons()
	{
		BtnItem btn_1 = new BtnItem();
		btn_1.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_renwu",typeof(Texture2D));
		btn_1.level = kfs[(int)BtnFunc.renwu].xianshi_dengji;
		btn_1.open_level = kfs[(int)BtnFunc.renwu].kaifang_dengji;
		btn_1.sort_id = kfs[(int)BtnFunc.renwu].xu_hao;
		btn_1.showArea = ShowArea.bottom_1;
		btn_1.btnFunc = BtnFunc.renwu;
		btn_1.name = kfs[(int)BtnFunc.renwu].str_xitong_mingcheng;
		allBtns.Add(btn_1.btnFunc,btn_1);
		
		BtnItem btn_2 = new BtnItem();
		btn_2.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_jineng",typeof(Texture2D));
		btn_2.level = kfs[(int)BtnFunc.jineng].xianshi_dengji;
		btn_2.open_level = kfs[(int)BtnFunc.jineng].kaifang_dengji;
		btn_2.sort_id = kfs[(int)BtnFunc.jineng].xu_hao;
		btn_2.showArea = ShowArea.bottom_1;
		btn_2.btnFunc = BtnFunc.jineng;
		btn_2.name = kfs[(int)BtnFunc.jineng].str_xitong_mingcheng;
		allBtns.Add(btn_2.btnFunc,btn_2);
		
		BtnItem btn_3 = new BtnItem();
		btn_3.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_chongwu", typeof(Texture2D));
		btn_3.level = kfs[(int)BtnFunc.chongwu].xianshi_dengji;
		btn_3.open_level = kfs[(int)BtnFunc.chongwu].kaifang_dengji;
		btn_3.sort_id = kfs[(int)BtnFunc.chongwu].xu_hao;
		btn_3.showArea = ShowArea.bottom_1;
		btn_3.btnFunc = BtnFunc.chongwu;
		btn_3.name = kfs[(int)BtnFunc.chongwu].str_xitong_mingcheng;
		allBtns.Add(btn_3.btnFunc,btn_3);
		
		BtnItem btn_4 = new BtnItem();
		btn_4.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_zuoqi2", typeof(Texture2D));
		btn_4.level = kfs[(int)BtnFunc.zuoqi].xianshi_dengji;
		btn_4.open_level = kfs[(int)BtnFunc.zuoqi].kaifang_dengji;
		btn_4.sort_id = kfs[(int)BtnFunc.zuoqi].xu_hao;
		btn_4.showArea = ShowArea.bottom_1;
		btn_4.btnFunc = BtnFunc.zuoqi;
		btn_4.name = kfs[(int)BtnFunc.zuoqi].str_xitong_mingcheng;
		allBtns.Add(btn_4.btnFunc,btn_4);
		
		BtnItem btn_5 = new BtnItem();
		btn_5.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_fabao", typeof(Texture2D));
		btn_5.level = kfs[(int)BtnFunc.fabao].xianshi_dengji;
		btn_5.open_level = kfs[(int)BtnFunc.fabao].kaifang_dengji;
		btn_5.sort_id = kfs[(int)BtnFunc.fabao].xu_hao;
		btn_5.showArea = ShowArea.bottom_1;
		btn_5.btnFunc = BtnFunc.fabao;
		btn_5.name = kfs[(int)BtnFunc.fabao].str_xitong_mingcheng;
		allBtns.Add(btn_5.btnFunc,btn_5);
		
		BtnItem btn_6 = new BtnItem();
		btn_6.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_tujian", typeof(Texture2D));
		btn_6.level = kfs[(int)BtnFunc.tujian].xianshi_dengji;
		btn_6.open_level = kfs[(int)BtnFunc.tujian].kaifang_dengji;
		btn_6.sort_id = kfs[(int)BtnFunc.tujian].xu_hao;
		btn_6.showArea = ShowArea.bottom_1;
		btn_6.btnFunc = BtnFunc.tujian;
		btn_6.name = kfs[(int)BtnFunc.tujian].str_xitong_mingcheng;
		allBtns.Add(btn_6.btnFunc,btn_6);
		
		BtnItem btn_7 = new BtnItem();
		btn_7.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_zhenying", typeof(Texture2D));
		btn_7.level = kfs[(int)BtnFunc.zhenying].xianshi_dengji;
		btn_7.open_level = kfs[(int)BtnFunc.zhenying].kaifang_dengji;
		btn_7.sort_id = kfs[(int)BtnFunc.zhenying].xu_hao;
		btn_7.showArea = ShowArea.bottom_2;
		btn_7.btnFunc = BtnFunc.zhenying;
		btn_7.name = kfs[(int)BtnFunc.zhenying].str_xitong_mingcheng;
		allBtns.Add(btn_7.btnFunc,btn_7);
		
		BtnItem btn_8 = new BtnItem();
		btn_8.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_gonghui", typeof(Texture2D));
		btn_8.level = kfs[(int)BtnFunc.gonghui].xianshi_dengji;
		btn_8.open_level = kfs[(int)BtnFunc.gonghui].kaifang_dengji;
		btn_8.sort_id = kfs[(int)BtnFunc.gonghui].xu_hao;
		btn_8.showArea = ShowArea.bottom_2;
		btn_8.btnFunc = BtnFunc.gonghui;
		btn_8.name = kfs[(int)BtnFunc.gonghui].str_xitong_mingcheng;
		allBtns.Add(btn_8.btnFunc,btn_8);

		BtnItem btn_2_1 = new BtnItem();
		btn_2_1.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_haoyou",typeof(Texture2D));
		btn_2_1.level = kfs[(int)BtnFunc.haoyou].xianshi_dengji;
		btn_2_1.open_level = kfs[(int)BtnFunc.haoyou].kaifang_dengji;
		btn_2_1.sort_id = kfs[(int)BtnFunc.haoyou].xu_hao;
		btn_2_1.showArea = ShowArea.bottom_3;
		btn_2_1.btnFunc = BtnFunc.haoyou;
		btn_2_1.name = kfs[(int)BtnFunc.haoyou].str_xitong_mingcheng;
		allBtns.Add(btn_2_1.btnFunc,btn_2_1);
		
		BtnItem btn_2_2 = new BtnItem();
		btn_2_2.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_xiaozhusho",typeof(Texture2D));
		btn_2_2.level = kfs[(int)BtnFunc.zhuchengxiaozhushou].xianshi_dengji;
		btn_2_2.open_level = kfs[(int)BtnFunc.zhuchengxiaozhushou].kaifang_dengji;
		btn_2_2.sort_id = kfs[(int)BtnFunc.zhuchengxiaozhushou].xu_hao;
		btn_2_2.showArea = ShowArea.bottom_3;
		btn_2_2.btnFunc = BtnFunc.zhuchengxiaozhushou;
		btn_2_2.name = kfs[(int)BtnFunc.zhuchengxiaozhushou].str_xitong_mingcheng;
		allBtns.Add(btn_2_2.btnFunc,btn_2_2);
		

		BtnItem btn_9_1 = new BtnItem();
		btn_9_1.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_shezhi",typeof(Texture2D));
		btn_9_1.level = kfs[(int)BtnFunc.shezhi].xianshi_dengji;
		btn_9_1.open_level = kfs[(int)BtnFunc.shezhi].kaifang_dengji;
		btn_9_1.sort_id = kfs[(int)BtnFunc.shezhi].xu_hao;
		btn_9_1.showArea = ShowArea.bottomRight_1;
		btn_9_1.btnFunc = BtnFunc.shezhi;
		btn_9_1.name = kfs[(int)BtnFunc.shezhi].str_xitong_mingcheng;
		allBtns.Add(btn_9_1.btnFunc,btn_9_1);
		
		BtnItem btn_9_2 = new BtnItem();
		btn_9_2.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_paihang",typeof(Texture2D));
		btn_9_2.level = kfs[(int)BtnFunc.paihang].xianshi_dengji;
		btn_9_2.open_level = kfs[(int)BtnFunc.paihang].kaifang_dengji;
		btn_9_2.sort_id = kfs[(int)BtnFunc.paihang].xu_hao;
		btn_9_2.showArea = ShowArea.bottomRight_1;
		btn_9_2.btnFunc = BtnFunc.paihang;
		btn_9_2.name = kfs[(int)BtnFunc.paihang].str_xitong_mingcheng;
		allBtns.Add(btn_9_2.btnFunc,btn_9_2);
		

		BtnItem btn_10_1 = new BtnItem();
		btn_10_1.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_beibao",typeof(Texture2D));
		btn_10_1.level = kfs[(int)BtnFunc.beibao].xianshi_dengji;
		btn_10_1.open_level = kfs[(int)BtnFunc.beibao].kaifang_dengji;
		btn_10_1.sort_id = kfs[(int)BtnFunc.beibao].xu_hao;
		btn_10_1.showArea = ShowArea.bottomRight_2;
		btn_10_1.btnFunc = BtnFunc.beibao;
		btn_10_1.name = kfs[(int)BtnFunc.beibao].str_xitong_mingcheng;
		allBtns.Add(btn_10_1.btnFunc,btn_10_1);

		
		BtnItem btn_11 = new BtnItem();
		btn_11.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_shangcheng",typeof(Texture2D));
		btn_11.level = kfs[(int)BtnFunc.shangcheng].xianshi_dengji;
		btn_11.open_level = kfs[(int)BtnFunc.shangcheng].kaifang_dengji;
		btn_11.sort_id = kfs[(int)BtnFunc.shangcheng].xu_hao;
		btn_11.showArea = ShowArea.topRight_1;
		btn_11.btnFunc = BtnFunc.shangcheng;
		btn_11.name = kfs[(int)BtnFunc.shangcheng].str_xitong_mingcheng;
		allBtns.Add(btn_11.btnFunc,btn_11);
		
		BtnItem btn_12 = new BtnItem();
		btn_12.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_jishou",typeof(Texture2D));
		btn_12.level = kfs[(int)BtnFunc.jishou].xianshi_dengji;
		btn_12.open_level = kfs[(int)BtnFunc.jishou].kaifang_dengji;
		btn_12.sort_id = kfs[(int)BtnFunc.jishou].xu_hao;
		btn_12.showArea = ShowArea.topRight_1;
		btn_12.btnFunc = BtnFunc.jishou;
		btn_12.name = kfs[(int)BtnFunc.jishou].str_xitong_mingcheng;
		allBtns.Add(btn_12.btnFunc,btn_12);
		
		BtnItem btn_13 = new BtnItem();
		btn_13.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_jiangli", typeof(Texture2D));
		btn_13.level = kfs[(int)BtnFunc.jiangli].xianshi_dengji;
		btn_13.open_level = kfs[(int)BtnFunc.jiangli].kaifang_dengji;
		btn_13.sort_id = kfs[(int)BtnFunc.jiangli].xu_hao;
		btn_13.showArea = ShowArea.topRight_1;
		btn_13.btnFunc = BtnFunc.jiangli;
		btn_13.name = kfs[(int)BtnFunc.jiangli].str_xitong_mingcheng;
		allBtns.Add(btn_13.btnFunc,btn_13);
		
		BtnItem btn_14 = new BtnItem();
		btn_14.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_huodong", typeof(Texture2D));
		btn_14.level = kfs[(int)BtnFunc.fuli].xianshi_dengji;
		btn_14.open_level = kfs[(int)BtnFunc.fuli].kaifang_dengji;
		btn_14.sort_id = kfs[(int)BtnFunc.fuli].xu_hao;
		btn_14.showArea = ShowArea.topRight_1;
		btn_14.btnFunc = BtnFunc.fuli;
		btn_14.name = kfs[(int)BtnFunc.fuli].str_xitong_mingcheng;
		allBtns.Add(btn_14.btnFunc,btn_14);
		
		BtnItem btn_15 = new BtnItem();
		btn_15.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_kuafu", typeof(Texture2D));
		btn_15.level = kfs[(int)BtnFunc.kuafu].xianshi_dengji;
		btn_15.open_level = kfs[(int)BtnFunc.kuafu].kaifang_dengji;
		btn_15.sort_id = kfs[(int)BtnFunc.kuafu].xu_hao;
		btn_15.showArea = ShowArea.topRight_1;
		btn_15.btnFunc = BtnFunc.kuafu;
		btn_15.name = kfs[(int)BtnFunc.kuafu].str_xitong_mingcheng;
		allBtns.Add(btn_15.btnFunc,btn_15);
		
		BtnItem btn_16 = new BtnItem();
		btn_16.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_fuben",typeof(Texture2D));
		btn_16.level = kfs[(int)BtnFunc.fuben].xianshi_dengji;
		btn_16.open_level = kfs[(int)BtnFunc.fuben].kaifang_dengji;
		btn_16.sort_id = kfs[(int)BtnFunc.fuben].xu_hao;
		btn_16.showArea = ShowArea.topLeft_2;
		btn_16.btnFunc = BtnFunc.fuben;
		btn_16.name = kfs[(int)BtnFunc.fuben].str_xitong_mingcheng;
		allBtns.Add(btn_16.btnFunc,btn_16);
		
		BtnItem btn_17 = new BtnItem();
		btn_17.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_wanfa",typeof(Texture2D));
		btn_17.level = kfs[(int)BtnFunc.huodong].xianshi_dengji;
		btn_17.open_level = kfs[(int)BtnFunc.huodong].kaifang_dengji;
		btn_17.sort_id = kfs[(int)BtnFunc.huodong].xu_hao;
		btn_17.showArea = ShowArea.topLeft_2;
		btn_17.btnFunc = BtnFunc.huodong;
		btn_17.name = kfs[(int)BtnFunc.huodong].str_xitong_mingcheng;
		allBtns.Add(btn_17.btnFunc,btn_17);
		
		BtnItem btn_18 = new BtnItem();
		btn_18.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_shouchong",typeof(Texture2D));
		// The first-top-up and VIP buttons share a rectangle two icon widths left of topRight_1_8,
		// and the treasure button sits one icon width left. At scale 1 (icon 91), x is
		// Screen.width - 17 - 182 and Screen.width - 17 - 91.
		btn_18.rect = new Rect(topRight_1_8.x-2*iconWidth_4,topRight_1_8.y,iconWidth_4,iconWidth_4);
		btn_18.level = kfs[(int)BtnFunc.shouchong].xianshi_dengji;
		btn_18.open_level = kfs[(int)BtnFunc.shouchong].kaifang_dengji;
		btn_18.sort_id = kfs[(int)BtnFunc.shouchong].xu_hao;
		btn_18.showArea = ShowArea.shouchong;
		btn_18.btnFunc = BtnFunc.shouchong;
		btn_18.name = kfs[(int)BtnFunc.shouchong].str_xitong_mingcheng;
		allBtns.Add(btn_18.btnFunc,btn_18);
		
		BtnItem btn_18_2 = new BtnItem();
		btn_18_2.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_VIP", typeof(Texture2D));
		btn_18_2.rect = new Rect(topRight_1_8.x - 2 * iconWidth_4, topRight_1_8.y, iconWidth_4, iconWidth_4);
		btn_18_2.level = kfs[(int)BtnFunc.vip].xianshi_dengji;
		btn_18_2.open_level = kfs[(int)BtnFunc.vip].kaifang_dengji;
		btn_18_2.sort_id = kfs[(int)BtnFunc.vip].xu_hao;
		btn_18_2.showArea = ShowArea.vip;
		btn_18_2.btnFunc = BtnFunc.vip;
		btn_18_2.name = kfs[(int)BtnFunc.vip].str_xitong_mingcheng;
		allBtns.Add(btn_18_2.btnFunc,btn_18_2);
		
		BtnItem btn_19 = new BtnItem();
		btn_19.texture = (Texture2D)Resources.Load("UI/ui_zhujiemian_baoku",typeof(Texture2D));
		btn_19.rect = new Rect(topRight_1_8.x-iconWidth_4,topRight_1_8.y,iconWidth_4,iconWidth_4);
		btn_19.level = kfs[(int)BtnFunc.xingjiebaoku].xianshi_dengji;
		btn_19.open_level = kfs[(int)BtnFunc.xingjiebaoku].kaifang_dengji;
		btn_19.sort_id = kfs[(int)BtnFunc.xingjiebaoku].xu_hao;
		btn_19.showArea = ShowArea.baoku;
		btn_19.btnFunc = BtnFunc.xingjiebaoku;
		btn_19.name = kfs[(int)BtnFunc.xingjiebaoku].str_xitong_mingcheng;
		allBtns.Add(btn_19.btnFunc,btn_19);
		

		BtnItem btn_20_1 = new BtnItem();
		btn_20_1.level = kfs[(int)BtnFunc.zuduifuben].kaifang_dengji;
		btn_20_1.open_level = kfs[(int)BtnFunc.zuduifuben].kaifang_dengji;
		btn_20_1.showArea = ShowArea.huodong;
		btn_20_1.btnFunc = BtnFunc.zuduifuben;
		btn_20_1.name = kfs[(int)BtnFunc.zuduifuben].str_xitong_mingcheng;
		allBtns.Add(btn_20_1.btnFunc,btn_20_1);
		
		BtnItem btn_20_2 = new BtnItem();
		btn_20_2.level = kfs[(int)BtnFunc.quanminleitai].kaifang_dengji;
		btn_20_2.open_level = kfs[(int)BtnFunc.quanminleitai].kaifang_dengji;
		btn_20_2.showArea = ShowArea.huodong;
		btn_20_2.btnFunc = BtnFunc.quanminleitai;
		btn_20_2.name = kfs[(int)BtnFunc.quanminleitai].str_xitong_mingcheng;
		allBtns.Add(btn_20_2.btnFunc,btn_20_2);

		BtnItem btn_20_3 = new BtnItem();
		btn_20_3.level = kfs[(int)BtnFunc.jiqingtafang].kaifang_dengji;
		btn_20_3.open_level = kfs[(int)BtnFunc.jiqingtafang].kaifang_dengji;
		btn_20_3.showArea = ShowArea.huodong;
		btn_20_3.btnFunc = BtnFunc.jiqingtafang;
		btn_20_3.name = kfs[(int)BtnFunc.jiqingtafang].str_xitong_mingcheng;
		allBtns.Add(btn_20_3.btnFunc,btn_20_3);
		

		BtnItem btn_20_4 = new BtnItem();
		btn_20_4.level = kfs[(int)BtnFunc.baguazhenfa].kaifang_dengji;
		btn_20_4.open_level = kfs[(int)BtnFunc.baguazhenfa].kaifang_dengji;
		btn_20_4.showArea = ShowArea.huodong;
		btn_20_4.btnFunc = BtnFunc.baguazhenfa;
		btn_20_4.name = kfs[(int)BtnFunc.baguazhenfa].str_xitong_mingcheng;
		allBtns.Add(btn_20_4.btnFunc,btn_20_4);
		
		BtnItem btn_20_5 = new BtnItem();
		btn_20_5.level = kfs[(int)BtnFunc.zhanduijingji].kaifang_dengji;
		btn_20_5.open_level = kfs[(int)BtnFunc.zhanduijingji].kaifang_dengji;
		btn_20_5.showArea = ShowArea.huodong;
		btn_20_5.btnFunc = BtnFunc.zhanduijingji;
		btn_20_5.name = kfs[(int)BtnFunc.zhanduijingji].str_xitong_mingcheng;
		allBtns.Add(btn_20_5.btnFunc,btn_20_5);
		
		BtnItem btn_20_6 = new BtnItem();
		btn_20_6.level = kfs[(int)BtnFunc.yongzheshilian].kaifang_dengji;
		btn_20_6.open_level = kfs[(int)BtnFunc.yongzheshilian].kaifang_dengji;
		btn_20_6.showArea = ShowArea.huodong;
		btn_20_6.btnFunc = BtnFunc.yongzheshilian;
		btn_20_6.name = kfs[(int)BtnFunc.yongzheshilian].str_xitong_mingcheng;
		allBtns.Add(btn_20_6.btnFunc,btn_20_6);
		
		BtnItem btn_20_7 = new BtnItem();
		btn_20_7.level = kfs[(int)BtnFunc.wuziyayun].kaifang_dengji;
		btn_20_7.open_level = kfs[(int)BtnFunc.wuziyayun].kaifang_dengji;
		btn_20_7.showArea = ShowArea.huodong;
		btn_20_7.btnFunc = BtnFunc.wuziyayun;
		btn_20_7.name = kfs[(int)BtnFunc.wuziyayun].str_xitong_mingcheng;
		allBtns.Add(btn_20_7.btnFunc,btn_20_7);
	}
	
	/// <summary>
	/// Rebuilds the areas for the current level. Buttons with level -1 or above the player's level
	/// are skipped. A non-empty picture name other than "~" replaces the button texture, and the
	/// old one is unloaded, except for activity buttons. The rest are placed by showArea; activity
	/// buttons reach the default branch and join no list. The areas are filled, then measured, then
	/// sorted, and InitButtonList runs last.
	/// </summary>
	private void GroupButtons()
	{
		updateBtnsFlag = false;
		ButtonListClear();
		foreach(BtnItem btn in allBtns.Values)
		{
			if(btn.level == -1 || btn.level > PlayerManager.player.iLevel)
			{
				continue;
			}
			
			if(kfs[(int)btn.btnFunc].str_picture.Trim() != string.Empty &&
			kfs[(int)btn.btnFunc].str_picture.Trim() != "~")
			{
				Texture2D tempTex = Resource.GetIcon(kfs[(int)btn.btnFunc].str_picture.Trim(),1,1);

				if(tempTex != null && btn.showArea != ShowArea.huodong)
				{
					if(btn.texture != null)
					{
						Resources.UnloadAsset(btn.texture);
						btn.texture = null;
					}
					btn.texture = tempTex;
				}
			}
			
			switch(btn.showArea)
			{
			case ShowArea.topRight_1:
				topRightArea_1.Add(btn);
				break;
			case ShowArea.topRight_2:
				topRightArea_2.Add(btn);
				break;
			case ShowArea.bottom_1:
				bottomArea_1.Add(btn);
				break;
			case ShowArea.bottom_2:
				bottomArea_2.Add(btn);
				break;
			case ShowArea.bottom_3:
				bottomArea_3.Add(btn);
				break;
			case ShowArea.bottomRight_1:
				bottomRightArea_1.Add(btn);
				break;
			case ShowArea.bottomRight_2:
				bottomRightArea_2.Add(btn);
				break;
			case ShowArea.topLeft_2:
				topLeftArea_2.Add(btn);
				break;
			// These single buttons are set only when reachable and are not cleared on later calls,
			// so Draw null-checks them.
			case ShowArea.shouchong:
				shouchongBtn = btn;
				break;
			case ShowArea.vip:
				vipBtn = btn;
				break;
			case ShowArea.baoku:
				baokuBtn = btn;
				break;
			default:
				break;
			}
		}
		ButtonListCalculListLength();
		ButtonListSortOrder();
		InitButtonList();
		
		updateBtnsFlag = true;
	}
	
	
	// 功能按钮通知
	
	/// <summary>
	///  设置功能按钮通知信息
	/// </summary>
	/// <param name="btnFunc"> 需要设置的功能按钮</param>
	/// <param name="subModuleId"> 需要设置的子模块（可以为该功能模块Id）</param>
	/// <param name="num"> 需要设置的子模块数量</param>
	public void SetNotifyNum(BtnFunc btnFunc,int subModuleId, int num)
	{
		// Negative counts are ignored. The count is stored per sub-module and the button's badge
		// becomes the sum of all its sub-modules. The activity functions, those from zuduifuben to
		// wuziyayun in BtnFunc order, also report their total to huodong under their own id. A
		// zuduifuben with subs {1: 2, 3: 1} shows 3 and sets huodong's entry for zuduifuben to 3.
		// Unknown functions are ignored.
		if(num < 0)
			return;
		BtnItem btn;
		if(allBtns.TryGetValue(btnFunc,out btn))
		{
			if(btn.notifyDict.ContainsKey(subModuleId))
			{
				btn.notifyDict[subModuleId] = num;
			}
			else
			{
				btn.notifyDict.Add(subModuleId,num);
			}
			int count = 0;
			foreach(int subNum in btn.notifyDict.Values)
			{
				count += subNum;
			}
			btn.notifyCount = count;
			
			if((int)btnFunc >= (int)BtnFunc.zuduifuben && (int)btnFunc <= (int)BtnFunc.wuziyayun)
			{
				SetNotifyNum(BtnFunc.huodong,(int)btnFunc,count);
			}
		}
	}
	
	/// <summary>
	/// 获取子模块通知数量
	/// </summary>
	/// <returns>返回该子模块通知数量</returns>
	/// <param name="btnFunc">功能按钮</param>
	/// <param name="subModuleId">子模块Id</param>
	public int GetSubModuleNotifyNum(BtnFunc btnFunc,int subModuleId)
	{
		// Returns 0 for an unknown function or a sub-module that was never set.
		int count = 0;
		BtnItem btn;
		if(allBtns.TryGetValue(btnFunc,out btn))
		{
			if(btn.notifyDict.ContainsKey(subModuleId))
			{
				count = btn.notifyDict[subModuleId];
			}
			else
			{
				count = 0;
			}
		}
		return count;
	}
	
	/// <summary>
	/// 获取功能按钮通知信息
	/// </summary>
	/// <returns>返回该功能按钮下所有子模块通知信息</returns>
	/// <param name="btnFunc">功能按钮.</param>
	public int GetNotifyNum(BtnFunc btnFunc)
	{
		// Returns the summed badge count, or 0 for an unknown function.
		int count = 0;
		BtnItem btn;
		if(allBtns.TryGetValue(btnFunc,out btn))
		{
			count = btn.notifyCount;
		}
		return count;
	}
	
	/// <summary>
	/// 重置功能按钮的通知信息
	/// </summary>
	public void ResetAllBtn()
	{
		// Clears every badge and per-sub-module count; the ButtonList areas are reset separately
		// by ResetNotifyNum.
		foreach(BtnItem btn in allBtns.Values)
		{
			btn.notifyCount = 0;
			btn.notifyDict.Clear();
		}
	}
	
	/// <summary>
	/// Standalone top-right buttons drawn directly by Draw rather than through a ButtonList;
	/// GroupButtons assigns them.
	/// </summary>
	private BtnItem shouchongBtn;
	private BtnItem vipBtn;
	private BtnItem baokuBtn;

#endregion
}
