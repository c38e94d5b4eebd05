/*
 * Shows a scrollable four-column grid of the pet skill books found in the package and lets the
 * player pick one to hand to the pet screen. Instance returns one shared object, and Init must run
 * before Draw, Action or SetFoucs, since it builds guiData, the skill list, the close-click area
 * and the slide control. Each frame Draw renders the grid and raises click, choose and cancel
 * events through GUIEvent, which updates the selection or closes the window. Action closes the
 * window on a mouse release outside the background and moves the slide. Close frees resources and
 * clears the shared instance, so the next Instance call starts fresh.
 */
using System;
using UnityEngine;

//选择宠物技能书界面
public class SelectPetSkillGUI : IGUI
{
    /// <summary>
    /// 点中效果
    /// </summary>
    private int iClickSkillIndex;
	/// <summary>
	/// 选择效果
	/// </summary>
	private int iSelectedSkillIndex = -1;

    //选择的技能
    private Props selectSkill;
    //宠物技能集合
    private Props[] allPetSkills;

    //技能滑动控件
    private Slide skillSlide;

    //GUI数据
    private GuiData guiData;
    //GUI资源
    private GUIResource guiRes;

    /// <summary>
    /// Background rect moved into screen coordinates in Init; Action treats a mouse release outside
    /// it as a request to close.
    /// </summary>
    private Rect clickRect;


    /// <summary>
    /// Shared instance returned by Instance; Free sets it back to null.
    /// </summary>
    private static SelectPetSkillGUI selectPetGUI;

	SelectPetSkillGUI()
	{
	}

	public void SetGUIResourceList ()
	{
	    Control.guiManager.guiResources.Add(guiRes);
	}

	public static SelectPetSkillGUI Instance ()
	{
	    if (selectPetGUI == null)
	    {
            selectPetGUI = new SelectPetSkillGUI();
	    }
	    return selectPetGUI;
	}

    //界面初始化
    public void Init()
    {
		guiRes = new GUIResource ("SelectPetSkillGUI", true, -1, -1);

		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = GUIDef.GUI_SelectPetSkillGUI;
		//界面坐标
	    guiData.x = (int) guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

		// The skill books are read only here, and their array order decides each book's grid cell
		// and click index.
		guiData.isSingleUI = true;
        //获取所有的宠物技能书
		allPetSkills = Control.packageManager.GetPoppsWithType(
				EnumManager.iEnumPropsBigType[3],
                EnumManager.iEnumDaoJuSecondType[7],
                EnumManager.iEnumPetThirdType[3]);

	    // rects[4] is the background drawn in ShowWindow; adding the window origin gives the
	    // screen-space area that Action tests.
	    clickRect = guiRes.rects[4];
        clickRect.x += guiData.x;
        clickRect.y += guiData.y;

        

	    // Loads a 60 by 60 icon into each book's texPicture before the first Draw.
	    LoadIcon(false);

        //技能滑动控件
        skillSlide = new Slide(OffsetRect(guiRes.rects[68], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
    }

    /// <summary>
    /// Loads icons (false) or frees them (true); with a null or empty list it does nothing. Freeing
    /// only touches books whose texPicture is set and leaves those references in place.
    /// </summary>
    private void LoadIcon(bool isFree)
    {
        //加载或释放技能小图标
        if (allPetSkills == null || allPetSkills.Length <= 0)
        {
            return;
        }

        if (isFree)
        {
            foreach (Props prop in allPetSkills)
            {
                if (prop.texPicture != null)
                {
                    Resource.FreeIcon(prop.strPictureName);
                }
            }
        }
        else
        {
            foreach (Props prop in allPetSkills)
            {
                prop.texPicture = (Resource.GetIcon(
                    prop.strPictureName, 60, 60, false, false));
            }
        }
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect is unchanged; returns src moved by
    /// (x, y).
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    //界面释放
    public void Free()
    {
        //隐藏对象
        guiRes.Free();
        guiRes = null;

        //释放技能小图标
        LoadIcon(true);
        // With the shared instance cleared, the next Instance call builds a new object that needs
        // Init again.
        selectPetGUI = null;
    }

    //打开界面
    public void Open()
    {
        //设置界面为显示状态
        guiData.isShow = true;
    }

    //关闭界面
    public void Close()
    {
        //设置界面为不显示状态
        guiData.isShow = false;
        // Closing always frees, so reopening needs a fresh Instance and Init.
        Free();
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            //位置
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));

            //绘制窗口
            ShowWindow(guiData.id);

            GUI.EndGroup();
        }
    }

