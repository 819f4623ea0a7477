/*
 * Keeps its object across scene loads. On the first frame in each new scene it resets its position
 * and decides about the music. Scenes other than "System_Title", "Level_Mission" and the Folder
 * scenes activate the audio and play clip[1], restarting it only when a different clip was set.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundPlay : MonoBehaviour
{
    public enum SoundState
    {
        back,
        attack
    }

    public SoundState state;
    public AudioSource audio;
    public List<AudioClip> clip;

    string sceneName;

    void Start()
    {
        audio = GetComponentInChildren<AudioSource>();

        DontDestroyOnLoad(this.gameObject);

        sceneName = Application.loadedLevelName;
    }

    void Update()
    {
        if (sceneName != Application.loadedLevelName)
        {
            sceneName = Application.loadedLevelName;

            transform.position = new Vector3(0, 0, 0);

            string[] names = sceneName.Split('_');

            if (sceneName != "System_Title" && sceneName != "Level_Mission" && names[0] != "Folder")
            {
                audio.gameObject.SetActiveRecursively(true);

                if (audio.clip != clip[1])
                {
                    audio.clip = clip[1];
                    audio.Play();
                }
            }

            // names[0] is the text before the first underscore, so "Folder_Shop" gives "Folder"
            // and hides the audio object; title and mission scenes leave the audio as it was.
            if (names[0] == "Folder")
            {
                Debug.Log("SSS");
                audio.gameObject.SetActiveRecursively(false);
            }
        }
    }
}
