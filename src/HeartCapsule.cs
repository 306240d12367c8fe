/*
 * Pickup: when a Player-tagged collider enters its trigger, it plays the shared ItemPickUp sound,
 * heals 10 HP (which Heal caps at max health) and removes itself.
 */
using UnityEngine;

public class HeartCapsule : MonoBehaviour {
    
    [SerializeField]
    private AudioSource ItemPickUp;

    private void Start() {
        ItemPickUp = GameObject.Find("ItemPickUp").GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Player")) {
            ItemPickUp.Play();
            collision.GetComponent<PlayerHealthScript>().Heal(10);
            Destroy(gameObject);
        }
    }
}
