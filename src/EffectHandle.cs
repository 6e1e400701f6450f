/*
 * Counts how long the object has lived, frame by frame, and destroys it once Auto_Destroy is set
 * and lifeTime seconds have passed.
 */
using UnityEngine;

/// <summary>
/// 特效: Auto_Destroy 时播完自动销毁
/// </summary>
public class EffectHandle : MonoBehaviour
{
    public bool Auto_Destroy = false;
    public float lifeTime = 2f; //播放时长

    private float playTime = 0;

    void Update()
    {
        // The timer runs even while Auto_Destroy is off, so turning it on after lifeTime has
        // passed destroys the object on the next frame.
        playTime += Time.deltaTime;
        if (Auto_Destroy && playTime >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}
