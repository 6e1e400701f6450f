using UnityEngine;

/// <summary>
/// 战役（观众）界面：观众的座位与战役信息
/// </summary>
public class UIBattleHandle : MonoBehaviour
{
	private const int FANS_POS_NUM = 10;		//  观众座位数
	private const float FANS_POS_X = -450f;		//  第一个座位的 x 位置
	private const float FANS_POS_GAP = 100f;	//  两个座位 x 方向的间隔
	private const float FANS_POS_Y = -200f;		//  座位的 y 位置

	private BattleMoveType battleMoveType = new BattleMoveType ();	//  座位上观众的变化

	//  pos 号座位的观众下一步走到的座位：随机的左边或右边一个
	public int PosToIndex (int pos)
	{
		int next = Random.value < 0.5f ? pos - 1 : pos + 1;
		if (next < 0 || next >= FANS_POS_NUM) {
			next = pos - (next - pos);
		}
		return next;
	}

	//  座位号对应的位置
	public static Vector3 FunsPosToPos (int index)
	{
		return new Vector3 (FANS_POS_X + index * FANS_POS_GAP, FANS_POS_Y, 0);
	}

	//  清除战役信息
	public void CleanBattleInfo ()
	{
		battleMoveType.oldBattleMoveList.Clear ();
		battleMoveType.nowBattleMoveList.Clear ();
	}
}
