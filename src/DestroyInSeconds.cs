using UnityEngine;
public class DestroyInSeconds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes the object 1.5 seconds after it spawns.
        Destroy(gameObject, 1.5f);
    }
}