	private void ShowWindow (int iWindowID)
	{
	    //背景
		Graphics.DrawTextureWithPixBorder (guiRes.rects [4], guiRes.images [4], 30);


	    //图标层
	    GUI.DrawTexture(guiRes.rects[74], guiRes.images[74]);

        //图标
        GUI.DrawTexture(guiRes.rects[89], guiRes.images[89]);

        //宠物技能列表
        //已有的宠物技能列表
        if (allPetSkills != null && allPetSkills.Length > 0)
        {
            //技能图标
            GUI.BeginGroup(guiRes.rects[68]);

            //技能图标图标
            var showRect = new Rect(guiRes.rects[75]);
            // Counts cells in allPetSkills order; it places each cell and is the value stored in
            // iClickSkillIndex when that cell is pressed.
            int index = 0;

            // Buttons exist only while the window has focus, and a press selects a cell only when
            // skillSlide.IsClick is also true.
            foreach (var prop in allPetSkills)
            {
                // Four columns, each rects[72] wide and tall, with the slide position added to y;
                // index 5 lands in column 1, row 1, at x = width and y = height + CurrSlidePos.
                showRect.x = (index%4)*guiRes.rects[72].width;
                showRect.y = (index/4)*guiRes.rects[72].height + skillSlide.CurrSlidePos;

                GUI.DrawTexture(showRect, guiRes.images[75]);

                if (prop.texPicture)
                {
                    GUI.DrawTexture(showRect, prop.texPicture);
                }

                //如果被选中
                if (iSelectedSkillIndex == index)
                {
                    GUI.DrawTexture(showRect, CommonTexture2.SelectFrameSquare);
                }

                //如果界面拥有焦点
                if (guiData.isFocus)
                {
                    //创建按钮区域
                    if (GUI.Button(showRect, string.Empty, GUIStyle.none))
                    {
                        //该区域被点击
                        if (skillSlide.IsClick)
                        {
                            //技能点击
                            iClickSkillIndex = index;
                            //发送事件
                            GUIEvent((int)PetEventType.ClickSkillEvent);
                        }
                    }
                }

                //增加索引
                index++;
            }

            //设置技能滑动最大长度
            skillSlide.MaxLength = index / 4 * guiRes.rects[72].height + (index % 4 > 0 ? guiRes.rects[72].height : 0);

            // Before this EndGroup, MaxLength is set to the row count times the row height,
            // counting a partly filled last row: 6 books give 6 / 4 = 1 full row plus one for the
            // remainder 2, so 2 rows.
            GUI.EndGroup();
        }
        //没有宠物技能则绘制默认背景
        else
        {
            //技能默认图标
            GUI.DrawTexture(guiRes.rects[75], guiRes.images[75]);
            // With no books, eight placeholder cells are drawn at fixed layout rects using the
            // empty-cell texture.
            GUI.DrawTexture(guiRes.rects[76], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[77], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[78], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[79], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[80], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[81], guiRes.images[75]);
            GUI.DrawTexture(guiRes.rects[85], guiRes.images[75]);
        }

        //如果选择了技能
        if (selectSkill != null)
        {
            //技能名称
            GUI.Label(guiRes.rects[87], selectSkill.strName, CommonText.str26leftStyles[4]);
            //技能描述
            GUI.Label(guiRes.rects[88], selectSkill.strDes, CommonText.str20middleStyles[0]);

            //图标
            GUI.DrawTexture(guiRes.rects[89], selectSkill.texPicture);

            //选择按钮 确定选择后关闭界面
            if (MyGUI.Button(guiRes.rects[103], "选择", CommonStyle.buttonStyle))
            {
                // Only this branch can raise CompleteEvent, so choosing needs a selected skill;
                // the gray button in the else branch has its result ignored.
                GUIEvent((int)PetEventType.CompleteEvent);
            }
        }
        //没有选择技能
        else
        {
            //提示
            MyGUI.Label(guiRes.rects[87], "请选择技能", CommonText.str26leftStyles[4]);
            //选择按钮 确定选择后关闭界面
            MyGUI.Button(guiRes.rects[103], "选择", CommonStyle.buttonGrayStyle);
        }

        //取消按钮
	    if (MyGUI.Button(guiRes.rects[1], "取消", CommonStyle.buttonStyle))
	    {
	        GUIEvent((int) PetEventType.CloseEvent);
	    }

		
	}

