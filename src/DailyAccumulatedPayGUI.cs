/*
 * Shows a page inside PayActivityMainGUI that lists the packs of activity 5 from
 * rechargeAwardsManager, one row per suit, each with reward icons and a claim button. Init reads
 * that activity, sizes the scroll content from the suit count, turns the row parts into offsets
 * from a row template, and places the slider in screen coordinates taken from the parent's
 * position. Draw renders inside the parent's SonGUIRect. Clicks store ids or the chosen reward in
 * fields and then call GUIEvent, which claims the award or opens a reward view. Action only
 * updates the scroll offset.
 */
using UnityEngine;
using System;

 public class DailyAccumulatedPayGUI : IGUI
 {
     private GUIResource guiRes;
     private GuiData gdata;

     /// <summary>
     /// The parent page; it supplies the child area SonGUIRect and the GuiData passed to the
     /// slider.
     /// </summary>
     private PayActivityMainGUI pam;
     private SliderControl sliderControl;
     private float sliderY;
     private float sideHeight;
     Activity act;
     /// <summary>
     /// Row pitch (template rects[14] height) and icon pitch (rects[24] width).
     /// </summary>
     float heightSpace;
     float widthSpace;
     string actTimeDes = string.Empty;
     /// <summary>
     /// Offsets from the row template rects[14], so each one can be moved down by the running row
     /// offset while drawing.
     /// </summary>
     Rect rect_1;
     Rect rect_2;
     Rect rect_5;
     Rect rect_8;
     /// <summary>
     /// Screen origin of this page: the parent window's position plus the child rect's offset.
     /// </summary>
     int TEMP_X;
     int TEMP_Y;

     /// <summary>
     /// Ids of the suit whose claim button was last pressed, used by event 1.
     /// </summary>
     int act_id;
     int pack_id;
     int set_id;
     /// <summary>
     /// Reward whose icon was last clicked, used by event 2.
     /// </summary>
     Reward selectReward;

     public DailyAccumulatedPayGUI(PayActivityMainGUI mainGUI)
     {
         pam = mainGUI;
     }

     public void SetGUIResourceList()
     {
         Control.guiManager.guiResources.Add(guiRes);
     }

     public void Init()
     {
         gdata = new GuiData();
         gdata.isShow = false;
         gdata.id = GUIDef.GUI_DailyAccumulatedPayGUI;

         guiRes = new GUIResource("DailyAccumulatedPayGUI", true, 0, 0);

         gdata.x = (int)guiRes.ox;
         gdata.y = (int)guiRes.oy;
         gdata.width = guiRes.width;
         gdata.height = guiRes.height;

         // Looks up activity key 5. The content height counts suits across all packs, so packs
         // with 1 and 3 suits give 4 rows times the row pitch.
         if (Control.rechargeAwardsManager.acts.TryGetValue(5, out act))
         {
             int pack_tips_num = 0;
             if (act.packs != null)
             {
                 actTimeDes = string.Format("<color={0}>活动时间：</color><color={1}>{2}至{3}</color>", CommonText.strTextColors[4], CommonText.strTextColors[1], act.start_time, act.end_time);
                 foreach (var packs in act.packs)
                 {
                     pack_tips_num += packs.suits.Count;

                 }
                 sideHeight = pack_tips_num * guiRes.rects[14].height;
             }
             else
             {
                 actTimeDes = string.Empty;
                 sideHeight = 0f;
             }
         }

         heightSpace = guiRes.rects[14].height;
         widthSpace = guiRes.rects[24].width;

         rect_1 = new Rect(guiRes.rects[23].x - guiRes.rects[14].x, guiRes.rects[23].y - guiRes.rects[14].y, guiRes.rects[23].width, guiRes.rects[23].height);
         rect_2 = new Rect(guiRes.rects[9].x - guiRes.rects[14].x, guiRes.rects[9].y - guiRes.rects[14].y, guiRes.rects[9].width, guiRes.rects[9].height);
         rect_5 = new Rect(guiRes.rects[26].x - guiRes.rects[14].x, guiRes.rects[26].y - guiRes.rects[14].y, guiRes.rects[26].width, guiRes.rects[26].height);
         rect_8 = new Rect(guiRes.rects[8].x - guiRes.rects[14].x, guiRes.rects[8].y - guiRes.rects[14].y, guiRes.rects[8].width, guiRes.rects[8].height);

         TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
         TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
         // The slider area is viewport rects[16] moved to screen space by TEMP_X and TEMP_Y, and
         // it starts scrolled to the top.
         sliderControl = new SliderControl(new Rect(guiRes.rects[16].x + TEMP_X, guiRes.rects[16].y + TEMP_Y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, pam.GetGUIData());
         sliderControl.SlideToTop();
     }

     private void Free()
     {

         // Once pam and gdata are null, Draw and Action fail their checks and do nothing.
         pam = null;
         if (guiRes != null)
         {
             guiRes.Free();
             guiRes = null;
         }
         gdata = null;
         act = null;
         sliderControl = null;
         actTimeDes = null;
     }


     public void Open()
     {
         Control.audioManager.PlaySound("yx_ui_tabqiehuan");
         gdata.isShow = true;
     }

     public void Close()
     {
         Free();
     }


     public void Action()
     {
         if (sliderControl != null && gdata != null && gdata.isFocus)
         {
             // Updates the scroll offset over sideHeight only while the page has focus; ShowArea
             // uses it as the inner group's y.
             sliderY = sliderControl.SliderUpDown(sideHeight, 0f, false);
         }
     }

     public void Draw()
     {
         if (gdata != null && gdata.isShow && pam != null)
         {

             GUI.BeginGroup(pam.SonGUIRect);
             ShowArea();
             GUI.EndGroup();
             if (sliderControl != null)
             {
                 // The slider arrow is drawn after the group closes, so the child rect does not
                 // clip it.
                 sliderControl.DrawFlashingArrow(false);
             }
         }

     }

     private void ShowArea()
     {
         #region 活动说明 礼包列表

         Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 10);

         GUI.BeginGroup(guiRes.rects[16]);

         // The inner group is the viewport height plus sideHeight, so rows below the viewport can
         // be reached by scrolling.
         GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight));
         if (act.packs != null)
         {
             // Grows by one row pitch per suit across all packs, so the rows of every pack stack
             // in one continuous list.
             float allHeightSpace = 0;
             for (int i = 0; i < act.packs.Length; i++)
             {
                 for (int j = 0; j < act.packs[i].suits.Count; j++)
                 {
                     Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[14].x, guiRes.rects[14].y + allHeightSpace, guiRes.rects[14].width, guiRes.rects[14].height), guiRes.images[15], 10);
                     // Packs with more than one suit number each suit in its label, starting at 1.
                     if (act.packs[i].suits.Count > 1)
                     {
                         GUI.Label(new Rect(rect_2.x, rect_2.y + allHeightSpace, rect_2.width, rect_2.height), act.packs[i].name + "<color=lime>[可选套餐" + (j + 1) + "]</color>", CommonText.str22leftStyles[10]);
                     }
                     else
                     {
                         GUI.Label(new Rect(rect_2.x, rect_2.y + allHeightSpace, rect_2.width, rect_2.height), act.packs[i].name, CommonText.str22leftStyles[10]);
                     }
                     float pa_prize_spaceWidth = 0;
                     if (act.packs[i].suits[j].pas != null)
                     {
                         pa_prize_spaceWidth += act.packs[i].suits[j].pas.Length * widthSpace;
                     }
                     if (act.packs[i].suits[j].prizes != null)
                     {
                         pa_prize_spaceWidth += act.packs[i].suits[j].prizes.Length * widthSpace;
                     }
                     // Prizes come after the pas in the same row; with 2 pas and 3 prizes, the
                     // prizes take icon slots 2, 3 and 4.
                     int count = 0;
                     if (act.packs[i].suits[j].pas != null)
                     {
                         for (int k = 0; k < act.packs[i].suits[j].pas.Length; k++)
                         {
                             var rect_reward = new Rect(rect_1.x + k * widthSpace, rect_1.y + allHeightSpace, rect_1.width, rect_1.height);
                             Graphics.DrawRewardInfo(rect_reward, act.packs[i].suits[j].pas[k], false);
                             if (GUI.Button(rect_reward, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                             {
                                 selectReward = act.packs[i].suits[j].pas[k];
                                 GUIEvent(2);
                             }
                         }
                         count = act.packs[i].suits[j].pas.Length;
                     }
                     if (act.packs[i].suits[j].prizes != null)
                     {
                         for (int m = 0; m < act.packs[i].suits[j].prizes.Length; m++)
                         {
                             var rect_prize = new Rect(rect_1.x + (count + m) * widthSpace, rect_1.y + allHeightSpace, rect_1.width, rect_1.height);
                             Graphics.DrawRewardInfo(rect_prize, act.packs[i].suits[j].prizes[m], false);
                             if (GUI.Button(rect_prize, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                             {
                                 selectReward = act.packs[i].suits[j].prizes[m];
                                 GUIEvent(2);
                             }
                         }
                     }

                     // times 0 shows a gray claim button, a negative value a gray already-claimed
                     // button, and a positive value an active button showing the remaining count.
                     if (act.packs[i].times == 0)
                     {
                         MyGUI.Button(new Rect(rect_8.x, rect_8.y + allHeightSpace, rect_8.width, rect_8.height), "领取", CommonStyle.buttonGrayStyle);
                     }
                     else if (act.packs[i].times < 0)
                     {
                         MyGUI.Button(new Rect(rect_8.x, rect_8.y + allHeightSpace, rect_8.width, rect_8.height), "已领取", CommonStyle.buttonGrayStyle);
                     }
                     else
                     {
                         if (MyGUI.Button(new Rect(rect_8.x, rect_8.y + allHeightSpace, rect_8.width, rect_8.height), "领取(" + act.packs[i].times + ")", CommonStyle.buttonStyle35))
                         {
                             // Stores the ids of this exact row for GUIEvent; rewards are claimed
                             // through the manager, not here.
                             act_id = act.id;
                             pack_id = act.packs[i].id;
                             set_id = act.packs[i].suits[j].id;
                             GUIEvent(1);
                         }
                     }
                     allHeightSpace += heightSpace;
                 }
             }
             
         }

         GUI.EndGroup();

         GUI.EndGroup();

         // Activity description and time range are drawn under the list, outside the scrolling
         // groups.
         GUI.Label(guiRes.rects[29], string.Format("<color={0}>{1}</color>\n{2}",CommonText.strTextColors[10],act.des,actTimeDes), CommonText.str22leftStyles[0]);

         #endregion 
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
     /// <summary>
     /// Records the event type before the focus and input check. Event 1 claims with the stored
     /// ids. Event 2 opens a reward view when selectReward.iType is 1, or a props view by id when
     /// it is 2; other types do nothing.
     /// </summary>
     public void GUIEvent(int eventType)
     {
         Control.guiManager.currentGUIEventType = eventType;
         if (gdata.isFocus == false || Control.inputManager.GetState() == false)
         {
             return;
         }
         if (eventType == 1)
         {          
             Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id);
         }
         else if (eventType == 2)
         {
             if (selectReward.iType == 1)
             {           
                 Control.packageManager.ViewReward(selectReward);
             }
             else if (selectReward.iType == 2)
             {
                 Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, selectReward.id, -1, null);
             }
         }

     }



     /// <summary>
     /// Passes focus on to the slider so that scrolling follows this page's focus.
     /// </summary>
     public void SetFoucs(bool ok)
     {
         gdata.isFocus = ok;
         if (sliderControl != null)
         {
             sliderControl.SetFoucs(ok);
         }
     }
 }
