/*
 * Shows the post-battle results window: every member of both teams with their remaining hp or a
 * fallen marker, per-team totals, and a win or loss image. Init builds the layout from a
 * GUIResource and two vertical Slides. Each frame, Draw calls WindowFunc, which places rows at
 * each Slide's current position and writes back each Slide's MaxLength. Action, running only while
 * the window is shown and focused, counts down leave_time, closes on timeout or on a click outside
 * the window, and updates the Slides. Init must run before SetGUIResourceList, Open, Action and
 * Draw, because those use the guiRes and guiData it creates.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class BattleResultGUI : IGUI
{
	private GuiData guiData;
	private GUIResource guiRes;

	/// <summary>
	/// Scroll state for each team list; Action moves it, and WindowFunc reads CurrSlidePos and sets
	/// MaxLength.
	/// </summary>
	private Slide self_slide;
	private Slide enemy_slide;

	/// <summary>
	/// Held by reference and re-read on every draw, so changes made to these lists after
	/// construction show up on screen.
	/// </summary>
	private List<BattlePlayer> self_team;
	private List<BattlePlayer> enemy_team;

	private bool is_win;

	/// <summary>
	/// Seconds left before the window closes itself. Action subtracts Time.deltaTime only while the
	/// window is shown and focused, so unfocused time does not count toward the timeout.
	/// </summary>
	private float leave_time = 20f;

	/// <summary>
	/// Rect is a struct, so the caller's rect is not changed. It shifts window-local resource rects
	/// into screen space, or item rects into a slide group's space.
	/// </summary>
	Rect OffsetRect( Rect src, float x, float y )
	{
		src.x += x;
		src.y += y;
		return src;
	}

    public BattleResultGUI( List<BattlePlayer> self_team, List<BattlePlayer> enemy_team, bool is_win )
	{
        this.self_team = self_team;
        this.enemy_team = enemy_team;
		this.is_win = is_win;
	}

	public void SetGUIResourceList()
	{
		// Adds guiRes as it is at call time, so Init must have run first or a null is added.
		Control.guiManager.guiResources.Add( this.guiRes );
	}
	
	public void Init()
	{
		guiRes = new GUIResource( "BattleResultGUI", true, -1, -1 );
		
		guiData = new GuiData();
		// Starts hidden; only Open sets isShow, and Action and Draw do nothing until then.
		guiData.isShow = false;
        guiData.ForceShowScene = true;
        guiData.isShowBlack = true;
		guiData.id = GUIDef.GUI_BattleResultGUI;
		guiData.x = (int)guiRes.ox;
		guiData.y = (int)guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;

        // Resource rects are relative to the window group, but Slide reads screen-space input from
        // inputManager, so each slide rect is shifted by the window origin.
        self_slide = new Slide(OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_SLIDE], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000);
        enemy_slide = new Slide(OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_SLIDE], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000);
	}
	
	public void Open()
	{
		this.guiData.isShow = true;
	}
	
	public void Close()
	{
		this.guiData.isShow = false;

		// Frees guiRes but keeps the reference, so WindowFunc must not run again after Close.
		guiRes.Free();
	}
	
	public void Action()//逻辑处理
	{
		if( guiData == null || guiData.isShow == false || this.guiData.isFocus == false )
            return;

		// Example: at 60 frames per second each call takes about 0.0167, so the 20 runs out after
		// roughly 1200 focused frames.
		leave_time -= Time.deltaTime;

		if( leave_time <= 0f )
		{
			// Sets this flag on both closing paths before CloseGUI.
			SceneManager.isTouchGUIButton = true;
			Control.guiManager.CloseGUI( this );
		}
		else
		{
			// Closing by an outside click happens only in this scene type; in others, only the
			// timeout closes the window.
			if( DomeSceneCore.Instance.eSceneType == ESceneType.EScene )
			{			
				if( Control.inputManager.GetMouseButtonDown( 0 ) )
				{
					// The background rect is shifted to screen space to match
					// ScaledScreenMousePosition. A press anywhere off the background closes the
					// window, and the return skips the Slide updates for that frame.
					if( !OffsetRect( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_BACKGROUND], guiData.x, guiData.y).Contains( Control.inputManager.ScaledScreenMousePosition ) )
					{
						SceneManager.isTouchGUIButton = true;
			        	Control.guiManager.CloseGUI( this );
						return;
					}
				}
			}

			// MaxLength used here was set by the previous WindowFunc call, so the scroll range
			// lags one draw behind any change in team size.
			self_slide.Update();
        	enemy_slide.Update();
		}
	}

	private void WindowFunc( int id )
	{
		//背景
		GUI.DrawTexture( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_BACKGROUND], guiRes.images[(int)BATTLE_RESULT_SUBTYPE.RECT_BACKGROUND] );
		MyGUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_TITLE_LABEL], "战绩表", CommonText.str30middleStyles[(int)TEXTCOLOR_LEVEL.YELLOW], 1f );
		GUI.DrawTexture( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_TEAM_BG], guiRes.images[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_TEAM_BG] );
		GUI.DrawTexture( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_TEAM_BG], guiRes.images[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_TEAM_BG] );

		//我方
		int survive_num = 0;
		int sum_hp = 0;
		int sum_damage = 0;
		// Inside BeginGroup the origin is the slide rect's corner, so item rects given in window
		// coordinates are shifted back by the slide rect's position.
		float default_x = -guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_SLIDE].x;
		// Example: slide rect at (40,100), name rect at (60,110), CurrSlidePos 100. The first row
		// then draws at (20,10) in group space, and with a row-background height of 30 the second
		// row draws at y 40.
		float cur_y = self_slide.CurrSlidePos - guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_SLIDE].y;
		GUI.BeginGroup(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_SLIDE]);
        for( int i = 0; i < self_team.Count; ++i )
		{
			// A member with hp of zero or below counts as fallen: drawn in gray with a fixed
			// label, and left out of survive_num and of both sums.
			if( self_team[i].hp > 0 )
			{
				GUI.Label( OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_ITEM_NAME], default_x, cur_y), self_team[i].name, CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.WHITE] );
				GUI.Label( OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_ITEM_HP], default_x, cur_y), self_team[i].hp.ToString(), CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.WHITE] );
				survive_num ++;
				// Only survivors add to the totals. Example: hp [50,0,20] and damage [100,80,10]
				// give 2/3 survivors, sum_hp 70 and sum_damage 110.
				sum_hp += self_team[i].hp;
				sum_damage += self_team[i].damage;
			}
			else
			{
				GUI.Label( OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_ITEM_NAME], default_x, cur_y), self_team[i].name, CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.GRAY] );
				GUI.Label( OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_ITEM_HP], default_x, cur_y), "阵亡", CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.GRAY] );
			}
            cur_y += guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_ITEM_BG].height;
		}
        // Full content height, recomputed on every draw; for example, 5 members with a
        // row-background height of 40 give 200.
        self_slide.MaxLength = self_team.Count * guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_ITEM_BG].height;
		// Closes the slide group before the totals are drawn, so those labels use window-group
		// coordinates again.
		GUI.EndGroup();

		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_DAMAGE_LABEL], "总输出血量", CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.LIGHT_GRAY] );
		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_DAMAGE_NUM], sum_damage.ToString(), CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.GREEN] );
		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_LEFT_LABEL], "总剩余血量", CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.LIGHT_GRAY] );
		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_LEFT_NUM], sum_hp.ToString(), CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.GREEN] );
		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_TEAM_LABEL], string.Format("我方战队 ({0}/{1})", survive_num, self_team.Count), CommonText.str26middleStyles[(int)TEXTCOLOR_LEVEL.GREEN] );
        // is_win picks a highlighted image or a plain one for this side; the enemy block below
        // uses the opposite test.
        if( is_win == true )
		{//显示胜利
			Graphics.DrawHighLightTexture( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_STAGE_IMAGE], guiRes.images[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_STAGE_IMAGE] );
		}
		else
		{
			GUI.DrawTexture( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_FAIL_IMAGE], guiRes.images[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_FAIL_IMAGE] );
		}

		//敌方
		int enemy_survive_num = 0;
		int enemy_sum_hp = 0;
		int enemy_sum_damage = 0;
		// Same layout steps as for the own team, using the enemy slide rect and enemy_slide's
		// position.
		default_x = -guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_SLIDE].x;
		cur_y = enemy_slide.CurrSlidePos - guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_SLIDE].y;
		GUI.BeginGroup(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_SLIDE]);
		for( int i = 0; i < enemy_team.Count; ++i )
		{
			if( enemy_team[i].hp > 0 )
			{
				GUI.Label( OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_ITEM_NAME], default_x, cur_y), enemy_team[i].name, CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.RED] );
				GUI.Label( OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_ITEM_HP], default_x, cur_y), enemy_team[i].hp.ToString(), CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.RED] );
				enemy_survive_num ++;
				enemy_sum_hp += enemy_team[i].hp;
				enemy_sum_damage += enemy_team[i].damage;
			}
			else
			{
				GUI.Label( OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_ITEM_NAME], default_x, cur_y), enemy_team[i].name, CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.GRAY] );
				GUI.Label( OffsetRect(guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_ITEM_HP], default_x, cur_y), "阵亡", CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.GRAY] );
			}
			cur_y += guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_ITEM_BG].height;
		}
		// Becomes zero for an empty enemy list, as the own-team value does for an empty own list.
		enemy_slide.MaxLength = enemy_team.Count * guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_ITEM_BG].height;
		GUI.EndGroup();

		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_DAMAGE_LABEL], "总输出血量", CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.LIGHT_GRAY] );
		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_DAMAGE_NUM], enemy_sum_damage.ToString(), CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.RED] );
		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_LEFT_LABEL], "总剩余血量", CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.LIGHT_GRAY] );
		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_LEFT_NUM], enemy_sum_hp.ToString(), CommonText.str22middleStyles[(int)TEXTCOLOR_LEVEL.RED] );
		if( is_win == false )
		{//显示胜利
			Graphics.DrawHighLightTexture( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_STAGE_IMAGE], guiRes.images[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_STAGE_IMAGE] );
		}
		else
		{
			GUI.DrawTexture( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_FAIL_IMAGE], guiRes.images[(int)BATTLE_RESULT_SUBTYPE.RECT_SELF_FAIL_IMAGE] );
		}
		GUI.Label( guiRes.rects[(int)BATTLE_RESULT_SUBTYPE.RECT_ENEMY_TEAM_LABEL], string.Format("敌方战队 ({0}/{1})", enemy_survive_num, enemy_team.Count), CommonText.str26middleStyles[(int)TEXTCOLOR_LEVEL.RED] );
	}
	
	public int CurrentClickButton()
	{
		// Always -1; this window reports no clicked button.
		return -1;
	}
	
	public void DrawHintBox( Rect targetposition, bool showme, HintType type )
	{
	}
	
	public GuiData GetGUIData()
	{
		return guiData;
	}
	
	public void GUIEvent( int eventType )
	{
	}
	
	public void SetFoucs( bool ok )
	{
        // One chained assignment gives both Slides and guiData the same focus value, so scrolling
        // stops whenever focus is lost.
        this.enemy_slide.Enable = this.self_slide.Enable = guiData.isFocus = ok;
	}
	
	public void Draw()
	{
		if( guiData != null && guiData.isShow == true )
		{	 
			// Opens a group at the window origin; every rect WindowFunc uses is relative to it.
			GUI.BeginGroup( new Rect( guiData.x, guiData.y, guiData.width, guiData.height ) );
			WindowFunc( guiData.id );
			GUI.EndGroup();
		}
	}
}
