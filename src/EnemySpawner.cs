using UnityEngine;

/// <summary>
/// One-shot trigger: when the player enters, it spawns every enemy around child 0 and then removes
/// itself.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    [SerializeField]
    private float Offset = 0.1f;

    public GameObject[] Enemies;

    private Vector3 SpawnPosition;

    // Start is called before the first frame update
    void Start()
    {
        // The spawn point comes from the first child and is cached once.
        SpawnPosition = gameObject.transform.GetChild(0).transform.position;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Spawn();
            // Destroyed right after spawning, so the trigger fires only once.
            Destroy(gameObject);
        }
    }

    void Spawn()
    {
        for (int i = 0; i < Enemies.Length; i++)
        {
            // Each enemy lands within Offset of the spawn point on both axes.
            Vector3 position = SpawnPosition + new Vector3(Random.Range(Offset, -Offset), Random.Range(Offset, -Offset), 0f);
            Instantiate(Enemies[i], position, Quaternion.identity);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(gameObject.transform.GetChild(0).transform.position, Offset);
    }
}
