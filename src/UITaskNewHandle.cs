/*
 * Scans the task templates for the first one met whose section is the player's current one, loads
 * the bubble under the anchor only once, and sets its tooltip label; with no match, a bubble
 * already shown keeps its old text.
 */
using UnityEngine;

/// <summary>
/// 新任务界面：当前剧情任务的提示气泡
/// </summary>
public class UITaskNewHandle : MonoBehaviour
{
	private GameObject m_taskBubble;	//  任务气泡

	//  显示当前任务（taskManage.section）的提示气泡（没有该任务则不做事）
	public void StartStoryTaskBubble ()
	{
		foreach (BaseTaskTemplate task in MainScripts.GetDataBase.task.Values) {
			if (task.m_section == MainScripts.playDataManage.taskManage.section) {
				if (m_taskBubble == null) {
					LoadingResourceType.GetResourceLoad (out m_taskBubble, "Windows/Task/TaskBubble", MainScripts.GetAnchor.transform, true);
				}
				m_taskBubble.transform.FindChild ("tooltip").GetComponent<UILabel> ().text = task.m_tooltip;
				return;
			}
		}
	}
}
