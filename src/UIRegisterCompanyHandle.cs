using UnityEngine;
using System.Collections;

/// <summary>
/// 首次进入区服（没有角色）时的注册公司面板
/// </summary>
public class UIRegisterCompanyHandle : MonoBehaviour
{
	private GameObject m_registerCompanyPanel;	//  注册公司面板

	public IEnumerator FirstRegisterGame ()
	{
		if (m_registerCompanyPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_registerCompanyPanel, "Windows/Login/RegisterCompanyPanel", MainScripts.GetAnchor.transform, true);
		}
		yield return null;
	}
}
