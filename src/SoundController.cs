/*
 * Plays UI sounds through one AudioSource. Other scripts reach it through the static instance, and
 * only buttonclick has a clip; any other value plays nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;

public class SoundController : MonoBehaviour {
    public static SoundController instance;
    public AudioClip soundbuttonclick;
    public AudioSource au;

    public enum soundGame
    {
        buttonclick =0,

    }

    void Awake()
    {
        // When several controllers wake, the last one overwrites instance.
        instance = this;
    }

    public void PlaySound(soundGame currentSound)
    {
        if (instance != null)
        {
            switch (currentSound)
            {
                case SoundController.soundGame.buttonclick:
                    au.PlayOneShot(instance.soundbuttonclick);
                    break;
                default:
                    break;
            }
        }
    }
}
