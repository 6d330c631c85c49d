/*
 * Represents one row of a guild-boss ranking, built from a server damage-rank entry, a server
 * reward-rank entry or a guild member. The two server constructors fill a guild name and put in a
 * localized dissolved-guild text when the converted name is empty. The member constructor fills
 * player number and damage. SortWithDamage orders a list by damage and assigns ranks and tie
 * flags.
 */
using System.Collections.Generic;

public class fcGuildBossRewardInfo {
	ulong _playerNo;
	int _rank;
	int _level;
	long _notorious_damage;
	int _reward_max;
	bool _tie;
	string _name = string.Empty;

	public fcGuildBossRewardInfo( NotoriousBossDamageRankInfo damageInfo ) {
		_level = damageInfo.guild_level;
		_name = fcNetManager.ConvertString( damageInfo.guild_name );
		if ( _name == string.Empty ) {
			_name = fcSingleton<fcGameText>.Instance.GetText( "UI_GuildBoss_DissolutionGuild", true );
		}
		_notorious_damage = damageInfo.damage_point;
		_rank = damageInfo.rank;
	}

	public fcGuildBossRewardInfo( NotoriousBossRewardRankInfo RewardInfo ) {
		_level = RewardInfo.guild_level;
		_name = fcNetManager.ConvertString( RewardInfo.guild_name );
		if ( _name == string.Empty ) {
			_name = fcSingleton<fcGameText>.Instance.GetText( "UI_GuildBoss_DissolutionGuild", true );
		}
		_reward_max = RewardInfo.reward_point;
		_rank = RewardInfo.rank;
	}

	public fcGuildBossRewardInfo( fcGuildMemberInfo memberInfo ) {
		_playerNo = memberInfo.p_Player_no;
		_level = memberInfo.p_Level;
		_name = memberInfo.p_player_name;
		_notorious_damage = memberInfo.p_notorious_damage;
	}

	public void SetRank( int rank ) {
		_rank = rank;
	}

	public void SetTie( bool tie ) {
		_tie = tie;
	}

	public ulong p_PlayerNo { get { return _playerNo; } }

	public int p_Rank { get { return _rank; } }

	public int p_level { get { return _level; } }

	public string p_name { get { return _name; } }

	public long p_Damage_point { get { return _notorious_damage; } }

	public int p_Reward_max { get { return _reward_max; } }

	public bool p_Tie { get { return _tie; } }

	/// <summary>
	/// 데미지 내림차순 정렬 후 순위 매김.
	/// </summary>
	public static void SortWithDamage( ref List<fcGuildBossRewardInfo> lst ) {
		// Tie flags are cleared first because the comparer below only ever sets them, so flags
		// from an earlier sort would otherwise stay.
		lst.ForEach( x => x.SetTie( false ) );

		lst.Sort( ( x, y ) => {
			if ( object.ReferenceEquals( x, y ) ) {
				return 0;
			}
			// Negated so that higher damage sorts first. Any comparison that finds equal damage
			// marks both entries as tied.
			int result = x.p_Damage_point.CompareTo( y.p_Damage_point ) * -1;
			if ( result == 0 ) {
				x.SetTie( true );
				y.SetTie( true );
			}
			return result;
		} );

		// Equal damage shares a rank, and the next distinct damage skips ahead by the size of the
		// group. For damages 500, 300, 300, 100 the ranks become 1, 2, 2, 4. tieCount starts at 0,
		// so the first entry always takes the else branch, even with zero damage.
		int rank = 1;
		int tieCount = 0;
		long prevDamage = 0;
		lst.ForEach( x => {
			if ( tieCount > 0 && x.p_Damage_point == prevDamage ) {
				x.SetRank( rank );
				tieCount++;
			}
			else {
				rank += tieCount;
				x.SetRank( rank );
				tieCount = 1;
			}
			prevDamage = x.p_Damage_point;
		} );
	}
}
