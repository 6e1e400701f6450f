/*
 * Keeps the ids of conquered cities and sends the request to attack a city.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 副本城市入侵
/// </summary>
public class InvasionCity : MonoBehaviour
{
	public List<int> winCityList = new List<int> ();	//  已攻下的城市 id

	//  攻打城市: 记下关卡(城市) id 并请求进入 (30/1)，回复后进入城市对战
	public void AttackCity (int cityId)
	{
		// Set before Send, which takes only the cache, so the city id reaches the message through
		// this field.
		ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId = cityId;
		ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.Send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	//  PVP 结束后记下城市的胜负，胜则记入已攻下的城市
	public void InvasionCity_PVP_Return (int cityId, bool isWin)
	{
		// Only wins are kept, and a city is added once however often it is won.
		if (isWin && !winCityList.Contains (cityId)) {
			winCityList.Add (cityId);
		}
	}
}
