/*
 * Potion pickup: on contact with the Player, it plays the shared pickup sound, adds one to
 * GameManager.PotionNumber, has the player's health script redraw the potion count, and destroys
 * itself.
 */
using UnityEngine;

public class PotionScript : MonoBehaviour {

    GameObject Player;
    [SerializeField]
    private AudioSource ItemPickUp;


    private void Start() {
        Player = GameObject.FindGameObjectWithTag("Player");
        ItemPickUp = GameObject.Find("ItemPickUp").GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Player")) {
            ItemPickUp.Play();
            GameManager.instance.PotionNumber++;
            Player.GetComponent<PlayerHealthScript>().SetPotionTextNumber();
            Destroy(gameObject);
        }
    }
}
