/*
 * Declares what a battle GUI reads (titles, rule text, BattleState, both team rosters, whether
 * self joined, two timers) and the handlers it calls on join, leave, chat, player clicks, open and
 * close.
 */
using System.Collections.Generic;

public interface BattleConfigEvent
{
	string				gui_title { get; }
	string				rule_desc { get; }
	BattleState			state { get; }
	int					team_max_player { get; }
	string				self_title { get; }
	List<BattlePlayer>	self_team { get; }
	bool				is_self_joined { get; }
	string				enemy_title { get; }
	List<BattlePlayer>	enemy_team { get; }
	float				left_start_time { get; }
	float				fight_tick_count { get; }
	void	OnClickJoinBattle();
	void	OnClickLeaveBattle();
	void	OnOpenGUI();
	void	OnCloseGUI();
	void	OnClickChat();
	void	OnClickPlayer( BattlePlayer player, bool is_enemy );
}
