using UnityEngine;

public class DeathScreenRespawn : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Space on the death screen reloads the current scene through the GameManager singleton.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Log("respawning...");
            GameManager.instance.ReloadScene();
        }
    }
}
