using UnityEngine;

/// <summary>
/// 按钮消息: 点击时把 functionName 连同 index 发给 Anchor
/// </summary>
public class UIGameButtonMessage : MonoBehaviour
{
    public string functionName;
    public int index;

    void OnClick()
    {
        if (enabled)
        {
            MainScripts.GetAnchor.SendMessage(functionName, index);
        }
    }
}
