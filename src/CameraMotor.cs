using UnityEngine;

/// <summary>
/// Dead-zone follow camera: it moves only as far as needed to keep the target within bound_X by
/// bound_Y of its center.
/// </summary>
public class CameraMotor : MonoBehaviour
{
    public Transform lookAt;

    // boundnarys that we can move allong
    public float bound_X = 0.15f;
    public float bound_Y = 0.05f;

    void LateUpdate()
    {
        Vector3 delta = Vector3.zero; // we want to set this back to zero when camera stops

        if (lookAt != null)
        {
            // check if the camera is far away from the target 
            float delta_X = lookAt.position.x - transform.position.x;

            // Example: with bound_X 0.15, if the target is 0.4 to the right, the camera moves 0.25
            // so the target sits on the edge of the box.
            if(delta_X > bound_X || delta_X < -bound_X)
            {   // determin if were right or left of the camera
                if (transform.position.x < lookAt.position.x)
                {
                    delta.x = delta_X - bound_X;
                }
                else
                {
                    delta.x = delta_X + bound_X;
                }
            }

            float delta_Y = lookAt.position.y - transform.position.y;
            // same for vertical
            if (delta_Y > bound_Y || delta_Y < -bound_Y)
            {   // determin if were above or below the camera
                if (transform.position.y < lookAt.position.y)
                {
                    delta.y = delta_Y - bound_Y;
                }
                else
                {
                    delta.y = delta_Y + bound_Y;
                }
            }

            // Z is left unchanged so the camera keeps its depth.
            transform.position += new Vector3(delta.x, delta.y, 0);
        }
    }
}
