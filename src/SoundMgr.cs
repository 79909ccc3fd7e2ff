/*
 * Plays named sound effects. Awake creates one child AudioSource for each Sound entry, and
 * PlaySound or PlaySoundSFX look entries up by name. All playback is gated by
 * GlobalData.IsSoundPlayOn, which Start turns on only after StartPlaySoundTime seconds, so sounds
 * requested before then stay silent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SoundMgr : Singleton<SoundMgr>
{
    public bool IsDontDestroyOnLoad;
    [SerializeField]
    private Sound[] sounds;

    [Header("playsound적용되는 시간")]
    public float StartPlaySoundTime;

    void Awake()
    {
        // Takes the instance only when none is set yet. A second SoundMgr still builds its own
        // sources.
        if(instance == null)
        {
            instance = this;
        }
        if(IsDontDestroyOnLoad)
        {
            DontDestroyOnLoad(this.gameObject);
        }


        for (int i = 0; i < sounds.Length; i++)
        {
            // Each child is named "Sound_<index>_<name>".
            GameObject _go = new GameObject("Sound_" + i + "_" + sounds[i].name);
            _go.transform.SetParent(this.transform);
            sounds[i].SetSource(_go.AddComponent<AudioSource>());
        }
    }

    void Start()
    {
        SoundMgrGo(true);
    }

        public void SoundMgrGo(bool _start)
    {
        StartCoroutine(SoundMgrSet(_start));
    }

        IEnumerator SoundMgrSet(bool _isActive)
    {
        // WaitForSeconds counts scaled time, so a zero time scale keeps the gate closed.
        yield return new WaitForSeconds(StartPlaySoundTime);
        GlobalData.IsSoundPlayOn = _isActive;
    }

    public void PlaySound(string _name)
    {
        // Every entry with a matching name plays, so entries that share a name play together. An
        // unknown name plays nothing.
        for(int i = 0; i < sounds.Length; i++)
        {
            if(sounds[i].name == _name)
            {
                if (GlobalData.IsSoundPlayOn)
                {
                    sounds[i].Play();
                }

            }
        }

    }

    public void PlaySoundSFX(string _name, float _Volume, float _Pitch)
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i].name == _name)
            {
                if (GlobalData.IsSoundPlayOn)
                {
                    sounds[i].PlaySFX(_Volume, _Pitch);
                }

            }
        }

    }

}
