/*
 * Chest that pays out moneyInChest coins once, when the Player enters its trigger. It adds the
 * coins to GameManager, refreshes both coin labels, spawns a floating "+N" text prefab at the
 * chest, swaps to the opened sprite and destroys its first child. Start also syncs the pause-menu
 * coin label when the scene loads.
 */
using UnityEngine;
using TMPro; 

public class OpenChest : MonoBehaviour {
    
    public Sprite chest_Opened;
    public GameObject moneyTextAnim;

    public TextMeshProUGUI coinsText;
    public TextMeshProUGUI coinsTextPauseMenu;
    public int moneyInChest;

    private bool isOpen;

    private void Start() {
        isOpen = false;
        coinsText = GameObject.Find("CoinsText").gameObject.GetComponent<TextMeshProUGUI>();
        coinsTextPauseMenu = GameObject.Find("CoinsTextPauseMenu").gameObject.GetComponent<TextMeshProUGUI>();
        coinsTextPauseMenu.SetText("Coins: " + GameManager.instance.Coins.ToString());

    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Player") && isOpen == false) {
            // The text is set on the prefab itself before Instantiate, so the spawned copy carries
            // the amount.
            moneyTextAnim.GetComponentInChildren<TextMeshPro>().SetText("+" + moneyInChest.ToString());

            GameManager.instance.Coins += moneyInChest;
            coinsText.SetText("Coins: " + GameManager.instance.Coins.ToString());
            coinsTextPauseMenu.SetText("Coins: " + GameManager.instance.Coins.ToString());

            
            Instantiate(moneyTextAnim, this.transform.position, Quaternion.identity); 
            gameObject.GetComponent<SpriteRenderer>().sprite = chest_Opened;
            isOpen = true;

            Destroy(gameObject.transform.GetChild(0).gameObject);
        }
    }
}
