/*
 * Tracks background music without playing any sound. PlayBackMusic records the track name and loop
 * flag, while the single-shot methods only log the clip name.
 */
using UnityEngine;

/// <summary>
/// 音乐管理: 这里没有声音, 只记录正在播放的背景音乐
/// </summary>
public class MusicManage : MonoBehaviour
{
    /// <summary>
    /// 背景音乐的播放状态
    /// </summary>
    public class BackMusic
    {
        public string name = string.Empty;
        public bool loop;
        public float volume = 1f;
    }

    public BackMusic playBackMusic = new BackMusic();

    public void PlayBackMusic(eMusicState music, bool loop)
    {
        // The stored name is the enum member's name. volume is never changed here and stays 1.
        playBackMusic.name = music.ToString();
        playBackMusic.loop = loop;
        Debug.Log("PlayBackMusic " + playBackMusic.name);
    }

    public void PlaySingleMusic(string music)
    {
        Debug.Log("PlaySingleMusic " + music);
    }

    public void PlaySingleMusic(eMusicState music)
    {
        PlaySingleMusic(music.ToString());
    }

    /// <summary>
    /// 按钮音效
    /// </summary>
    public void PlayButtonMusic()
    {
        PlaySingleMusic("music1003");
    }
}
