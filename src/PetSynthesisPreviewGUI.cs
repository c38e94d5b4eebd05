/*
 * Builds a preview of the pet that merging two pets would produce: an aptitude range per stat, a
 * life value, the combined skills of both pets, and cancel and merge buttons. Instance stores the
 * two pets in static fields, and Init then reads them once to build the display strings, the skill
 * list and a vertical Slide. Draw calls ShowWindow each frame while the window is shown, and
 * Action moves the slide only while the window has focus. Button and skill clicks go through
 * GUIEvent, which closes the window, asks PlayerManager.petManager to compose the pets, or opens a
 * skill description window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class PetSynthesisPreviewGUI : IGUI
{
    /// <summary>
    /// Codes that ShowWindow passes to GUIEvent and that the switch in GUIEvent compares against.
    /// </summary>
    private enum GUIEventID
    {
        Cancel = 0,
        Merge = 1,
        Skill = 3,
    }

    private int iClickPetIndex;
    private int iSelectedPetIndex;

    /// <summary>
    /// Static, so Instance can set these before Init reads them. Free does not clear them, so they
    /// keep the last pair until Instance is called again.
    /// </summary>
    private static Pet leftSelectedPet;
    private static Pet rightSelectedPet;
    private PetSkill clickSkill;
    /// <summary>
    /// These "min-max" strings are built once in Init. ShowWindow only displays them, so changes to
    /// a pet after Init do not show until Init runs again.
    /// </summary>
    public string strPhysiqueAptitude;
    public string strPowerAptitude;
    public string strDefenseAptitude;
    public string strAgilityAptitude;
    public string strSavvy;
    public string strLife;
    private Slide skillSlide;
    /// <summary>
    /// Union of both pets' skills with duplicates by iSkillId removed. It is filled in Init and
    /// drawn as an icon grid.
    /// </summary>
    private List<PetSkill> allMayHadSkill;
    private GuiData guiData;

    //界面资源
    private GUIResource guiRes;

    //窗口实例
    private static PetSynthesisPreviewGUI selectPetGUI;

    private PetSynthesisPreviewGUI()
    {

    }
    /// <summary>
    /// Creates the single window lazily and always overwrites both static pets, even when the
    /// window already exists. The strings and the skill list only follow the new pair once Init
    /// runs.
    /// </summary>
    public static PetSynthesisPreviewGUI Instance(Pet left, Pet right)
    {
        if (selectPetGUI == null)
        {
            selectPetGUI = new PetSynthesisPreviewGUI();
        }
        leftSelectedPet = left;
        rightSelectedPet = right;
        return selectPetGUI;
    }

    /// <summary>
    /// guiRes is only assigned in Init, so this registers a null entry if it runs before Init.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Reads both static pets without null checks, so Instance must have supplied two non-null pets
    /// first.
    /// </summary>
    public void Init()
    {
        guiRes = new GUIResource("PetSynthesisPreviewGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_PetSynthesisPreviewGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;

        //出生的资质区间
        float min = 0;
        float max = 0;
        // Each ComputeAptitude call overwrites min and max, so the same two locals are reused for
        // all five aptitudes, each formatted right after its own call.
        ComputeAptitude(ref min, ref max, leftSelectedPet.iPhysiqueAptitude, rightSelectedPet.iPhysiqueAptitude,
            leftSelectedPet.iMinPhysiqueAptitude, leftSelectedPet.iMaxPhysiqueAptitude,
            rightSelectedPet.iMinPhysiqueAptitude, rightSelectedPet.iMaxPhysiqueAptitude);
        strPhysiqueAptitude = string.Format("{0}-{1}", (int)min, (int)max);

        ComputeAptitude(ref min, ref max, leftSelectedPet.iDefenseAptitude, rightSelectedPet.iDefenseAptitude,
            leftSelectedPet.iMinDefenseAptitude, leftSelectedPet.iMaxDefenseAptitude,
            rightSelectedPet.iMinDefenseAptitude, rightSelectedPet.iMaxDefenseAptitude);
        strDefenseAptitude = string.Format("{0}-{1}", (int)min, (int)max);

        ComputeAptitude(ref min, ref max, leftSelectedPet.iPowerAptitude, rightSelectedPet.iPowerAptitude,
            leftSelectedPet.iMinPowerAptitude, leftSelectedPet.iMaxPowerAptitude,
            rightSelectedPet.iMinPowerAptitude, rightSelectedPet.iMaxPowerAptitude);
        strPowerAptitude = string.Format("{0}-{1}", (int)min, (int)max);

        ComputeAptitude(ref min, ref max, leftSelectedPet.iAgilityAptitude, rightSelectedPet.iAgilityAptitude,
            leftSelectedPet.iMinAgilityAptitude, leftSelectedPet.iMaxAgilityAptitude,
            rightSelectedPet.iMinAgilityAptitude, rightSelectedPet.iMaxAgilityAptitude);
        strAgilityAptitude = string.Format("{0}-{1}", (int)min, (int)max);

        ComputeAptitude(ref min, ref max, leftSelectedPet.iSavvyAptitude, rightSelectedPet.iSavvyAptitude,
            leftSelectedPet.iMinSavvyAptitude, leftSelectedPet.iMaxSavvyAptitude,
            rightSelectedPet.iMinSavvyAptitude, rightSelectedPet.iMaxSavvyAptitude);
        strSavvy =string.Format("{0}-{1}", (int)min, (int)max);
        // Life is the larger of the two pets' current iLife, shown as a single value, not a range.
        float life=Mathf.Max(leftSelectedPet.iLife, rightSelectedPet.iLife);
        strLife = life.ToString();

        
        // The left pet's skills go in first. When both pets have a skill with the same iSkillId,
        // the left pet's PetSkill object is kept: left {1,2} and right {2,3} give 1, 2 (left's),
        // 3.
        allMayHadSkill = new List<PetSkill>();
        List<int> skillIds = new List<int>();
        foreach (PetSkill ps in leftSelectedPet.skills)
        {
            if (skillIds.Contains(ps.iSkillId) == false)
            {
                allMayHadSkill.Add(ps);
                skillIds.Add(ps.iSkillId);
            }
        }
        foreach (PetSkill ps in rightSelectedPet.skills)
        {
            if (skillIds.Contains(ps.iSkillId) == false)
            {
                allMayHadSkill.Add(ps);
                skillIds.Add(ps.iSkillId);
            }
        }
        // The slide area is offset by the window origin, so it is in screen space, unlike the
        // group-local rects ShowWindow draws with.
        skillSlide = new Slide(
                new Rect(guiRes.rects[104].x + guiData.x, guiRes.rects[104].y + guiData.y, guiRes.rects[104].width, guiRes.rects[104].height),
                Control.inputManager, -1, SlideType.UpDown, 1000);
    }

    /// <summary>
    /// Centres the range on the parents' average aptitude and stretches it toward their average min
    /// and max by the PetManager ratios. Only the top is capped, at the larger parent max. Example
    /// with both ratios at 0.5: x=100 and y=80 give 90; Amin=60 and Bmin=40 give nowMin 50, so min
    /// = 90 - 40*0.5 = 70; Amax=120 and Bmax=100 give nowMax 110, so max = min(90 + 20*0.5, 120) =
    /// 100.
    /// </summary>
    void ComputeAptitude(ref float min,ref float max,int x, int y,int Amin,int Amax,int Bmin,int  Bmax)
    {
        float nowAptitude = (x + y) * 0.5f;
        float nowMin = (Amin + Bmin) * 0.5f;
        min = nowAptitude - (nowAptitude - nowMin) * PetManager.fMinAptitudeRatio;
        float nowMax = (Amax + Bmax) * 0.5f;
        max = Mathf.Min(nowAptitude + (nowMax - nowAptitude) * PetManager.fMaxAptitudeRatio,Mathf.Max(Amax,Bmax));
    }

    /// <summary>
    /// Releases the resources and drops the singleton, so the next Instance builds a new window
    /// that needs Init again. The static pets are left in place.
    /// </summary>
    public void Free()
    {
        guiRes.Free();
        guiRes = null;
        selectPetGUI = null;
    }

    public void Open()
    {

        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;

        Free();
    }

    /// <summary>
    /// Draws nothing until Init has created guiData and Open has set isShow. Inside the group, all
    /// guiRes rects are relative to the window origin.
    /// </summary>
    public void Draw()
    {
        if (guiData != null && guiData.isShow == true)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            ShowWindow(guiData.id);
            GUI.EndGroup();
        }
    }

    private void ShowWindow(int iWindowID)
    {
        //Box
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)WidgetID.IMGBox], guiRes.images[(int)WidgetID.IMGBox], 30);
        //结合后的信息展示
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.fm], guiRes.images[(int)WidgetID.fm]);
        GUI.Label(guiRes.rects[(int)WidgetID.Title], "合成结果预览", CommonText.str26middleStyles[0]);

        GUI.Label(guiRes.rects[(int)WidgetID.Apt], "攻击资质:", CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.Def], "防御资质:", CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.NewAge], "成  长 值:", CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.Age], "寿  命 值:", CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.Phy], "体力资质:", CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.Agi], "敏捷资质:", CommonText.str16leftStyles[16]);

        
        // Values are matched to their captions by rect: lblAptValue shows the power aptitude, and
        // lblStgValue shows strSavvy.
        GUI.Label(guiRes.rects[(int)WidgetID.lblAptValue], strPowerAptitude, CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.lblDefValue], strDefenseAptitude, CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.lblStgValue], strSavvy, CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.lblAgeValue], strLife, CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.lblPhyValue], strPhysiqueAptitude, CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[(int)WidgetID.lblAgiValue], strAgilityAptitude, CommonText.str16leftStyles[16]);

        GUI.DrawTexture(guiRes.rects[(int)WidgetID.Top], guiRes.images[(int)WidgetID.Top]);
        //关闭界面按钮
        if (MyGUI.Button(guiRes.rects[(int)WidgetID.BtCancel], "取消", CommonStyle.buttonStyle32))
        {
            GUIEvent((int)GUIEventID.Cancel);
        }
        //合宠按钮
        if (MyGUI.Button(guiRes.rects[(int)WidgetID.BtMerger], "合宠", CommonStyle.buttonStyle32))
        {
            GUIEvent((int)GUIEventID.Merge);
        }
        // The frame is drawn first and the pet icon on top of it, so an empty frame still shows
        // when a pet is null.
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.LagPetIcon], guiRes.images[(int)WidgetID.IMGIcoBg]);
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.RagPetIcon], guiRes.images[(int)WidgetID.IMGIcoBg]);

        if (leftSelectedPet != null)
        {
            GUI.DrawTexture(guiRes.rects[(int)WidgetID.LagPetIcon], leftSelectedPet.icon);
        }
        if (rightSelectedPet != null)
        {
            GUI.DrawTexture(guiRes.rects[(int)WidgetID.RagPetIcon], rightSelectedPet.icon);
        }
        if (allMayHadSkill.Count > 0)
        {
            GUI.BeginGroup(guiRes.rects[(int)WidgetID.SkillList]);
            //技能
            Rect skillRect = new Rect(guiRes.rects[(int)WidgetID.IMGIcoBg]);
            // Lays the skills out four per row, with the cell size taken from OnePetIcon and the
            // slide offset added to y. For example, skill 5 lands in column 1, row 1.
            int dex = 0;
            foreach (var ps in allMayHadSkill)
            {
                skillRect.x = dex % 4 * guiRes.rects[(int)WidgetID.OnePetIcon].width;
                skillRect.y = (dex / 4) * guiRes.rects[(int)WidgetID.OnePetIcon].height + skillSlide.CurrSlidePos;
                GUI.DrawTexture(skillRect, guiRes.images[(int)WidgetID.IMGIcoBg]);
                GUI.DrawTexture(skillRect, ps.icon);

                // A skill counts as clicked only when the window has focus, the invisible button
                // fired and the slide reports a click. clickSkill is set before GUIEvent reads it.
                if (guiData.isFocus && (GUI.Button(skillRect, string.Empty, GUIStyle.none) && skillSlide.IsClick))
                {
                    clickSkill = ps;
                    GUIEvent((int)GUIEventID.Skill);
                }
                dex++;
            }
            // Scroll length is the number of rows times the cell height, with a partial row
            // rounded up: 6 skills give 1 + 1 = 2 rows.
            skillSlide.MaxLength = (dex / 4 + ((dex % 4) > 0 ? 1 : 0)) * guiRes.rects[(int)WidgetID.OnePetIcon].height;
            GUI.EndGroup();
        }


        GUI.Label(guiRes.rects[(int)WidgetID.lblRange], "资质范围:", CommonText.str20leftStyles[(int)FontColor.FC_GOLDEN]);
            

        // Both percentage labels are fixed text and do not depend on the selected pets.
        GUI.Label(guiRes.rects[(int)WidgetID.lblpre1], "50%", CommonText.str16middleStyles[0]);
        GUI.Label(guiRes.rects[(int)WidgetID.lblpre2], "50%", CommonText.str16middleStyles[0]);

    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    /// <summary>
    /// A filterEvent of -1 lets every event through. Any other value passes only that event type.
    /// The type is recorded on the manager before the focus check, so it is stored even when the
    /// event is then ignored.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (guiData.filterEvent != -1)
        {
            if (guiData.filterEvent != eventType)
            {
                return;
            }
        }
        Control.guiManager.currentGUIEventType = eventType;

        if (guiData.isFocus == false)
        {
            return;
        }

        switch (eventType)
        {
            //关闭界面
            case (int)GUIEventID.Cancel:
                Control.guiManager.CloseGUI(guiData.id);
                break;
            case (int)GUIEventID.Merge:
                // Sends both pets' iRealId with true. The window is not closed here.
                PlayerManager.petManager.HandleComposePet(true, leftSelectedPet.iRealId, rightSelectedPet.iRealId);
                break;

            case (int)GUIEventID.Skill:
                if (clickSkill != null)
                {
                    Control.guiManager.OpenGUI(new ShowSkillDesGUI(clickSkill.strName,
                      clickSkill.strDes, 1, clickSkill.icon));
                }
                break;
        }

    }
    /// <summary>
    /// One chained assignment keeps the slide's Enable equal to the window focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        skillSlide.Enable = guiData.isFocus = ok;
    }

    /// <summary>
    /// Only the slide needs per-frame updates. They stop while the window lacks focus, even though
    /// Draw still renders it.
    /// </summary>
    public void Action()
    {
        if (guiData == null || !guiData.isFocus)
        {
            return;
        }

        skillSlide.Update();
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {


    }
}
