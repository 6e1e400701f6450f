/*
 * Loads the review panel once and fills it with the current game's name and score and the first
 * four reviewers from the comments table. On OK it destroys the panel and moves on to choosing a
 * publishing channel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏完成后的评论面板：评论分数与四位评论人的评语，之后进入选择发行渠道
/// </summary>
public class CommentGameHandle : MonoBehaviour
{
	private const int COMMENT_NUM = 4;	//  评论人数（每人满分 10，总分 40）
	private GameObject m_CommentGamePanel;	//  评论面板

	public void OpenCommentGameHandle ()
	{
		if (m_CommentGamePanel == null) {
			// The panel is loaded once and reused until the OK handler destroys it and nulls the
			// field.
			LoadingResourceType.GetResourceLoad (out m_CommentGamePanel, "Windows/MakeGameView/CommentGamePanel", MainScripts.GetAnchor.transform, true);
		}
		Transform contents = m_CommentGamePanel.transform.FindChild ("contents");
		contents.FindChild ("gameNameTxt").GetComponent<UILabel> ().text = "— " + ClientSocketData.createGameData.newGameDataManager.curGameName + " —";
		// gamePoint is the score that CreateGame_Data reads right after the finish-development
		// progress reply.
		contents.FindChild ("commentValue").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.gamePoint + "分";
		//  评论人：头像、名字、头衔、评语
		List<BaseCommentTemplate> comments = MainScripts.GetDataBase.commentsList;
		// The loop stops at four or at the table's size, whichever comes first; with only three
		// rows, CommentItem3 keeps whatever it showed before.
		for (int i = 0; i < COMMENT_NUM && i < comments.Count; i++) {
			Transform item = contents.FindChild ("Comments/CommentItem" + i);
			item.FindChild ("head").GetComponent<UISprite> ().spriteName = comments [i].m_head;
			item.FindChild ("name").GetComponent<UILabel> ().text = comments [i].m_name;
			item.FindChild ("title").GetComponent<UILabel> ().text = comments [i].m_title;
			item.FindChild ("comment").GetComponent<UILabel> ().text = comments [i].m_comment;
		}
	}

	//  确定：关闭评论，选择发行渠道
	private void CommentGameOkBtnClick ()
	{
		LoadingResourceType.DestoryObject (m_CommentGamePanel);
		m_CommentGamePanel = null;
		// The panel is destroyed before the channel step begins, so the two panels are never open
		// together.
		MainScripts.GetAnchor.GetComponent<SelectChannelHandle> ().changeGamePublishCilck ();
	}
}
