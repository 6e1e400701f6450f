using UnityEngine;

/// <summary>
/// 按钮消息: 点击时把 functionName 连同 index 发给 target(为空时发给 Anchor)
/// </summary>
public class UIGameButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public int index;

    void OnClick()
    {
        if (enabled)
        {
            GameObject receiver = target != null ? target : MainScripts.GetAnchor;
            receiver.SendMessage(functionName, index);
        }
    }
}
