/*
 * Holds one named clip with its default volume and pitch, bound to an AudioSource by SetSource.
 * SetSource must run before Play or PlaySFX, since both write to that source. Values set by
 * PlaySFX remain on the source until the next Play resets them.
 */
using UnityEngine;


[System.Serializable]
public class Sound
{

    public string name;
    public AudioClip clip;

    private AudioSource source;

    public float volume = 0.7f;
    public float pitch = 1f;

    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
    }

    public void Play()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    public void PlaySFX(float _Volume, float _Pitch)
    {
        source.volume = _Volume;
        source.pitch = _Pitch;
        source.Play();
    }
}
