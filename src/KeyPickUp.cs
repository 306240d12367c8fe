/*
 * On contact with the Player, marks the scene's Door object as holding the key, plays the sound
 * and destroys the pickup.
 */
using UnityEngine;

public class KeyPickUp : MonoBehaviour {

    public AudioSource PickUpSound; 

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Player")) {
            GameObject.Find("Door").GetComponent<DoorAndKey>().hasKey = true;
            PickUpSound.Play();
            Destroy(gameObject);
        }
    }
}
