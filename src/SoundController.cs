/*
 * Plays sound effects through a pool of AudioSources that grows as needed, and toggles all sound
 * on or off while swapping the button sprites to match. Ins is set in Awake so other code can
 * reach this object, and OnSound starts true and gates PlayerSound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public static SoundController Ins;
    public Sprite ImgSoundOn;
    public Sprite ImgSoundOff;

    public AudioSource BgSound;

    public List<AudioSource> AudioSources;

    public List<AudioClip> BirdSoundsClip;

    public AudioClip ClickSound;
    public AudioClip BadSound;
    public AudioClip FinishSound;
    public AudioClip GameoverSound;
    public AudioClip RandomSound;
    public AudioClip GoodSound;
    public bool OnSound;

    public Sprite ImgOn;
    public Sprite ImgOff;
    public Image ImgView;
    public Image ImgHomeView;


    private void Awake()
    {
        Ins = this;
        OnSound = true;
    }

    /// <summary>
    /// Reuses the first idle source in AudioSources. Only when every source is busy is a new one
    /// added to this GameObject and kept in the list, so the pool grows to the peak number of
    /// overlapping clips.
    /// </summary>
    public void PlayerSound(AudioClip clip)
    {
        if (OnSound)
        {
            foreach (var audioSource in AudioSources)
            {
                if (!audioSource.isPlaying)
                {
                    audioSource.clip = clip;
                    audioSource.Play();
                    return;
                }
            }

            var source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            AudioSources.Add(source);
            source.clip = clip;
            source.Play();
        }
    }

    /// <summary>
    /// Turning sound off stops the background and every effect source. Turning it back on restarts
    /// only the background, not the effects that were stopped.
    /// </summary>
    public void ButtonSoundClick()
    {
        OnSound = !OnSound;
        if (OnSound)
        {
            ImgView.sprite = ImgOn;
            ImgHomeView.sprite = ImgSoundOn;
            BgSound.Play();
        }
        else
        {
            ImgView.sprite = ImgOff;
            ImgHomeView.sprite = ImgSoundOff;
            BgSound.Stop();
            foreach (var audioSource in AudioSources)
            {
                audioSource.Stop();
            }
        }
    }
}
