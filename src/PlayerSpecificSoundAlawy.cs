/*
 * Makes sure one looping background-music AudioSource exists, tagged "AudioClip" and kept across
 * scene loads. It starts playing only if the listener volume is above zero, and this component
 * then removes itself either way.
 */
using UnityEngine;

//保证Hero在游戏中，音乐一直播放，播放的是背景音乐
public class PlayerSpecificSoundAlawy : MonoBehaviour
{
    public AudioClip clip;

    void Start()
    {
        GameObject go = GameObject.FindWithTag("AudioClip");

        if (go == null)
        {
            go = new GameObject("AudioClip", typeof(AudioSource));
            go.tag = "AudioClip";
            AudioSource aus = go.GetComponent<AudioSource>();
            aus.clip = clip;
            aus.loop = true;

            if (AudioListener.volume > 0)
            {
                aus.Play();
            }

            DontDestroyOnLoad(go);
        }

        Destroy(this);
    }
}
