/*
 * Plays the assigned AudioSource each time PlayClickSound is called.
 */
using UnityEngine;

public class AudioPlayOnClick : MonoBehaviour
{
    public AudioSource ButtonClickSound;

    public void PlayClickSound()
    {
        ButtonClickSound.Play();
    }

}
