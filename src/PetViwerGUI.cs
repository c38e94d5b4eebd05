/*
 * Shows one pet in detail: a rendered model, its combat stats, aptitude bars with current and
 * maximum values, and a grid of skill icons that opens a description window on click. Instance
 * keeps the pet in the static selectedPet. When a different pet is chosen, it swaps the skill
 * icons and, if the model name changed, destroys the old model and asks the asset manager for a
 * new one. Init builds the ModelView and Slide, requests the model asset and loads icons. SetModel
 * stores the model object in the static petModel for the ModelView. Close calls Free, which
 * releases the icons, the model view and the model, and clears the static state.
 */
using System;
using UnityEngine;

public partial class PetViwerGUI : IGUI
{
    /// <summary>
    /// Codes raised by the return button and the skill grid and handled in GUIEvent.
    /// </summary>
    private enum GUIEventID
    {
        Return = 0,
        Skill = 1,
    }

    /// <summary>
    /// Renders the pet model into a texture that ShowWindow draws at the IMGModel rect. It starts
    /// with no model until SetModel supplies one.
    /// </summary>
    private ModelView modelView;

    private GuiData guiData;

    //界面资源
    private GUIResource guiRes;


    //窗口实例
    private static PetViwerGUI petViwerGUI;

    private PetViwerGUI()
    {
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// Static and shared by Instance, Init and Free. Free resets it to null.
    /// </summary>
    private static Pet selectedPet;
    private Slide skillSlide;
    private PetSkill clickSkill;

    /// <summary>
    /// Updates the pet before returning the window. When the window is already initialized and the
    /// pet changes, icons are swapped around the assignment. Otherwise only the reference changes,
    /// and Init loads the icons later.
    /// </summary>
    public static PetViwerGUI Instance(Pet pet)
    {
        if (selectedPet != null)
        {
            // A new asset is requested only when the model name differs and an old model object
            // exists. Two pets that share a model keep the current object.
            if (selectedPet.strModel != pet.strModel && petModel != null)
            {
                GameObject.Destroy(petModel);
                ModelViewSync sync = new ModelViewSync();
                sync.iInGUI = 756;
                sync.id = pet.iRealId;
                sync.strName = pet.strName;
                sync.strModelName = pet.strModel;
                sync.fSize = pet.fScale;
                sync.skinColor = pet.skinColor;
                Control.assetManager.SetActorBornAsset(sync);
            }
            // The old icons must be freed before selectedPet changes, because LoadSkillIcon always
            // works on selectedPet. A non-null guiData shows that Init has already run.
            if (selectedPet != pet && petViwerGUI != null && petViwerGUI.guiData != null)
            {
                petViwerGUI.LoadSkillIcon(true);
                selectedPet = pet;
                petViwerGUI.LoadSkillIcon(false);
            }
            else
            {
                selectedPet = pet;
            }
        }
        else
        {
            selectedPet = pet;
        }

        // Init is not called here. The caller still has to initialize a newly created window.
        if (petViwerGUI == null)
        {
            petViwerGUI = new PetViwerGUI();
        }
        return petViwerGUI;
    }

    /// <summary>
    /// Builds the window from its resource layout, then requests the model asset and loads the
    /// icons for whichever pet Instance set.
    /// </summary>
    public void Init()
    {
        guiRes = new GUIResource("PetViwerGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_PetViwerGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;

        // OffsetRect turns the group-local IMGModel rect into screen space for the ModelView, and
        // does the same for the skill slide below.
        modelView = new ModelView(OffsetRect(guiRes.rects[(int)WidgetID.IMGModel], guiData.x, guiData.y), null, 0.5f, ViewMode.RenderBufferMode, 0.7f, 512, 512);


        skillSlide = new Slide(OffsetRect(guiRes.rects[(int)WidgetID.SkillList], guiData.x, guiData.y),
                         Control.inputManager, -1, SlideType.LeftRight);

        // With no pet, no model asset is requested and the model area stays empty.
        if (selectedPet != null)
        {
            ModelViewSync sync = new ModelViewSync();
            sync.iInGUI = 756;
            sync.id = selectedPet.iRealId;
            sync.strName = selectedPet.strName;
            sync.strModelName = selectedPet.strModel;
            sync.fSize = selectedPet.fScale;
            sync.skinColor = selectedPet.skinColor;
            Control.assetManager.SetActorBornAsset(sync);
        }
        LoadSkillIcon(false);
    }

    /// <summary>
    /// LoadSkillIcon must run before selectedPet is set to null, or its null check would skip
    /// freeing the icons. The static petModel is destroyed at once with DestroyImmediate.
    /// </summary>
    public void Free()
    {
        modelView.Free();
        LoadSkillIcon(true);
        petViwerGUI = null;
        selectedPet = null;
        if (petModel != null)
        {
            GameObject.DestroyImmediate(petModel);
        }
    }
    /// <summary>
    /// With isFree, releases each loaded skill icon by its strIcon name and clears the reference.
    /// Otherwise, loads a 60x60 icon for each skill that has a non-empty strIcon. Does nothing when
    /// no pet is selected.
    /// </summary>
    void LoadSkillIcon(bool isFree)
    {
        if (selectedPet == null)
        {
            return;
        }
        if (isFree)
        {
            foreach (PetSkill ps in selectedPet.skills)
            {
                if (ps.icon != null)
                {
                    Resource.FreeIcon(ps.strIcon);
                    ps.icon = null;
                }
            }
            return;
        }

        // Skills whose strIcon is null or empty are left untouched.
        foreach (PetSkill ps in selectedPet.skills)
        {
            if (ps.strIcon != null && ps.strIcon != string.Empty)
            {
                ps.icon = Resource.GetIcon(ps.strIcon, 60, 60);
            }
        }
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
    /// Renders only after Init has created guiData and Open has set isShow. ShowWindow draws in
    /// coordinates relative to the window origin.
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
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)WidgetID.LagBox2], guiRes.images[(int)WidgetID.LagBox2], 60);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)WidgetID.RightBox], guiRes.images[(int)WidgetID.RightBox], 10);

        GUI.DrawTexture(guiRes.rects[(int)WidgetID.LagBar], guiRes.images[(int)WidgetID.LagBar]);
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.LagBar2], guiRes.images[(int)WidgetID.LagBar2]);

        // U+3000 is the ideographic space. It pads two-character captions to the width of
        // four-character ones.
        GUI.Label(guiRes.rects[(int)WidgetID.IMGHp], "生\u3000\u3000命:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.IMGMp], "能\u3000\u3000量:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightfBar], "攻\u3000\u3000击:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightRBar], "破\u3000\u3000防:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightLBar], "韧\u3000\u3000性:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.Layer2WriteMeTime], "闪\u3000\u3000避:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightThide], "防\u3000\u3000御:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightTdes], "暴\u3000\u3000击:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightRemime], "命\u3000\u3000中:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightRless], "速\u3000\u3000度:", CommonText.str16leftStyles[10]);

        GUI.Label(guiRes.rects[(int)WidgetID.PetAttackPoint],"攻击资质:",CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.PetDefePoint], "防御资质:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.PetGrowthPoint], "成  长  值:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.PetLifePoint], "寿  命  值:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.PetPhysicalPoint], "体力资质:", CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[(int)WidgetID.PetSpeedPoint], "敏捷资质:", CommonText.str16leftStyles[10]);

        // Every aptitude bar background uses the RightDes2 image, whatever its rect is named.
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.IMGMpBarBg], guiRes.images[(int)WidgetID.RightDes2]);
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.RightDes2], guiRes.images[(int)WidgetID.RightDes2]);
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.RightRemimeBar], guiRes.images[(int)WidgetID.RightDes2]);
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.IMGreatPhysicalPoint], guiRes.images[(int)WidgetID.RightDes2]);
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.PetDefePointBar], guiRes.images[(int)WidgetID.RightDes2]);
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.PetSpeedPointBar], guiRes.images[(int)WidgetID.RightDes2]);
        //返回按钮
        GUI.DrawTexture(guiRes.rects[(int)WidgetID.BtReturn], guiRes.images[(int)WidgetID.BtReturn]);
        // The early return skips the rest of this frame's drawing once the return event has been
        // raised.
        if (GUI.Button(guiRes.rects[(int)WidgetID.BtReturnButton], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)GUIEventID.Return);
            return;
        }

        // Show runs before RenderTarget is read. A RenderTarget that is null or destroyed makes
        // the Unity object check false, so nothing is drawn there.
        modelView.Show();
        if (modelView.RenderTarget)
        {
            GUI.DrawTexture(guiRes.rects[(int)WidgetID.IMGModel], modelView.RenderTarget);
        }

        // With no pet, every value slot shows "0" and the skill grid is not drawn.
        if (selectedPet == null)
        {
            GUI.Label(guiRes.rects[(int)WidgetID.IMGPetHp], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.IMGPetMp], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.LagPropChange], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.IMGPetPropEcreaseChanges], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.Layer2WriteSYorad], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.Layer2WriteMeforer], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.RightSens], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.RightForcal], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.RightFlexibh], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
            GUI.Label(guiRes.rects[(int)WidgetID.RightY], "0", CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);

            GUI.Label(guiRes.rects[(int)WidgetID.PetAttackNum], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[(int)WidgetID.PetPhysicalNum], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[(int)WidgetID.PetDefeNum], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[(int)WidgetID.PetSpeedNum], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[(int)WidgetID.PetGrowth], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[(int)WidgetID.PetLifeNum],"0",CommonText.str16middleStyles[0]);
            return;
        }
        MyGUI.Label(guiRes.rects[(int)WidgetID.Layer1title], string.Format("Lv.{0}", selectedPet.iLevel), CommonText.str30middleStyles[4],1);

        // The PetProp badge is drawn only for pets whose isNormalPet is false.
        if (!selectedPet.isNormalPet)
        {
            GUI.DrawTexture(guiRes.rects[(int)WidgetID.PetProp], guiRes.images[(int)WidgetID.PetProp]);
        }

        GUI.Label(guiRes.rects[(int)WidgetID.Layer1Label], selectedPet.strName, CommonText.str26middleStyles[10]);

        // Values are matched to captions by rect position, not rect name: IMGPetHp carries iAttack
        // and LagPropChange carries iMaxHP.
        GUI.Label(guiRes.rects[(int)WidgetID.LagPropChange], selectedPet.iMaxHP.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.IMGPetPropEcreaseChanges], selectedPet.iMaxEnergy.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.IMGPetHp], selectedPet.iAttack.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.IMGPetMp], selectedPet.iPoFang.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.Layer2WriteSYorad], selectedPet.iTenacity.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.Layer2WriteMeforer], selectedPet.iDodge.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightSens], selectedPet.iDefense.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightForcal], selectedPet.iCrit.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightFlexibh], selectedPet.iHit.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);
        GUI.Label(guiRes.rects[(int)WidgetID.RightY], selectedPet.fMoveSpeed.ToString(), CommonText.str16leftStyles[(int)FontColor.FC_WHITE]);


        // Each bar's width is scaled by the pet's aptitude ratio, and all six use the IMGHpBar
        // image.
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[(int)WidgetID.IMGHpBar], selectedPet.fSavvyAptitudeRatio),
            guiRes.images[(int)WidgetID.IMGHpBar]);
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[(int)WidgetID.IMGMpBar], selectedPet.fLifeRatio),
            guiRes.images[(int)WidgetID.IMGHpBar]);
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[(int)WidgetID.PetAttack], selectedPet.fPowerAptitudeRatio),
            guiRes.images[(int)WidgetID.IMGHpBar]);
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[(int)WidgetID.PetGrowthPointBar], selectedPet.fPhysiqueAptitudeRatio),
            guiRes.images[(int)WidgetID.IMGHpBar]);
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[(int)WidgetID.PetLifePointBar], selectedPet.fDefenseAptitudeRatio),
            guiRes.images[(int)WidgetID.IMGHpBar]);
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[(int)WidgetID.PetSpeedBar], selectedPet.fAgilityAptitudeRatio),
            guiRes.images[(int)WidgetID.IMGHpBar]);     
        
        // Each label shows current over maximum, such as "45/100".
        MyGUI.Label(guiRes.rects[(int)WidgetID.PetLifeNum], selectedPet.iLife + "/" +selectedPet.iMaxLife, CommonText.str14middleStyles[0], 1);
        MyGUI.Label(guiRes.rects[(int)WidgetID.PetGrowth], selectedPet.iSavvyAptitude + "/" + selectedPet.iMaxSavvyAptitude, CommonText.str14middleStyles[0], 1);
        MyGUI.Label(guiRes.rects[(int)WidgetID.PetAttackNum], selectedPet.iPowerAptitude + "/" + selectedPet.iMaxPowerAptitude, CommonText.str14middleStyles[0], 1);
        MyGUI.Label(guiRes.rects[(int)WidgetID.PetDefeNum], selectedPet.iDefenseAptitude + "/" + selectedPet.iMaxDefenseAptitude, CommonText.str14middleStyles[0], 1);


        MyGUI.Label(guiRes.rects[(int)WidgetID.PetPhysicalNum], selectedPet.iPhysiqueAptitude + "/" + selectedPet.iMaxPhysiqueAptitude, CommonText.str14middleStyles[0],1);
        MyGUI.Label(guiRes.rects[(int)WidgetID.PetSpeedNum], selectedPet.iAgilityAptitude + "/" + selectedPet.iMaxAgilityAptitude, CommonText.str14middleStyles[0],1);

  
        //技能
        if (selectedPet.skills == null || selectedPet.skills.Count <= 0)
        {
            return;
        }
        // Lays out four skills per row, with cells sized from ImgpetInfoTelt and the slide's
        // CurrSlidePos added to y. Skill 5 sits at column 1, row 1.
        GUI.BeginGroup(guiRes.rects[(int)WidgetID.SkillList]);
        Rect skillRect = new Rect(guiRes.rects[(int)WidgetID.PetStarPointObj]);
        int dex = 0;
        foreach (PetSkill ps in selectedPet.skills)
        {

            skillRect.x = dex % 4 * guiRes.rects[(int)WidgetID.ImgpetInfoTelt].width;
            skillRect.y = (dex / 4) * guiRes.rects[(int)WidgetID.ImgpetInfoTelt].height + skillSlide.CurrSlidePos;

            GUI.DrawTexture(skillRect, guiRes.images[(int)WidgetID.PetStarPointObj]);
            // A skill whose icon failed to load or was freed shows only the background cell.
            if (ps.icon)
            {
                GUI.DrawTexture(skillRect, ps.icon);
            }

            // A click counts only when the window has focus, the invisible button fired and the
            // slide reports a click. clickSkill is set before GUIEvent reads it.
            if (guiData.isFocus && (GUI.Button(skillRect, string.Empty, GUIStyle.none) && skillSlide.IsClick))
            {
                clickSkill = ps;
                GUIEvent((int)GUIEventID.Skill);
            }
            dex++;
        }
        // Rows are rounded up: 5 skills give 1 + 1 = 2 rows of scroll length.
        skillSlide.MaxLength = (dex / 4 + ((dex % 4) > 0 ? 1 : 0)) * guiRes.rects[(int)WidgetID.ImgpetInfoTelt].height;
        GUI.EndGroup();
    }

    /// <summary>
    /// Scales only the width, by a ratio that is not clamped: a ratio of 0.5 on a 200-wide rect
    /// gives 100, and 1.5 gives 300.
    /// </summary>
    private Rect RatioWidthRect(Rect rect, float ratio)
    {
        return new Rect(rect.x, rect.y, rect.width * ratio, rect.height);
    }
    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's guiRes rect is unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    private void DrawActionTab()
    {
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    /// <summary>
    /// The event type is recorded before the checks. The event is then ignored when the window
    /// lacks focus or the input manager's GetState returns false.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (guiData.isFocus == false || Control.inputManager.GetState() == false)
        {
            return;
        }

        switch (eventType)
        {
            case (int)GUIEventID.Return:
                // Closing goes through the GUI manager by window id rather than calling Close
                // directly.
                Control.guiManager.CloseGUI(guiData.id);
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
    /// Keeps the slide's enabled state the same as the window focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        skillSlide.Enable = ok;
    }

    /// <summary>
    /// The model view and the slide update only while the window is shown and focused. The null
    /// checks cover calls made before Init.
    /// </summary>
    public void Action()
    {
        if (guiData == null || !guiData.isShow || !guiData.isFocus)
        {
            return;
        }
        if (modelView != null)
        {
            modelView.Update();
        }
        if (skillSlide != null)
        {
            skillSlide.Update();
        }
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {


    }

    /// <summary>
    /// Static, so it outlives a singleton reset until Free or a model change in Instance destroys
    /// it.
    /// </summary>
    private static GameObject petModel;
    /// <summary>
    /// modelView is created in Init, so this must not be called before Init.
    /// </summary>
    public void SetModel(GameObject model)
    {
        petModel = model;
        modelView.SetModel(model);
    }
}
