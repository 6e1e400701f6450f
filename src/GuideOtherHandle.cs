/*
 * Closes the seat-guide panel by finding it by name among the anchor's direct children and
 * destroying it through LoadingResourceType, which also drops it from the record list.
 */
using UnityEngine;

/// <summary>
/// 其他引导（座位引导等）
/// </summary>
public class GuideOtherHandle : MonoBehaviour
{
	//  关闭锚点下的座位引导面板（没有则不做事）
	public void CloseGuideSeatPanel ()
	{
		Transform seatPanel = MainScripts.GetAnchor.transform.FindChild ("GuideSeatPanel");
		if (seatPanel != null) {
			LoadingResourceType.DestoryObject (seatPanel.gameObject);
		}
	}
}
