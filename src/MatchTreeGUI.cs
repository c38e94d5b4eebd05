/*
 * Draws the bracket window for one MatchEvent: title, bet and reward buttons, current state, the
 * player's bet, a two-sided bracket of leaf names with connecting lines, and the champion. Init
 * must run before SetGUIResourceList, Open or Draw, since it creates guiRes and guiData. While the
 * window is shown, Draw calls WindowFunc each frame. WindowFunc lays the root's left subtree out
 * in rects[19] and rects[13] and the right one, mirrored, in rects[20] and rects[18].
 * DrawTreeLineL/R draw the forks and DrawTreeNodeLeaf the names, and DrawLineLight paints the lit
 * path over the plain DrawLine lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MatchTreeGUI :
	IGUI
{
	public static readonly Dictionary<MatchState, string> state_tips = new Dictionary<MatchState, string>()
	{
		{MatchState.None, "无对战信息..."},
		{MatchState.Biding, "正在竞猜..."},
		{MatchState.Fighting, "战斗已打响..."},
		{MatchState.Ended, "战斗已结束"},
	};
	
	private GuiData guiData;
	private GUIResource guiRes;
	
	private MatchEvent match_event = null;
	
	public MatchTreeGUI(MatchEvent match_event)
	{
		this.match_event = match_event;
	}
	
	/// <summary>
	/// Init must have run first, or guiRes is still null here.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		guiRes = new GUIResource("MatchTreeGUI", true);
		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = GUIDef.GUI_MatchTreeGUI;
		guiData.x = (int)guiRes.ox;
		guiData.y = (int)guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;
	}
	
	/// <summary>
	/// The event's OnOpenGUI runs before isShow turns on, so the first drawn frame already sees its
	/// changes.
	/// </summary>
	public void Open()
	{
		if (match_event != null)
		{
			match_event.OnOpenGUI();
		}
		guiData.isShow = true;
	}
	
	/// <summary>
	/// Hides the window, then notifies the event, then frees the resource created in Init.
	/// </summary>
	public void Close()
	{
		guiData.isShow = false;
		if (match_event != null)
		{
			match_event.OnCloseGUI();
		}
		guiRes.Free();
	}
	
	public void Action()
	{
	}
	
	public void Draw()
	{
		if(guiData != null && guiData.isShow == true)
		{
			GUI.BeginGroup(new Rect(guiData.x,guiData.y, guiData.width, guiData.height));
			WindowFunc(guiData.id);
			GUI.EndGroup();
		}
	}
	
	private void WindowFunc(int id)
	{
		// The return button closes through the GUI manager rather than calling Close directly, and
		// it is drawn even when there is no event.
		if (GUI.Button(guiRes.rects[3], string.Empty, CommonStyle.returnButtonStyle))
		{
			Control.guiManager.CloseGUI(this);
		}
		
		if (match_event == null)
			return;
		
		MyGUI.Label(guiRes.rects[4], match_event.gui_title, CommonText.str30leftStyles[4]);
		GUI.DrawTexture(guiRes.rects[45], guiRes.images[45]);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[44], guiRes.images[44], 10);
		Graphics.DrawHighLightTexture(guiRes.rects[2], guiRes.images[2]);
		
		// Betting is clickable only in the Biding state; in every other state the same caption is
		// drawn as a gray label.
		if (match_event.state == MatchState.Biding)
		{
			if(MyGUI.Button(guiRes.rects[8], "冠军竞猜", CommonStyle.buttonStyle))
			{
				match_event.OnClickBetButton();
			}
		}
		else
		{			
			MyGUI.Label(guiRes.rects[8], "冠军竞猜", CommonStyle.buttonGrayStyle);
		}
		
		// The reward slot shows a claimed label once is_got_reward is set, is clickable only when
		// the match has ended and a bet exists, and is gray otherwise.
		if(match_event.is_got_reward)
		{
			MyGUI.Label(guiRes.rects[5], "已领取", CommonStyle.buttonGrayStyle);
		}
		else if(match_event.state == MatchState.Ended && match_event.bet_object != null)
		{
			if(MyGUI.Button(guiRes.rects[5], "领取奖金", CommonStyle.buttonStyle))
			{
				match_event.OnPickBetReward();
			}
		}
		else
		{			
			MyGUI.Label(guiRes.rects[5], "领取奖金", CommonStyle.buttonGrayStyle);
		}
		
		GUI.Label(guiRes.rects[9], "当前状态：", CommonText.str22rightStyles[0]);
		switch (match_event.state)
		{
		case MatchState.None:
			GUI.Label(guiRes.rects[29], "尚未开始", CommonText.str22leftStyles[14]);
			break;
		case MatchState.Biding:
			GUI.Label(guiRes.rects[29], "竞猜阶段", CommonText.str22leftStyles[14]);
			break;
		case MatchState.Fighting:
			GUI.Label(guiRes.rects[29], "战斗进行中", CommonText.str22leftStyles[14]);
			break;
		case MatchState.Ended:
			GUI.Label(guiRes.rects[29], "战斗已结束", CommonText.str22leftStyles[14]);
			break;
		}
		
		GUI.Label(guiRes.rects[10], "我的竞猜:", CommonText.str18rightStyles[0]);
		// The currency caption is read from strEnumEconomicValue by the enum's integer value, so
		// that array must follow the enum order.
		GUI.Label(guiRes.rects[12], EnumManager.strEnumEconomicValue[(int)match_event.bet_value_type] + ":", CommonText.str18rightStyles[0]);
		if (match_event.bet_object == null)
		{
			GUI.Label(guiRes.rects[11], "尚未竞猜", CommonText.str18middleStyles[5]);
			GUI.Label(guiRes.rects[98], "尚未竞猜", CommonText.str18middleStyles[5]);
		}
		else
		{
			GUI.Label(guiRes.rects[11], match_event.bet_object.name, CommonText.str18middleStyles[5]);
			GUI.Label(guiRes.rects[98], match_event.bet_value_num.ToString(), CommonText.str18middleStyles[5]);
		}
		
		// line01 runs leftward along the top edge of rects[1] and then joins the right-centre of
		// rects[19]; line03 mirrors it rightward to the left-centre of rects[20].
		if (match_event.match_tree_root != null)
		{
			Vector2 line01_from = new Vector2(guiRes.rects[1].xMax, guiRes.rects[1].y);
			Vector2 line01_to = new Vector2(guiRes.rects[1].xMin, guiRes.rects[1].y);
			Vector2 line02_to = new Vector2(guiRes.rects[19].xMax, guiRes.rects[19].center.y);
			DrawLine(line01_from, line01_to);
			DrawLine(line01_to, line02_to);
			
			Vector2 line03_from = new Vector2(guiRes.rects[15].xMin, guiRes.rects[15].y);
			Vector2 line03_to = new Vector2(guiRes.rects[15].xMax, guiRes.rects[15].y);
			Vector2 line04_to = new Vector2(guiRes.rects[20].xMin, guiRes.rects[20].center.y);
			DrawLine(line03_from, line03_to);
			DrawLine(line03_to, line04_to);
			
			// max_depth counts levels below the root: depth 4 gives 3, so forks are drawn on each
			// side. With depth 2 or less, each side is one straight line across its line area, lit
			// when the root holds the same object as that child.
			int max_depth = match_event.match_tree_depth - 1;
			if (max_depth > 1)
			{
				DrawTreeLineL(guiRes.rects[19], match_event.match_tree_root.l_node, max_depth);
				DrawTreeLineR(guiRes.rects[20], match_event.match_tree_root.r_node, max_depth);
			}
			else
			{
				Vector2 line02_from = new Vector2(guiRes.rects[19].xMin, guiRes.rects[19].center.y);
				DrawLine(line02_to, line02_from);
				Vector2 line04_from = new Vector2(guiRes.rects[20].xMax, guiRes.rects[20].center.y);
				DrawLine(line04_to, line04_from);
				
				if(match_event.match_tree_root.match_object != null)
				{
					if(match_event.match_tree_root.l_node != null
						&& match_event.match_tree_root.match_object == match_event.match_tree_root.l_node.match_object)
					{
						DrawLineLight(line02_to, line02_from);
					}
					if(match_event.match_tree_root.r_node != null
						&& match_event.match_tree_root.match_object == match_event.match_tree_root.r_node.match_object)
					{
						DrawLineLight(line04_to, line04_from);
					}
				}
			}
			
			// The root's lines are lit on the side whose child holds the same object as the root,
			// which is the side the champion came from.
			if(match_event.match_tree_root.match_object != null)
			{
				if(match_event.match_tree_root.l_node != null
					&& match_event.match_tree_root.match_object == match_event.match_tree_root.l_node.match_object)
				{
					DrawLineLight(line01_from, line01_to);
					DrawLineLight(line01_to, line02_to);
				}
				if(match_event.match_tree_root.r_node != null
					&& match_event.match_tree_root.match_object == match_event.match_tree_root.r_node.match_object)
				{
					DrawLineLight(line03_from, line03_to);
					DrawLineLight(line03_to, line04_to);
				}
			}
			
			// leaf_id restarts at 0 for each side, so each side's leaves fill slots from the top
			// of their own rect.
			int index_leaf = 0;
			DrawTreeNodeLeaf(guiRes.rects[13], match_event.match_tree_root.l_node, match_event.match_tree_depth - 1, ref index_leaf);
			index_leaf = 0;
			DrawTreeNodeLeaf(guiRes.rects[18], match_event.match_tree_root.r_node, match_event.match_tree_depth - 1, ref index_leaf);
		}
		
		GUI.Label(guiRes.rects[54], "冠军", CommonText.str26middleStyles[5]);
		GUI.DrawTexture(guiRes.rects[46], guiRes.images[46]);
		if(match_event.match_tree_root != null && match_event.match_tree_root.match_object != null)
		{
			GUI.Label(guiRes.rects[17], match_event.match_tree_root.match_object.name, CommonText.str22middleStyles[5]);
		}
		else
		{
			GUI.Label(guiRes.rects[17], "尚无冠军", CommonText.str22middleStyles[9]);
		}
		GUI.DrawTexture(guiRes.rects[23], guiRes.images[23]);
		
		GUI.Label(guiRes.rects[14], match_event.gui_tip, CommonText.str18upperleftStyles[0]);
	}
	
	/// <summary>
	/// Recurses left before right and draws only nodes whose current_depth - 1 equals max_depth, so
	/// leaves take consecutive slots. Example: max_depth 3 gives 2^2 = 4 slots; a rect 400 high
	/// makes each slot 100, and a 40-high slot image leaves a margin of 30, so leaf 2 is drawn 230
	/// below rect.y. The player's guild gets its own text style, and an empty leaf shows
	/// placeholder text.
	/// </summary>
	public void DrawTreeNodeLeaf(Rect rect, MatchNode node, int max_depth, ref int leaf_id)
	{
		if (node == null)
			return ;
		
		if (node.current_depth - 1 == max_depth)
		{
			int node_count = (int)Mathf.Pow(2, max_depth - 1);
			float height = (rect.height / node_count);
			float margin = (height - guiRes.rects[34].height) * 0.5f;
			height *= leaf_id;
			height += margin;
			GUI.DrawTexture(new Rect(rect.x, rect.y + height,
				guiRes.rects[34].width, guiRes.rects[34].height), guiRes.images[34]);
			if (node.match_object != null)
			{
				if(GuildManager.PlayerGuild && node.match_object.id == GuildManager.PlayerGuild.id)
				{
					GUI.Label(new Rect(rect.x, rect.y + height,
						guiRes.rects[34].width, guiRes.rects[34].height), node.match_object.name, CommonText.str22middleStyles[4]);
				}
				else
				{					
					GUI.Label(new Rect(rect.x, rect.y + height,
						guiRes.rects[34].width, guiRes.rects[34].height), node.match_object.name, CommonText.str22middleStyles[10]);
				}
			}
			else
			{
				GUI.Label(new Rect(rect.x, rect.y + height,
					guiRes.rects[34].width, guiRes.rects[34].height), "空", CommonText.str22middleStyles[9]);
			}
			++leaf_id;
		}
		else
		{
			DrawTreeNodeLeaf(rect, node.l_node, max_depth, ref leaf_id);			
			DrawTreeNodeLeaf(rect, node.r_node, max_depth, ref leaf_id);
		}
	}
	
	/// <summary>
	/// Draws a fork from the right-centre of rect to points one step left, at a quarter and three
	/// quarters of its height. It then recurses into the upper half for l_node and the lower half
	/// for r_node, each narrower by step. step splits the width of rects[19] over max_depth - 1
	/// levels, so a 300-wide area with max_depth 3 gives 150 per level. Recursion stops at null or
	/// leaf-level nodes.
	/// </summary>
	public void DrawTreeLineL(Rect rect, MatchNode node, int max_depth)
	{
		if (node == null || node.current_depth - 1 == max_depth)
			return ;
		
		float step;
		if (max_depth > 1)
			step = guiRes.rects[19].width / (max_depth - 1);
		else
			step = guiRes.rects[19].width;
		Vector2 from = new Vector2(rect.xMax, rect.center.y);
		Vector2 to1 = new Vector2(rect.xMax - step, rect.yMin + rect.height * 0.25f);
		Vector2 to2 = new Vector2(rect.xMax - step, rect.yMax - rect.height * 0.25f);
		DrawLine(from, to1);
		DrawLine(from, to2);
		
		Rect rect1 = new Rect(rect.x, rect.y,
			rect.width - step, rect.height * 0.5f);
		Rect rect2 = new Rect(rect.x, rect.y + rect.height * 0.5f,
			rect.width - step, rect.height * 0.5f);
		DrawTreeLineL(rect1, node.l_node, max_depth);
		DrawTreeLineL(rect2, node.r_node, max_depth);
		
		// With a decided winner, the branch to the child holding the same object is lit. While
		// fighting with no winner, each branch whose child is filled is lit, and when both
		// children are filled the rects[25] highlight is centred on the fork.
		if(node.match_object != null)
		{
			if(node.l_node.match_object == node.match_object)
			{
				DrawLineLight(from, to1);
			}
			if(node.r_node.match_object == node.match_object)
			{
				DrawLineLight(from, to2);
			}
		}
		else if(match_event.state == MatchState.Fighting)
		{
			if(node.l_node.match_object != null)
			{
				DrawLineLight(from, to1);
			}
			if(node.r_node.match_object != null)
			{
				DrawLineLight(from, to2);
			}
			if(node.l_node.match_object != null && node.r_node.match_object != null)
			{
				float light_width = guiRes.rects[25].width;
				float light_height = guiRes.rects[25].height;
				Graphics.DrawHighLightTexture(new Rect(from.x - light_width * 0.5f, from.y - light_height * 0.5f,
					light_width, light_height), guiRes.images[25]);
			}
		}
	}
	/// <summary>
	/// Mirror of DrawTreeLineL for the right side: forks open rightward from the left-centre of
	/// rect, and sub-rects shift right by step.
	/// </summary>
	public void DrawTreeLineR(Rect rect, MatchNode node, int max_depth)
	{
		if (node == null || node.current_depth - 1 == max_depth)
			return ;
		
		float step;
		if (max_depth > 1)
			step = guiRes.rects[19].width / (max_depth - 1);
		else
			step = guiRes.rects[19].width;
		Vector2 from = new Vector2(rect.xMin, rect.center.y);
		Vector2 to1 = new Vector2(rect.xMin + step, rect.yMin + rect.height * 0.25f);
		Vector2 to2 = new Vector2(rect.xMin + step, rect.yMax - rect.height * 0.25f);
		DrawLine(from, to1);
		DrawLine(from, to2);
		
		Rect rect1 = new Rect(rect.x + step, rect.y, rect.width - step, rect.height * 0.5f);
		Rect rect2 = new Rect(rect.x + step, rect.y + rect.height * 0.5f, rect.width - step, rect.height * 0.5f);
		DrawTreeLineR(rect1, node.l_node, max_depth);
		DrawTreeLineR(rect2, node.r_node, max_depth);
		
		if(node.match_object != null)
		{
			if(node.l_node.match_object == node.match_object)
			{
				DrawLineLight(from, to1);
			}
			if(node.r_node.match_object == node.match_object)
			{
				DrawLineLight(from, to2);
			}
		}
		else if(match_event.state == MatchState.Fighting)
		{
			if(node.l_node.match_object != null)
			{
				DrawLineLight(from, to1);
			}
			if(node.r_node.match_object != null)
			{
				DrawLineLight(from, to2);
			}
			if(node.l_node.match_object != null && node.r_node.match_object != null)
			{
				float light_width = guiRes.rects[25].width;
				float light_height = guiRes.rects[25].height;
				Graphics.DrawHighLightTexture(new Rect(from.x - light_width * 0.5f, from.y - light_height * 0.5f,
					light_width, light_height), guiRes.images[25]);
			}
		}
	}
	
	/// <summary>
	/// Draws an L-shaped path in the rects[21] texture: a vertical bar at from.x from from.y to
	/// to.y, then a horizontal bar at to.y from from.x to to.x. Each bar is lengthened by the
	/// thickness and offset by half of it so the corners meet, and negative spans give rects of
	/// negative size. Example: from (100,50) to (40,200) at thickness 4 gives a bar at (98,48)
	/// sized 4 by 154 and a bar at (102,198) sized -64 by 4.
	/// </summary>
	private void DrawLine(Vector2 from, Vector2 to)
	{
		float vertical = to.y - from.y;
		float horizontal = to.x - from.x;
		if (vertical > 0.0f)
		{			
			GUI.DrawTexture(new Rect(from.x - guiRes.rects[21].width * 0.5f, from.y - guiRes.rects[21].width * 0.5f,
				guiRes.rects[21].width, vertical + guiRes.rects[21].width), guiRes.images[21]);
		}
		else if (vertical < 0.0f)
		{
			GUI.DrawTexture(new Rect(from.x - guiRes.rects[21].width * 0.5f, from.y + guiRes.rects[21].width * 0.5f,
				guiRes.rects[21].width, vertical - guiRes.rects[21].width), guiRes.images[21]);
		}
		if (horizontal > 0.0f)
		{
			GUI.DrawTexture(new Rect(from.x - guiRes.rects[21].width * 0.5f, to.y - guiRes.rects[21].width * 0.5f,
				horizontal + guiRes.rects[21].width, guiRes.rects[21].width), guiRes.images[21]);
		}
		else if (horizontal < 0.0f)
		{
			GUI.DrawTexture(new Rect(from.x + guiRes.rects[21].width * 0.5f, to.y - guiRes.rects[21].width * 0.5f,
				horizontal - guiRes.rects[21].width, guiRes.rects[21].width), guiRes.images[21]);
		}
	}
	/// <summary>
	/// Same geometry as DrawLine but with the highlight texture and thickness from rects[22];
	/// callers draw it after the plain lines so it covers them.
	/// </summary>
	private void DrawLineLight(Vector2 from, Vector2 to)
	{
		float vertical = to.y - from.y;
		float horizontal = to.x - from.x;
		if (vertical > 0.0f)
		{			
			GUI.DrawTexture(new Rect(from.x - guiRes.rects[22].width * 0.5f, from.y - guiRes.rects[22].width * 0.5f,
				guiRes.rects[22].width, vertical + guiRes.rects[22].width), guiRes.images[22]);
		}
		else if (vertical < 0.0f)
		{
			GUI.DrawTexture(new Rect(from.x - guiRes.rects[22].width * 0.5f, from.y + guiRes.rects[22].width * 0.5f,
				guiRes.rects[22].width, vertical - guiRes.rects[22].width), guiRes.images[22]);
		}
		if (horizontal > 0.0f)
		{
			GUI.DrawTexture(new Rect(from.x - guiRes.rects[22].width * 0.5f, to.y - guiRes.rects[22].width * 0.5f,
				horizontal + guiRes.rects[22].width, guiRes.rects[22].width), guiRes.images[22]);
		}
		else if (horizontal < 0.0f)
		{
			GUI.DrawTexture(new Rect(from.x + guiRes.rects[22].width * 0.5f, to.y - guiRes.rects[22].width * 0.5f,
				horizontal - guiRes.rects[22].width, guiRes.rects[22].width), guiRes.images[22]);
		}
	}
	
	public int CurrentClickButton()
	{
		return -1;
	}

	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
	}
	
	public GuiData GetGUIData()
	{
		return guiData;
	}

	public void GUIEvent(int eventType)
	{
	}

	/// <summary>
	/// guiData only exists after Init, so focus can only be set after it.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		guiData.isFocus = ok;
	}
}
