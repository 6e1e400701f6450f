using UnityEngine;

/// <summary>
/// 场景管理
/// </summary>
public class SceneManage : MonoBehaviour {
    /// <summary>
    /// Unity creates MonoBehaviours itself, so this constructor does nothing useful.
    /// </summary>
    public SceneManage() { }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
