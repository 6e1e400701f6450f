// Stand-in for the NGUI plug-in's panels and controls: UIPanel, UIScrollView, UIDragScrollView,
// UIToggle, UIInput, UICamera. They keep what the game sets on them.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
}

public class UIScrollView : MonoBehaviour
{
	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	// moves the content back to where it started
	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
	public bool isChecked;
}

public class UIInput : MonoBehaviour
{
	string mValue = "";

	// what is typed also shows in the input's label (the label object under it)
	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			Transform shown = transform.FindChild("Label");	// the child "Label" in the prefabs, made under a blank input
			if (shown != null) shown.GetComponent<UILabel>().text = value;
			foreach (Transform child in transform)
				foreach (UILabel label in child.gameObject.GetComponents<UILabel>())
					label.text = value;
		}
	}
}

public class UICamera : MonoBehaviour
{
	// what the last touch or click hit
	public static RaycastHit lastHit;
}
