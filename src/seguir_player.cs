/*
 * Camera rig that eases 5% toward the player each physics step until Move's fall sets soltar.
 * Cam_e and Cam_d turn it around the world up axis.
 */
using UnityEngine;

public class seguir_player : MonoBehaviour
{
    public Transform player;
    public LayerMask porta_layer;
    public static bool soltar;
    float dir;

    void Start()
    {
        soltar = false;
    }
    void FixedUpdate()
    {
        if (!soltar)
        {
            transform.position = Vector3.Lerp(transform.position, player.position, 0.05f );
        }

        if (Input.GetButton("Cam_e"))
        {
            dir = 1;
        }
        else if (Input.GetButton("Cam_d"))
        {
            dir = -1;
        }
        else
        {
            dir = 0;
        }
        
        // Inside FixedUpdate deltaTime returns the fixed step, so holding a button for one second
        // turns the rig 100 degrees.
        transform.eulerAngles += (dir)*Vector3.up * 100 * Time.deltaTime;
    }
}
