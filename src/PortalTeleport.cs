/*
 * Level exit. When the Player enters the portal trigger in Level_1, it plays the scene transition,
 * sets LevelName to Level_2, saves, and loads that scene after one second. In Level_2 it instead
 * activates the first child of the EndCredits object and removes the portal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PortalTeleport : MonoBehaviour
{
    public Animator Transition;
    private void Start() {
        Transition = GameObject.Find("Transition").GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {

        Debug.Log(collision.name);

        if(collision.tag == "Player") {
            if (SceneManager.GetActiveScene().name == "Level_1") {
                SetTrigger();
                GameManager.instance.LevelName = "Level_2";
                // Saving before the load matters because LoadState overwrites the fields from the
                // save when the new scene arrives.
                GameManager.instance.SaveState();
                StartCoroutine(LoadLevelWithTransition());
                
            } else if (SceneManager.GetActiveScene().name == "Level_2") {
                GameObject.Find("EndCredits").transform.GetChild(0).gameObject.SetActive(true);
                Destroy(gameObject); 
            }
        }
    }

    private IEnumerator LoadLevelWithTransition() {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(GameManager.instance.LevelName);
    }

    public void SetTrigger() {
        Transition.SetTrigger("Trigger");
    }
}
