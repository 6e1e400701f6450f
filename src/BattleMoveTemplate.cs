/*
 * Data holders for seat moves in a battle, each keeping a seat, a plain fan count and a list of
 * special fans.
 */
using UnityEngine;
using System.Collections.Generic;

// 类型
class BattleMoveType
{
	public List<BattleMoveTemplate> oldBattleMoveList = new List<BattleMoveTemplate>();
	public List<BattleMoveTemplate> nowBattleMoveList = new List<BattleMoveTemplate>();
}

class BattleMoveTemplate
{
	public int pos = 0;				// 座位
	public int commonFans = 0;		// 普通观众
	public List<BattleInfo.SpecialFans> specialFans;  // 特殊观众
	
	public BattleMoveTemplate()
	{
		// The list is created empty here, so it is never null.
		specialFans = new List<BattleInfo.SpecialFans>();
	}
}
