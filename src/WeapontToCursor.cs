/*
 * Each frame rotates this object about Z so its up axis points at the mouse cursor's world
 * position.
 */
using UnityEngine;

public class WeapontToCursor : MonoBehaviour
{
    // Update is called once per frame
    
    void Update()
    {
        Vector2 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;

        Quaternion q = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90, Vector3.forward);
        transform.rotation = q;
    }
    
}
