using UnityEngine;

public class VulcanOnOff : MonoBehaviour
{
    public GameObject[] vulcans;
    // Start is called before the first frame update
    void Start()
    {
        // Only active tagged objects are found, so vulcans must start active to be collected.
        vulcans = GameObject.FindGameObjectsWithTag("Vulcan");

        for (int i = 0; i < vulcans.Length; i++)
        {
            vulcans[i].SetActive(false);

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Once a "Portal(Clone)" object exists, every vulcan is switched off each frame.
        if (GameObject.Find("Portal(Clone)"))
        {
            for (int i = 0; i < vulcans.Length; i++)
            {
                vulcans[i].SetActive(false);

            }
        }
        

    }
}
