/*
 * Answers backpack questions from the item map that Equip_Data fills on 29/1, read live through
 * ClientSocketData on every call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 装备背包
/// </summary>
public class EquipHandle : MonoBehaviour
{
	private const int PACK_SIZE = 100;	//  背包格数
	//  背包物品：baseId -> 数量, 29/1 读入
	Dictionary<int, int> packItems { get { return ClientSocketData.equip_Data.pack_Read.packItems; } }

	//  背包是否已满
	public bool CheckIfPackFull ()
	{
		// Counts distinct baseIds, not quantities: 100 kinds of item fill the pack whatever their
		// counts.
		return packItems.Count >= PACK_SIZE;
	}

	//  背包里某种物品的数量
	public int ItemNumByBaseId (int baseId)
	{
		int num;
		// A missing baseId leaves num at 0.
		packItems.TryGetValue (baseId, out num);
		return num;
	}
}
