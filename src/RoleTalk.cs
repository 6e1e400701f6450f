/*
 * Shows a talk panel with the given text above a world position, then fades and removes it. The
 * position is projected to the screen through the scene camera, or through the UI camera when type
 * is above zero, then mapped back through the UI camera and raised 35 units. Panels sit under the
 * shared anchor, so CleanTalk can remove those still showing. Start fills any unset camera before
 * ShowTalk runs.
 */
using UnityEngine;
using System.Collections;

public class RoleTalk : MonoBehaviour {

	public Camera UIcamera;
	public Camera camera;
	// Use this for initialization
	void Start ()  
	{
		if(UIcamera==null){
			UIcamera=GameObject.Find("Camera").camera;
		}
		if(camera==null){
			camera=GameObject.Find("SceneCamera").camera;
		}
	}
	
	// Update is called once per frame
	void Update ()  
	{
	}

	public IEnumerator ShowTalk(Vector3 StaffPos,string talkStr,float showTime=1.5f,int type=0){
		GameObject talkPanel;
		if(MainScripts.isEditor)
			LoadingResourceType.GetResourceLoad(out talkPanel,"Windows/ScencShow/talkPanel",MainScripts.GetAnchor.transform,true);
		else
		{
			// The bundle must finish downloading before it can be instantiated, hence the yield.
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"talkPanel",Resource_Type.Resource_Windows));
			talkPanel=MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("talkPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		}
		talkPanel.transform.FindChild("talkLabel").GetComponent<UILabel>().text=talkStr;
		Vector3 pos=camera.WorldToScreenPoint(StaffPos);
		if(type>0){
			pos=UIcamera.WorldToScreenPoint(StaffPos);
			talkPanel.transform.GetComponent<UIPanel>().depth=2;
		}
		// Zero depth means ScreenToWorldPoint uses only the screen x and y.
		pos.z=0;
		talkPanel.transform.position=UIcamera.ScreenToWorldPoint(pos);
		talkPanel.transform.localPosition+=new Vector3(0,35,0);
		yield return new WaitForSeconds(showTime);
		// Destroy uses the same 0.4 seconds as the fade, so the panel goes once it is fully
		// transparent.
		TweenAlpha.Begin(talkPanel,0.4f,0);
		Destroy(talkPanel,0.4f );
	}

	public void ShowTalk(Role role,string talkStr,float showTime=2.5f,int type=0){
		// The role must have a child named pointPos.
		Transform pos=role.transform.FindChild("pointPos");
		StartCoroutine(ShowTalk(pos.position,talkStr,showTime,type));
	}
	public void CleanTalk(){
		Transform anchorTransform=MainScripts.GetAnchor.transform;
		foreach(Transform pointTransform in anchorTransform){
			if(pointTransform.name.Equals("talkPanel")){
				Destroy(pointTransform.gameObject);
			}
		}
	}

}
