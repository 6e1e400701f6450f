using UnityEngine;

/// <summary>
/// 研究面板
/// </summary>
public class ResearchPanelHandle : MonoBehaviour
{
	//  研究类型或题材: 按钮的 index 即其 id（回复为人物决议子命令 4）
	void TypeOrThemeResearch (int id)
	{
		ClientSocketData.decisionData.typeOrThemeResearch_Write.Send ((int)MainCMD.CharacterFateReceiveId, (int)DecisionDataCmd.SC_ResultOfTypeOrThemeResearch, id, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
}
