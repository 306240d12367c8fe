/*
 * Hides the first child at start and shows it when RollCredits is called. The object needs at
 * least one child.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndCredits : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
        if (gameObject.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    public void RollCredits()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }
}
