/*
 * Plays frame-by-frame animation on the component's UISprite or UITexture, with frames named
 * AnimationName_1 to AnimationName_MaxFrame. Start runs PlaySprite, which swaps the sprite name;
 * Play instead loads every frame from Resources under path and swaps the texture's main texture.
 * Each coroutine shows a frame, waits, advances the shared nowFrame with wrap-around, and restarts
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FramesAnimationHandle : MonoBehaviour
{
	public string AnimationName = string.Empty;
	public int MaxFrame;
	public bool isLoop;
	public int nowFrame;
	public float waitTime;
	public float time;
	private UISprite sprite;
	private UITexture texture;
	private bool isPlay;
	public string path;

	private List<Texture> textureList;

	void Start ()
	{	
		PlaySprite ();
	}

	public void InitDate(string AnimationName,int MaxFrame,float time,bool isLoop,string path )
	{
	}
	
	public void Play()
	{
		nowFrame = 1;
		// With time 1.5 and MaxFrame 10 each frame shows for 0.15 seconds; MaxFrame 0 makes the
		// float division infinite, or NaN when time is also 0.
		waitTime = time / MaxFrame;
		texture = GetComponent<UITexture> ();
		textureList = new List<Texture>();
		for (int i = 0; i < MaxFrame; i++)
		{
			string frameName = AnimationName + "_" + (i+1);
			// Resources.Load returns null for a missing frame, leaving a null entry at that index.
			textureList.Add(Resources.Load(path+"/"+frameName) as Texture);
		}
		
		
		if (texture != null) {
			StartCoroutine (PlayAnimation());
		}
		
	}
	
	public void PlaySprite()
	{
		nowFrame = 1;
		waitTime = time / MaxFrame;
		sprite = GetComponent<UISprite> ();
		if (sprite != null) {
			// Stop clears this flag and ends the running loop, so a new call starts a single loop.
			isPlay = true;
			StartCoroutine (PlayAnimationSprite());
		}
		
	}
	
	private IEnumerator PlayAnimationSprite()
	{
		string frameName = AnimationName + "_" + nowFrame;
		sprite.spriteName = frameName;

		yield return new WaitForSeconds(waitTime);
		nowFrame++;
		// After frame MaxFrame the count returns to 1, so with MaxFrame 3 the names cycle _1, _2,
		// _3, _1.
		if (nowFrame > MaxFrame) {
			nowFrame = 1;
		}
		if (sprite != null && isPlay == true) {
			StartCoroutine(PlayAnimationSprite());
		}
		
	}

	private IEnumerator PlayAnimation()
	{	

		string frameName = AnimationName + "_" + nowFrame;
		Material m_Material = texture.material;
		// nowFrame counts from 1 but the list from 0, so frame 3 reads index 2.
		m_Material.mainTexture = textureList [nowFrame - 1];
		texture.material = m_Material;

		yield return new WaitForSeconds(waitTime);
		nowFrame++;
		if (nowFrame > MaxFrame) {
			nowFrame = 1;
		}
		// This loop ignores isPlay; Stop halts it by ending the component's coroutines.
		if (texture != null) {
			StartCoroutine(PlayAnimation());
		}

	}
	public void Stop()
	{
		isPlay = false;
		StopAllCoroutines ();
	}
}
