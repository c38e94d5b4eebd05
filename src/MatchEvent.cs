/*
 * Holds one knockout match: its state, the root of a binary tree of MatchNode objects, and the
 * player's bet, with abstract hooks that a GUI calls on open, close, bet and reward. Subclasses
 * supply the hooks, and the search and listing methods walk the tree recursively, skipping nodes
 * without a match object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class MatchEvent :
	System.Object			//逻辑类
{
	public string gui_title = string.Empty;			//界面标题
	public string gui_tip = string.Empty;			//界面提示
	
	public MatchState state = MatchState.None;		//比赛状态
	
	public MatchNode match_tree_root = null;		//比赛对阵树根节点
	public int match_tree_depth = 4;				//比赛对阵树的深度
	
	public MatchObjectBase bet_object = null;		//玩家竞猜的物体
	public EnumManager.EnumEconomicValue bet_value_type = EnumManager.EnumEconomicValue.YinBi;		//玩家投注的物品类型
	public int bet_value_num = -1;		//玩家投注的物品数量
	
	public bool is_got_reward = false;			//玩家是否已经领取奖励
	
	public abstract void OnOpenGUI();		//打开界面时执行
	public abstract void OnCloseGUI();		//关闭界面时执行
	public abstract void OnClickBetButton();		//单击竞猜的时候执行
	public abstract void OnPickBetReward();			//当玩家领取奖励的时候执行
	
	/// <summary>
	/// Returns the bet and the tree to their starting values and frees the old tree; state,
	/// gui_title and gui_tip are left as they are.
	/// </summary>
	public void Reset()
	{ 
		match_tree_depth = 4;
		MatchNode.DestoryTree(match_tree_root);
		match_tree_root = null;
		bet_object = null;
		bet_value_type = EnumManager.EnumEconomicValue.YinBi;
		bet_value_num = -1;
		is_got_reward = false;
	}
	
	public MatchObjectBase FindObjectInTree(Predicate<MatchObjectBase> match)
	{
		return _FindObjectInTree(match_tree_root, match);
	}
	/// <summary>
	/// Pre-order search: checks the node, then the whole left subtree, then the right, so the first
	/// match in that order wins; returns null when nothing matches or the tree is empty.
	/// </summary>
	private MatchObjectBase _FindObjectInTree(MatchNode node, Predicate<MatchObjectBase> match)
	{
		if (node == null)
			return null;
		if (node.match_object != null && match(node.match_object))
			return node.match_object;
		MatchObjectBase object_in_l = _FindObjectInTree(node.l_node, match);
		if (object_in_l != null)
			return object_in_l;
		return _FindObjectInTree(node.r_node, match);
	}
	
	public List<MatchObjectBase> EnumObjects()
	{
		List<MatchObjectBase> list_object = new List<MatchObjectBase>();
		_EnumObjects(match_tree_root, ref list_object);
		return list_object;
	}
	
	private void _EnumObjects(MatchNode node, ref List<MatchObjectBase> list)
	{
		if (node == null)
			return ;
		if (node.match_object != null && !list.Contains(node.match_object))
			list.Add(node.match_object);
		_EnumObjects(node.l_node, ref list);
		_EnumObjects(node.r_node, ref list);
	}
	
	public static implicit operator bool(MatchEvent exists)
	{
		return exists != null;
	}
}