    public GuiData GetGUIData()
    {
        return guiData;
    }

    //GUI响应
    public void GUIEvent(int eventType)
    {
        // A filterEvent of -1 lets every event through; any other value drops all other events
        // before they are recorded.
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
        {
            return;
        }
        Control.guiManager.currentGUIEventType = eventType;

        // The event type is recorded even without focus, but nothing is acted on.
        if (!guiData.isFocus)
        {
            return;
        }

        switch(eventType)
        {
            //取消
            case (int)(PetEventType.CloseEvent):
                Control.guiManager.CloseGUI(guiData.id);
                break;
            //完成
            case (int) PetEventType.CompleteEvent:
                //确保选择的技能
                if (selectSkill != null)
                {
                    //宠物界面设置要学习的技能
                    if (PlayerManager.petManager.petGUI != null)
                    {
                        // The pet screen gets the skill only if it exists; once a skill is
                        // selected the window closes either way.
                        PlayerManager.petManager.petGUI.SetSelectSkill(selectSkill);
                    }

                    //关闭界面
                    Control.guiManager.CloseGUI(guiData.id); 
                }
                break;
                //选择技能
            case (int) PetEventType.ClickSkillEvent:
                // Clicking the already selected cell changes nothing, so a selection cannot be
                // undone by clicking it again.
                if (iClickSkillIndex != iSelectedSkillIndex)
                {
                    //设置技能选择
                    selectSkill = allPetSkills[iClickSkillIndex];
                    iSelectedSkillIndex = iClickSkillIndex;   
                }
                break;
            case (int)PetEventType.ExtendIDEvent:
                // Raised by Action on a mouse release outside clickRect.
                Control.guiManager.CloseGUI(guiData.id);
                break;
        }
    }

    //设置/取消焦点控制
    public void SetFoucs(bool ok)
    {
        // One assignment sets focus and enables or disables the slide together; guiData and
        // skillSlide come from Init, so Init must have run.
        skillSlide.Enable = guiData.isFocus = ok;
    }

    /// <summary>
    /// 行为响应
    /// </summary>
    public void Action()
    {
        //界面显示并且置于焦点的情况下才响应滑动状态
        if (guiData == null || !guiData.isFocus)
        {
            return;
        }

        //点击界面外则关闭界面
        if (Control.inputManager.GetMouseButtonUp(0))
        {
            // Both the mouse position and clickRect are in screen space here.
            if (!clickRect.Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                GUIEvent((int) PetEventType.ExtendIDEvent);
            }
        }

        // Because of the early return above, the slide only updates while the window has focus.
        skillSlide.Update();
    }

    /// <summary>
    /// 获取当前玩家点击的按钮(未点击则返回-1)
    /// </summary>
    /// <returns>点击的按钮</returns>
    public int CurrentClickButton()
    {
        // No clicked button is tracked, so this always reports -1.
        return -1;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }
}
