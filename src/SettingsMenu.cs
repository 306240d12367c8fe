/*
 * Stores master volume in PlayerPrefs and applies it to the mixer's MasterVolume parameter. With a
 * slider present, Start shows and applies the saved value; without one, it only applies it.
 * PlayerPrefs.GetFloat returns 0 when nothing has been saved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SettingsMenu : MonoBehaviour
{
    public AudioMixer audioMixer;

    [SerializeField]
    private Slider volumeSlider;

    private void Start() {
        if(volumeSlider != null) {
            LoadValues();
        } else {
            audioMixer.SetFloat("MasterVolume", PlayerPrefs.GetFloat("VolumeValue"));
        }
    }

    public void SaveVolume() {
        float volumeValue = volumeSlider.value;
        PlayerPrefs.SetFloat("VolumeValue", volumeValue);
        LoadValues();
        Debug.Log("VolumeSaved");
    }

    private void LoadValues() {
        float volumeValue = PlayerPrefs.GetFloat("VolumeValue");
        volumeSlider.value = volumeValue;
        audioMixer.SetFloat("MasterVolume", volumeValue);
    }
}
