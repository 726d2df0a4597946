/*
 * Keeps one persistent audio object. Awake gives each configured Sound its own AudioSource, copies
 * the clip, volume, pitch and loop settings onto it, then starts the entry named Background. Play
 * later looks up an entry by name and plays its source.
 */
using UnityEngine;
using System;


public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public Sound[] sounds;

    void Awake()
    {
        // A copy that arrives with a later scene is destroyed before it adds any sources, so
        // Background starts only once.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop; 
        }

        AudioManager.FindObjectOfType<AudioManager>().Play("Background");
    }



    public void Play (string sound)
    {
        // The first entry with a matching name wins. A name with no match logs a warning and plays
        // nothing.
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        s.source.Play();
    }
}
