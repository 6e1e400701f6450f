// Stand-in for the NGUI plug-in's widgets: UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas.
// They keep what the game sets on them.
using System;
using UnityEngine;

// What TweenAlpha fades: a widget or a panel
public class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	// raised each time the text changes
	public event Action OnLabelTextChangeEvent;
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value)
				return;
			mText = value;
			if (OnLabelTextChangeEvent != null)
				OnLabelTextChangeEvent();
		}
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Material material;
}

public class UIAtlas : MonoBehaviour
{
}
