/*
 * Steers an enemy toward target on the NavMesh every frame. It animates the tracks by scrolling
 * the esteira texture and turning each wheel object under this enemy.
 */
using UnityEngine;
using UnityEngine.AI;

public class Ia_Enemy : MonoBehaviour
{
    NavMeshAgent agent;
    public Transform target;
    public Renderer esteira;

    GameObject[] rodas;
    void Awake()
    {

        // Collects this enemy's own wheels tagged Roda_Enemy.
        rodas = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Roda_Enemy"), x => x.transform.IsChildOf(transform));

    }
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        agent.destination = target.position;
        // Speed is tied to the fixed step. For example, 570 × 0.02 gives 11.4.
        agent.speed = 570 * Time.fixedDeltaTime;
        Girar_roda();
    }

    void Girar_roda()
    {
        esteira.material.mainTextureOffset += new Vector2(0, 0.1f) * Time.fixedDeltaTime;
        foreach (GameObject x in rodas)
        {
            
            // Each Update call adds -3 degrees to the wheel's world z angle, so the spin per
            // second follows the frame rate.
            x.transform.eulerAngles += new Vector3(0, 0, -3);

        }
    }

}
