/*
 * Hides and disables the spike tilemap, then on Player contact spawns the boss, turns the spikes
 * on and removes this trigger.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class StartBossFight : MonoBehaviour
{
    public GameObject Boss;
    public GameObject Spikes;
    Vector3 SpawnPos;
    // Start is called before the first frame update
    void Start()
    {
        Spikes.GetComponent<TilemapRenderer>().enabled = false;
        Spikes.GetComponent<TilemapCollider2D>().enabled = false;
        // Read once here, so later moves of the child do not change the boss spawn point.
        SpawnPos = gameObject.transform.GetChild(0).transform.position;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Spawn();
            Spikes.GetComponent<TilemapRenderer>().enabled = true;
            Spikes.GetComponent<TilemapCollider2D>().enabled = true;
            Destroy(gameObject);
        }
    }

    void Spawn()
    {
        Instantiate(Boss, SpawnPos, Quaternion.identity);
    }
}
