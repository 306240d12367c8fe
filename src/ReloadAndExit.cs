/*
 * Number-row keys: 0 deletes the save, which makes GameManager start a new game, and 1 saves the
 * current state.
 */
using UnityEngine;

public class ReloadAndExit : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha0)) { 
            PlayerPrefs.DeleteKey("SaveState");
        }

        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            GameManager.instance.SaveState(); 
        }
    }
}
