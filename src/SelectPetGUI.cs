/*
 * A pet picker window, kept as one static instance, that lists the player's pets except the two
 * already chosen. It shows the stats and skills of the clicked pet and hands the chosen pet to the
 * pet GUI at a stored position. Instance must be called before Init, because Init reads the
 * excluded pet ids and the position that Instance stores in static fields. Draw renders the grid
 * and details; a click is recorded in a field and then handled in GUIEvent. Action scrolls the
 * skill grid. Close frees the resource and drops the singleton, so the next Instance call builds a
 * fresh window.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectPetGUI : IGUI
{
    /// <summary>
    /// The slot index of the last click, set just before GUIEvent handles SelectOneOfPets.
    /// </summary>
    private int iClickPetIndex;
    /// <summary>
    /// The slot index of the selected pet, or -1 when none is selected; the selection frame is
    /// drawn around this slot.
    /// </summary>
    private int iSelectedPetIndex;
    private Pet selectedPet;
    private PetSkill clickSkill;
    private Rect[] petRects;
    private Rect[] petFlagRects;
    private Rect[] petLevelRects;
    /// <summary>
    /// The real ids of the two pets to leave out of the list, or -1 when that side has no pet.
    /// </summary>
    private static int iLeftSelectedPet;
    private static int iRightSelectedPet;

    private List<Pet> canSelectPets;

    private Slide skillSlide;

    private GuiData guiData;
    private GUIResource guiRes;
    /// <summary>
    /// The position passed to SetComposePet when a pet is confirmed.
    /// </summary>
    private static int iOutPetPos;
    private static SelectPetGUI selectPetGUI;

    private SelectPetGUI()
    { }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Creates the instance only if none exists, but always overwrites the position and the
    /// excluded ids.
    /// </summary>
    public static SelectPetGUI Instance(int pos,Pet left,Pet right)
    {
        if (selectPetGUI == null)
            selectPetGUI = new SelectPetGUI();

        iOutPetPos          = pos;

        iLeftSelectedPet    = -1;
        iRightSelectedPet   = -1;

        if (left != null)   iLeftSelectedPet  = left.iRealId;
        if (right != null)  iRightSelectedPet = right.iRealId;

        return selectPetGUI;
    }

    public void Init()
    {
        guiRes      = new GUIResource("SelectPetGUI", true, -1, -1);
        guiData     = new GuiData();
        guiData.isShow  = false;
        guiData.id      = GUIDef.GUI_SelectPetGUI;
        guiData.x       = (int)guiRes.ox;
        guiData.y       = (int)guiRes.oy;
        guiData.width   = guiRes.width;
        guiData.height  = guiRes.height;
        guiData.isSingleUI = true;

        // Horizontal and vertical steps of the grid, measured from the first slot template
        // (rects[73]) to the slots at rects[86] and rects[89].
        float fOffset1  = guiRes.rects[86].x - guiRes.rects[73].x;
        float fOffset2  = guiRes.rects[89].y - guiRes.rects[73].y;

        petRects        = new Rect[8];
        petLevelRects   = new Rect[8];
        petFlagRects    = new Rect[8];

        // Places the eight slots as 4 columns by 2 rows. Rect is a struct, so each entry is a copy
        // of its template moved on its own. Slot 5, for example, is in column 1 of row 1, so it
        // moves one step right and one step down.
        for (int i = 0; i < 8; i++)
        {
            petRects[i] = guiRes.rects[73];
            petRects[i].x += ((i % 4) * fOffset1);
            petRects[i].y += ((i / 4) * fOffset2);

            petLevelRects[i] = guiRes.rects[106];
            petLevelRects[i].x += ((i % 4) * fOffset1);
            petLevelRects[i].y += ((i / 4) * fOffset2);

            petFlagRects[i] = guiRes.rects[107];
            petFlagRects[i].x += ((i % 4) * fOffset1);
            petFlagRects[i].y += ((i / 4) * fOffset2);
        }

        //加入宠物列表
        canSelectPets = new List<Pet>();
        // A pet is skipped when its id equals either excluded id. An id of -1 only excludes pets
        // whose iRealId is also -1.
        if (PetManager.allPets != null && PetManager.allPets.Count > 0)
        {
            foreach (Pet pet in PetManager.allPets)
            {
                if (pet.iRealId == iLeftSelectedPet || pet.iRealId == iRightSelectedPet)
                {
                    continue;
                }
                canSelectPets.Add(pet);
            }
        }

        iSelectedPetIndex = -1;

        // The skill area is given in window coordinates inside Draw's group. The slide needs
        // screen coordinates, so it is offset by the window origin.
        skillSlide = new Slide(OffsetRect(guiRes.rects[104], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
    }

    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public void Free()
    {
        this.guiRes.Free();
        this.guiRes     = null;

        // Clearing the static instance makes the next Instance call create a new window.
        selectPetGUI    = null;
    }

    public void Open()
    {
        this.guiData.isShow = true;
    }

    public void Close()
    {
        this.guiData.isShow = false;
        this.Free();
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow == true)
        {
            GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
            this.ShowWindow(guiData.id);
            GUI.EndGroup();
        }
    }

    private void ShowWindow(int iWindowID)
    {
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[68], this.guiRes.images[68],60);
        GUI.DrawTexture(guiRes.rects[69], guiRes.images[69]);

        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[74], this.guiRes.images[74],50);
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[72], this.guiRes.images[74],50);
        GUI.Label(guiRes.rects[90],"攻击资质:",CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[91],"防御资质:",CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[92],"成  长 值:",CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[1],"寿  命 值:",CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[93],"体力资质:",CommonText.str16leftStyles[16]);
        GUI.Label(guiRes.rects[94],"敏捷资质:",CommonText.str16leftStyles[16]);
        DrawAllPets(canSelectPets);

        if (selectedPet != null)
        {
            GUI.Label(guiRes.rects[95],selectedPet.iPowerAptitude.ToString(),CommonText.str16leftStyles[16]);
            GUI.Label(guiRes.rects[96],selectedPet.iDefenseAptitude.ToString(),CommonText.str16leftStyles[16]);
            GUI.Label(guiRes.rects[97],selectedPet.iSavvyAptitude.ToString(),CommonText.str16leftStyles[16]);
            GUI.Label(guiRes.rects[2],selectedPet.iLife.ToString(),CommonText.str16leftStyles[16]);
            GUI.Label(guiRes.rects[98],selectedPet.iPhysiqueAptitude.ToString(),CommonText.str16leftStyles[16]);
            GUI.Label(guiRes.rects[99],selectedPet.iAgilityAptitude.ToString(),CommonText.str16leftStyles[16]);

            GUI.Label(guiRes.rects[71],selectedPet.strName,CommonText.str26middleStyles[4]);

            if (selectedPet.skills != null && selectedPet.skills.Count > 0)
            {
                GUI.BeginGroup(guiRes.rects[104]);
                // One rect is moved per skill: 4 skills per row, each row lower by
                // rects[108].height, and everything shifted by the slide position.
                Rect rectSkill = new Rect(guiRes.rects[75]);
                int i = 0;
                foreach (PetSkill petSkill in selectedPet.skills)
                {
                    rectSkill.x = (i % 4) * guiRes.rects[108].width;
                    rectSkill.y = (i / 4) * guiRes.rects[108].height + skillSlide.CurrSlidePos;
                    GUI.DrawTexture(rectSkill, guiRes.images[75]);
                    if(petSkill.icon)
                        GUI.DrawTexture(rectSkill, petSkill.icon);
                    // A skill click needs focus and must not be the end of a slide drag.
                    if (guiData.isFocus && GUI.Button(rectSkill, "", GUIStyle.none) && skillSlide.IsClick)
                    {
                        clickSkill = petSkill;
                        GUIEvent((int)GUIButtonClick.DesSkill);
                    }
                    i++;
                }
                // The number of rows rounded up, times the row height. For example, 5 skills give
                // 5/4 = 1 plus 1 for the remainder, so 2 rows.
                skillSlide.MaxLength = (i / 4 + (i % 4 > 0 ? 1 : 0)) * guiRes.rects[108].height;
                GUI.EndGroup();
            }
            // The select button is active only when a pet is selected; otherwise a gray button and
            // empty skill frames are drawn.
            if (MyGUI.Button(guiRes.rects[105], "选择", CommonStyle.buttonStyle))
            {
                GUIEvent((int)GUIButtonClick.SelectPet);
            }
        }
        else
        {
            MyGUI.Button(guiRes.rects[105], "选择", CommonStyle.buttonGrayStyle);
            GUI.DrawTexture(guiRes.rects[75], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[76], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[77], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[78], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[79], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[80], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[81], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[85], guiRes.images[75]);
            GUI.Label(guiRes.rects[71], "请选择宠物", CommonText.str22middleStyles[4]);
        }
        if (MyGUI.Button(guiRes.rects[103], "取消", CommonStyle.buttonStyle))
        {
            GUIEvent((int)GUIButtonClick.Cancle);
        }
    }

    private void DrawAllPets(List<Pet> pets)
    {
        GUI.DrawTexture(guiRes.rects[73], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[86], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[87], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[88], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[89], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[100], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[101], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[102], guiRes.images[73]);
        if (pets != null && pets.Count > 0)
        {
            // At most eight pets are shown, and the loop also stops at the end of the list, so a
            // clicked index is always a valid index into pets.
            for (int i = 0; i < petRects.Length; i++)
            {
                if (pets.Count <= i)
                {
                    break;
                }
                if (iSelectedPetIndex == i)
                {
                    GUI.DrawTexture(petRects[i], CommonTexture2.SelectFrameCircle);
                }
                if(pets[i].icon != null)
                    GUI.DrawTexture(petRects[i], pets[i].icon);
                if (pets[i].isBattleState)
                {
                    GUI.DrawTexture(petFlagRects[i], guiRes.images[107]);
                }
                MyGUI.Label(petLevelRects[i], "Lv."+pets[i].iLevel, CommonText.str18rightStyles[0]);
                if (GUI.Button(petRects[i], "", GUIStyle.none))
                {
                    iClickPetIndex = i;
                    GUIEvent((int)GUIButtonClick.SelectOneOfPets);
                }
            }
        }
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        // A filterEvent of -1 lets every event through. Any other value lets only that one event
        // type pass.
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
            return;

        // Stored before the focus check, so an event without focus is still recorded but not
        // handled.
        Control.guiManager.currentGUIEventType = eventType;

        if (!guiData.isFocus)
            return;

        switch (eventType)
        {
            case (int)GUIButtonClick.Cancle:
                Control.guiManager.CloseGUI(guiData.id);
                break;
            case (int)GUIButtonClick.SelectPet:
                if (selectedPet != null)
                {
                    // A pet in battle state cannot be chosen; a tip opens and this window stays
                    // open.
                    if (selectedPet.isBattleState)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, "无法选择出战状态宠物!", false));
                        return;
                    }
                    if (PlayerManager.petManager.petGUI != null)
                    {
                        PlayerManager.petManager.petGUI.SetComposePet(iOutPetPos, selectedPet);
                    }
           
                    Control.guiManager.CloseGUI(guiData.id);
                }
                break;
            case (int)GUIButtonClick.SelectOneOfPets:
                // Clicking the slot that is already selected changes nothing.
                if (iClickPetIndex != iSelectedPetIndex)
                {
                    selectedPet = canSelectPets[iClickPetIndex];
                    iSelectedPetIndex = iClickPetIndex;
                }
                break;
            case (int)GUIButtonClick.DesSkill:
                if (clickSkill != null)
                    Control.guiManager.OpenGUI(new ShowSkillDesGUI(clickSkill.strName, clickSkill.strDes, 1, clickSkill.icon));
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        // Focus turns skill scrolling on or off together with the window's own flag.
        this.skillSlide.Enable = guiData.isFocus = ok;
    }

    public void Action()
    {
        // Only focus is checked here, not isShow, so the slide updates whenever the window has
        // focus.
        if (this.guiData == null || this.guiData.isFocus == false)
            return;

        this.skillSlide.Update();
    }
    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
}
