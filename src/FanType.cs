/*
 * Drives one fan figure in the battle UI: it loads a head atlas, plays a frame-by-frame sprite
 * animation, and now and then walks the figure to a new slot. Init must run first, because it
 * finds the head UISprite that SetHeadAltas and PlayAnimator write to. Movement tweens the
 * transform toward targetPos, and each animation frame checks for arrival so the walk cycle can
 * switch back to standing. headName picks the frame-timing table, and actType picks its stand or
 * walk variant.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FanType : MonoBehaviour
{
	public enum FanState{
		common = 0,
		special = 1,
		daka = 2,
		mingxing = 3,
	}
	public enum FanActType{
		stand = 0,
		move = 1,
	}
	public int pos;//移动坐标
	public FanState state;//模型类型
	public int type;//新模型ID
	public string headName;//模型资源名
	public FanActType actType;//动作状态
	private int maxFrame;
	private UISprite headSprite;
	/// <summary>
	/// Per-frame duration multipliers for the current cycle; its length is the frame count.
	/// </summary>
	private int[] nowFrame;
	private string spriteName;
	private Vector3 recordPos;	
	public Vector3 targetPos;	
	private static Dictionary<string,int> tb;

	private int STANDANIMATOR_FRAME = 4;
	private int MOVEANIMATORFRAME = 8;
	/// <summary>
	/// Starts at 1 because sprite names number frames from 1; nowFrame is read at frameNow - 1.
	/// </summary>
	private int frameNow = 1;
	private float frameSpeed = 0.1f;
	private string HEADNAME_DAKA = "role3001_4";
	private string HEADNAME_MINGXING = "role2003_3";
	/// <summary>
	/// Each entry is how many 0.03 s ticks that frame stays shown, so 26 means 0.78 s; the array
	/// length sets the cycle's frame count.
	/// </summary>
	private int[] standFrame1 = new int[14]{26, 5, 7, 4, 2, 2, 5, 8, 10, 7, 3, 6, 5, 12};
	private int[] walkFrame1 = new int[9]{3, 3, 2, 2, 3, 3, 2, 2, 2};
	private int[] standFrame2 = new int[13]{20, 5, 4, 4, 4, 2, 2, 2, 3, 5, 5, 4, 19};
	private int[] walkFrame2 = new int[9]{5, 5, 4, 4, 5, 5, 4, 4, 4};
	private int[] standFrame3 = new int[10]{25, 5, 3, 3, 4, 12, 2, 2, 4, 25};
	private int[] walkFrame3 = new int[9]{2, 2, 2, 2, 2, 2, 2, 2, 2};
	private int[] standFrame4 = new int[3]{10, 10, 10};
	private int[] walkFrame4 = new int[8]{4, 4, 4, 4, 4, 4, 4, 4};
	void Start(){
	}
	public void Init(int type){
		// Seeds targetPos with the current position so CheckIfStop has a real destination before
		// any Move.
		targetPos = transform.localPosition;
		if(state == FanState.common){
			this.type = 0;
		}
		// The head sprite must exist before anything sets its atlas or sprite name; a missing
		// "head" child throws here.
		headSprite = transform.FindChild("head").GetComponent<UISprite> ();
		// Passes the argument, not this.type, and no update flag, since SetFanActType on the next
		// line starts the animation.
		SetHeadAltas (type);
		SetFanActType (FanActType.stand);
		StartCoroutine (startMoveAuto());
	}
	public void SetHeadAltas(int type, bool isUpdate = false){
		string headName = "";
		// Type 0 uses model row 1, types 1 and 2 use fixed head names, and other types index the
		// model table directly.
		if(type == 0){
			headName = MainScripts.GetDataBase.typemodel [1].m_model;
		}else if(type == 1){
			headName = HEADNAME_DAKA;
		}else if(type == 2){
			headName = HEADNAME_MINGXING;
		}else{
			headName = MainScripts.GetDataBase.typemodel [type].m_model;
		}
		this.headName = headName;
		// A head name with no prefab under this Resources path makes go null, so the next line
		// throws.
		GameObject go = Resources.Load ("UIAltas/Battle/newRole/"+headName) as GameObject;
		headSprite.atlas = go.GetComponent<UIAtlas>();
		if(isUpdate){
			StartPlayAnimator ();
		}
	}
	public void SetFansType(int fanType){
		if (fanType == 0) {
			state = FanState.common;
			type = 0;
		} else {
			this.type = fanType;
			state = FanState.special;
		}
		SetHeadAltas (type, true);
	}

	private void StartPlayAnimator(){
		// A head name not listed here keeps the previous nowFrame, which is null before any match
		// and then throws at nowFrame.Length.
		switch(headName){
			case "role1001_1":
				if(actType == FanActType.stand){
					nowFrame = standFrame3;
				}else{
					nowFrame = walkFrame3;
				}
			break;
			case "role1001_3":
				if(actType == FanActType.stand){
					nowFrame = standFrame3;
				}else{
					nowFrame = walkFrame3;
				}
			break;
			case "role1002_3":
				if(actType == FanActType.stand){
					nowFrame = standFrame4;
				}else{
					nowFrame = walkFrame4;
				}
			break;
			case "role1002_4":
				if(actType == FanActType.stand){
					nowFrame = standFrame4;
				}else{
					nowFrame = walkFrame4;
				}
			break;
			case "role2001_2":
				if(actType == FanActType.stand){
					nowFrame = standFrame1;
				}else{
					nowFrame = walkFrame1;
				}
			break;
			case "role2001_4":
				if(actType == FanActType.stand){
					nowFrame = standFrame1;
				}else{
					nowFrame = walkFrame1;
				}
			break;
			case "role2002_1":
				if(actType == FanActType.stand){
					nowFrame = standFrame4;
				}else{
					nowFrame = walkFrame4;
				}
			break;
			case "role2002_4":
				if(actType == FanActType.stand){
					nowFrame = standFrame4;
				}else{
					nowFrame = walkFrame4;
				}
			break;
			case "role2003_1":
				if(actType == FanActType.stand){
					nowFrame = standFrame2;
				}else{
					nowFrame = walkFrame2;
				}
			break;
			case "role2003_3":
				if(actType == FanActType.stand){
					nowFrame = standFrame2;
				}else{
					nowFrame = walkFrame2;
				}
			break;
			case "role3001_2":
				if(actType == FanActType.stand){
					nowFrame = standFrame1;
				}else{
					nowFrame = walkFrame1;
				}
			break;
			case "role3001_4":
				if(actType == FanActType.stand){
					nowFrame = standFrame1;
				}else{
					nowFrame = walkFrame1;
				}
			break;
			case "role3003_4":
				if(actType == FanActType.stand){
					nowFrame = standFrame2;
				}else{
					nowFrame = walkFrame2;
				}
			break;
			case "role4001_2":
				if(actType == FanActType.stand){
					nowFrame = standFrame3;
				}else{
					nowFrame = walkFrame3;
				}
			break;
			case "role4001_4":
				if(actType == FanActType.stand){
					nowFrame = standFrame1;
				}else{
					nowFrame = walkFrame1;
				}
			break;
			case "role4002_1":
				if(actType == FanActType.stand){
					nowFrame = standFrame3;
				}else{
					nowFrame = walkFrame3;
				}
			break;
			case "role4003_1":
				if(actType == FanActType.stand){
					nowFrame = standFrame2;
				}else{
					nowFrame = walkFrame2;
				}
			break;
		}
		maxFrame = nowFrame.Length;
		// Restarts from frame 1. Stopping by name first keeps a single loop running, and this
		// works because PlayAnimator is only ever started by name.
		frameNow = 1;
		StopCoroutine ("PlayAnimator");
		StartCoroutine ("PlayAnimator");
	}
	IEnumerator PlayAnimator(){
		spriteName = headName;
		if(actType == FanActType.stand){
			// Produces names such as "role2001_2_stand (3)", which must exist in the loaded atlas.
			spriteName += "_stand ("+frameNow+")";
		}else if(actType == FanActType.move){
			spriteName += "_walk ("+frameNow+")";
		}
		headSprite.spriteName = spriteName;
		float frameSpeed = 0.03f*nowFrame[frameNow - 1];
		yield return new WaitForSeconds(frameSpeed);
		frameNow ++;
		if(frameNow>maxFrame){
			frameNow = 1;
		}
		// The coroutine restarts itself each frame. When CheckIfStop switches to standing,
		// StandHandle has already started a new loop with the stand table, so this one ends.
		if(!CheckIfStop()){
			StartCoroutine("PlayAnimator");
		}
	}
	/// <summary>
	/// 移动朝向
	/// </summary>
	/// <param name="isLeft">If set to <c>true</c> is left.</param>
	public void MoveDirection(bool isLeft){
		SetFanActType(FanActType.move);
		if(isLeft){
			transform.localEulerAngles = new Vector3(0, 180, 0);
		}else{
			transform.localEulerAngles = new Vector3(0, 0, 0);
		}
	}

	bool CheckIfStop(){
		bool result = false;
		// Vector2.Distance ignores z; only a walking fan within 0.1 of its target is switched to
		// standing.
		if(actType == FanActType.move && Vector2.Distance(targetPos, transform.localPosition) < 0.1f){
			StandHandle();
			result = true;
		}
		return result;
	}

	void StandHandle(){
		SetFanActType(FanActType.stand);
	}
	IEnumerator startMoveAuto(){
		// The integer Range excludes its maximum, so the wait is a whole number of seconds from 0
		// to 149.
		int autoMoveTime = UnityEngine.Random.Range (0, 150);
		yield return new WaitForSeconds (autoMoveTime);
		MoveAuto();
		StartCoroutine (startMoveAuto ());
	}
	public void Move(Vector3 targetPos, float moveTime){
		this.targetPos = targetPos;
		if(targetPos.x < transform.localPosition.x){
			MoveDirection(true);
		}else{
			MoveDirection(false);
		}
		TweenPosition.Begin(gameObject, moveTime, targetPos);
	}
	public void MoveAuto(){
		int nextPos = MainScripts.GetAnchor.GetComponent<UIBattleHandle>().PosToIndex(pos);
		Vector3 nextPosV3 = UIBattleHandle.FunsPosToPos(nextPos);
		// Duration is 0.05 s per unit of distance, so a 200-unit walk takes 10 s.
		float moveTime = Vector2.Distance(nextPosV3, transform.localPosition)*0.05f;
		Move(nextPosV3, moveTime);
	}
	public void SetFanActType(FanActType actType){
		this.actType = actType;
		StartPlayAnimator();
	}
}
