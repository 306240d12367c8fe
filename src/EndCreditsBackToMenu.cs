using UnityEngine;
using UnityEngine.SceneManagement;
    
public class EndCreditsBackToMenu : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Pressing Space loads the "Main_Menu" scene, which must be in the build settings.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            //load menu
            SceneManager.LoadScene("Main_Menu");
        }
    }
}
