using UnityEngine;

public class DoorAndKey : MonoBehaviour
{
    /// <summary>
    /// Starts false every time; another script has to set it before the door can open.
    /// </summary>
    public bool hasKey;

    public AudioSource DoorOpen;

    // Start is called before the first frame update
    void Start()
    {
        hasKey = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (hasKey && collision.CompareTag("Player"))
        {
            DoorOpen.Play();
            // Destroying the door also destroys this component.
            Destroy(gameObject);
        }
    }

}
