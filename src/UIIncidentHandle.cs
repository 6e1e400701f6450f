/*
 * Shows sudden-event pop-ups tied to make-game stages. An event is matched when its judgetime
 * column equals the stage value. Callers can check IsHaveFlagIncident first, and OpenIncident
 * fills one reused panel after an optional delay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 突发事件：制作游戏各环节（incidentStage）判定的事件，事件表 judgetime 为判定的环节
/// </summary>
public class UIIncidentHandle : MonoBehaviour
{
	//  判定突发事件的环节
	public enum incidentStage
	{
		flag2 = 2,		//  开始制作
		flag7 = 7,		//  选完渠道、推广
		flag8 = 8,		//  打开下一个制作环节前
		flag10 = 10,	//  销售结果确定后
	}

	private GameObject m_incidentPanel;	//  突发事件面板

	//  事件表里是否有这个环节的事件
	public bool IsHaveFlagIncident (incidentStage stage)
	{
		return FindIncident (stage) != null;
	}

	//  立即打开这个环节的事件
	public void OpenIncidentHandle (incidentStage stage)
	{
		// Runs OpenIncident as a coroutine on this component with zero delay.
		StartCoroutine (OpenIncident (0f, stage));
	}

	//  delay 秒后打开这个环节的事件（没有则不做事）：名称、图标、描述
	public IEnumerator OpenIncident (float delay, incidentStage stage)
	{
		yield return new WaitForSeconds (delay);
		BaseIncidentTemplate incident = FindIncident (stage);
		// If the stage has no event, the coroutine ends without loading the panel.
		if (incident == null) {
			yield break;
		}
		if (m_incidentPanel == null) {
			// The panel is loaded once, so a second event overwrites its text and icon.
			LoadingResourceType.GetResourceLoad (out m_incidentPanel, "Windows/Incident/IncidentPanel", MainScripts.GetAnchor.transform, true);
		}
		m_incidentPanel.transform.FindChild ("contents/nameTxt").GetComponent<UILabel> ().text = incident.m_name;
		m_incidentPanel.transform.FindChild ("contents/icon").GetComponent<UISprite> ().spriteName = incident.m_icon;
		m_incidentPanel.transform.FindChild ("contents/descriptionTxt").GetComponent<UILabel> ().text = incident.m_description;
	}

	BaseIncidentTemplate FindIncident (incidentStage stage)
	{
		foreach (BaseIncidentTemplate incident in MainScripts.GetDataBase.incident.Values) {
			// The first event found for the stage is returned; any other event for the same stage
			// is never shown.
			if (incident.m_judgetime == (int)stage) {
				return incident;
			}
		}
		return null;
	}

	private void CloseIncidentClick ()
	{
		LoadingResourceType.DestoryObject (m_incidentPanel);
		m_incidentPanel = null;
	}
}
