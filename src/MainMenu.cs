/*
 * Drives the main menu buttons. Start greys out and disables Continue when no save exists. New
 * Game and Continue fire the transition animation and wait one second before loading a scene. New
 * Game deletes the save before loading Level_1, so GameManager's missing-save check starts a fresh
 * game there. Continue loads GameManager's LevelName, which LoadState filled from the save when
 * this menu loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MainMenu : MonoBehaviour
{
    public Button ContinueButton;
    public TextMeshProUGUI Text;
    public Animator Transition;

    private void Start() {
        
        // Lets the colour set below win over any colour tags in the text.
        Text.overrideColorTags = true;
            
        if(PlayerPrefs.HasKey("SaveState") == false) {
            ContinueButton.interactable = false;
            Text.color = new Color32(100, 100, 100, 255);
            return; 
        }

        ContinueButton.interactable = true;
        Text.color = new Color32(255, 255, 255, 255);
    }

    public void NewGame() {
        SetTrigger();
        StartCoroutine(NewGameWithTransition());
    }

    public void Continue() {
        SetTrigger();
        StartCoroutine(ContiuneWithTransition());
    }

    public void QuitGame() {
        Debug.Log("Exiting Game...");
        Application.Quit();
    }

    public void SetTrigger() {
        Transition.SetTrigger("Trigger");
    }

    private IEnumerator NewGameWithTransition() {
        yield return new WaitForSeconds(1f);
        PlayerPrefs.DeleteKey("SaveState");
        SceneManager.LoadScene("Level_1");
    }

    private IEnumerator ContiuneWithTransition() {
        yield return new WaitForSeconds(1f);
        Debug.Log("Loading");
        SceneManager.LoadScene(GameManager.instance.LevelName);
    }
}
