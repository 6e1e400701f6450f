/*
 * Brings back the rank panel after a company panel opened from it closes. It restores the panel's
 * scale and checks the toggle Rank plus index; if the panel is gone, nothing happens.
 */
using UnityEngine;

/// <summary>
/// 排行榜界面
/// </summary>
public class RankViewHandle : MonoBehaviour
{
	//  从排行榜打开的公司面板关闭后，恢复锚点下的排行榜面板并选中第 index 页
	public void RecovertyRankPanel (int index)
	{
		Transform rankPanel = MainScripts.GetAnchor.transform.FindChild ("RankPanel");
		if (rankPanel == null) {
			return;
		}
		rankPanel.localScale = Vector3.one;
		rankPanel.FindChild ("ChooseButton/Rank" + index).GetComponent<UIToggle> ().isChecked = true;
	}
}
