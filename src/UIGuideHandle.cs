/*
 * Shows tutorial dialogue for the current task section. ShowGuide searches the task and teach
 * tables for a step under the current section's teach id and, if it finds one, fills the reused
 * guide panel. PlayMakeGameGapGuide also switches the new game into debug state.
 */
using UnityEngine;

/// <summary>
/// 新手引导：当前任务（taskManage.section）的引导对话，按步骤显示
/// </summary>
public class UIGuideHandle : MonoBehaviour
{
	private GameObject m_guidePanel;	//  引导对话面板

	//  制作游戏各环节的引导（0 渠道，1 销售，2 完成，3 销售结果，4 结果确定）
	public void PlayMakeGameGuide (int step)
	{
		ShowGuide (step);
	}

	//  开始调试的引导，之后进入调试状态（下一步打开完成开发面板）
	public void PlayMakeGameGapGuide (int step)
	{
		ShowGuide (step);
		// This runs even when no guide matched the step, so the adjust panel opens either way.
		ClientSocketData.createGameData.newGameDataManager.isDebugState = true;
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().BeforeOpenAdjustPanel ();
	}

	//  制作完游戏后：关闭引导，显示当前剧情任务的气泡
	public void AfterMakeGameGuide ()
	{
		CloseGuideClick ();
		MainScripts.GetAnchor.GetComponent<UITaskNewHandle> ().StartStoryTaskBubble ();
	}

	//  当前任务有这一步的引导时显示它的对话
	void ShowGuide (int step)
	{
		BaseTeachTemplate teach = null;
		foreach (BaseTaskTemplate task in MainScripts.GetDataBase.task.Values) {
			if (task.m_section != MainScripts.playDataManage.taskManage.section) {
				continue;
			}
			foreach (BaseTeachTemplate item in MainScripts.GetDataBase.teach.Values) {
				if (item.m_teachid == task.m_teachid && item.m_step == step) {
					// There is no break, so when several entries match, the last one enumerated
					// wins.
					teach = item;
				}
			}
		}
		if (teach == null) {
			return;
		}
		if (m_guidePanel == null) {
			LoadingResourceType.GetResourceLoad (out m_guidePanel, "Windows/Guide/GuidePanel", MainScripts.GetAnchor.transform, true);
		}
		m_guidePanel.transform.FindChild ("dialogue").GetComponent<UILabel> ().text = teach.m_dialogue;
	}

	private void CloseGuideClick ()
	{
		LoadingResourceType.DestoryObject (m_guidePanel);
		m_guidePanel = null;
	}
}
