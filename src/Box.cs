/*
 * Requests a scene restart through Loader once this box is more than 15 units above or below the
 * player.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
    Transform player;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    void Update()
    {
        if(Mathf.Abs(transform.position.y - player.position.y) > 15)
        {
            Loader.controle = 1;
        }
    }
   
}
