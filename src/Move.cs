/*
 * Player controller built on a Rigidbody. FixedUpdate adds extra gravity, eases rotation toward
 * rot, and runs camera-relative driving and the dash only while a box under feet_pos finds ground;
 * more than 0.2 s off the ground counts as a fall. It also selects and carries the nearest Box
 * within 7 units. Other scripts share state through static flags: Hud watches particle_Dash, Porta
 * reads atras_porta, seguir_player gets soltar, and Loader receives restart or next-scene
 * requests.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class Move : MonoBehaviour
{
    public GameObject dash_particle;
    public Renderer esteira;
    private int indice;
    private GameObject[] box;
    private GameObject[] rodas; 

    private GameObject contorno;

    public Transform feet_pos;
    private Rigidbody rb;

    public Quaternion rot;
    Vector3 moveDir;
    public static bool next;
    public static bool inDash;
    public static bool particle_Dash;
    public static bool col_porta;
    public static bool carregando;
    public static bool atras_porta;
    private float dash_time;
    private float time_morte;
    public LayerMask ground;
    public LayerMask porta;

    /// <summary>
    /// Starts far out of reach, so Pegar is ignored until carregar measures the first real
    /// distance.
    /// </summary>
    private float mdis = 500;
    /// <summary>
    /// Gravity multiplier: 2 normally and 7 once a fall starts.
    /// </summary>
    private float force_g = 2;
    private bool encostado_Enemy;
    void Awake()
    {
        box = GameObject.FindGameObjectsWithTag("Box"); 
        rodas = GameObject.FindGameObjectsWithTag("Roda"); 
        contorno = GameObject.FindGameObjectWithTag("Contorno"); 
        moveDir = transform.forward; 
        encostado_Enemy = false;
    }
    void Start()
    {
        next = false;
        moveDir = transform.forward;
        carregando = false;
        rb = GetComponent<Rigidbody>();
        time_morte = 0;
    }

    void Update()
    {
        atras_porta = Ray_Camera();
        // Toggling needs the selected box within 7 units. It is refused while col_porta reports a
        // carried box facing a door.
        if (Input.GetButtonDown("Pegar") && mdis < 7 && !col_porta)
        {
            carregando = !carregando;
        }
        if (Input.GetButtonDown("Dash") && !inDash && inground() && !Hud.noPower)
        {
            
            // The dash exists only in scenes past build index 13. particle_Dash tells Hud to empty
            // the power bar, and dash_time 0.5 sets the dash length.
            if (SceneManager.GetActiveScene().buildIndex > 13)
            {
                Instantiate(dash_particle, transform.position, dash_particle.transform.rotation);
                inDash = true;
                particle_Dash = true;
                dash_time = 0.5f;
            }

        }

        if (next)
        {
            // After the Next trigger the player shrinks by 10% of its remaining scale each frame
            // while being pushed upward.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 0.1f);
            rb.AddForce(Vector3.up, ForceMode.VelocityChange);
        }

    }
    void FixedUpdate()
    {
        carregar();
        Debug.DrawRay(transform.position, transform.forward * 6.5f, Color.red);
        RaycastHit hit;
        // True only while carrying a box with a door-layer collider within 6.5 units ahead.
        col_porta = Physics.Raycast(transform.position, transform.forward, out hit, 6.5f, porta) && carregando;

        rb.AddForce(Physics.gravity * force_g, ForceMode.Acceleration);
        transform.rotation = Quaternion.Lerp(transform.rotation, rot, 0.08f);
        if (inground())
        {
            rb.constraints = RigidbodyConstraints.FreezeRotation;
            simple_Move();
            dash();
            time_morte = 0;
        }
        else
        {
            time_morte += Time.fixedDeltaTime;
        }
        // A fall that is not a level exit frees the camera and raises gravity. It also unfreezes
        // rotation so the body tumbles, and requests a restart.
        if (time_morte > 0.2f && next == false)
        {
            seguir_player.soltar = true;
            force_g = 7;
            rb.constraints = RigidbodyConstraints.None;
            Loader.controle = 1;
        }
    }


    public void simple_Move()
    {
        if (!inDash && inground() && !next && !encostado_Enemy)
        {
            Vector3 Dir_Input = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")).normalized;

            float moveSpeed = 70;
            if (Input.GetButton("Horizontal") || Input.GetButton("Vertical"))
            {
                // Adding the camera's yaw to the input angle makes control camera-relative.
                // Pushing up gives angle 0 and drives where the camera faces; pushing right adds
                // 90 degrees.
                float moveAngle = Mathf.Atan2(Dir_Input.x, Dir_Input.z) * Mathf.Rad2Deg + Camera.main.transform.eulerAngles.y;
                moveDir = Quaternion.Euler(0, moveAngle, 0) * Vector3.forward;
                // Adds 70 × fixed step to the velocity each step, for example 1.4 at a 0.02 step.
                rb.AddForce(moveDir.normalized * moveSpeed * Time.fixedDeltaTime, ForceMode.VelocityChange);
                rot = Quaternion.LookRotation(moveDir);
                Girar_roda();
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1f, 0.9f, 1f), 0.1f);
            }
            else
            {
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.1f);
            }
        }
    }

    public void dash()
    {
        GameObject model = gameObject.transform.GetChild(1).gameObject;
        // dash runs only in grounded steps, so the 0.5 s countdown pauses while in the air.
        inDash = dash_time > 0;

        if (inDash)
        {
            model.transform.localEulerAngles = new Vector3(-20, 0, 0);
            // The dash pushes at 150 per second along the last move direction, against 70 for
            // driving, while the model child is tilted -20 degrees on x.
            rb.AddForce(moveDir * 150 * Time.fixedDeltaTime, ForceMode.VelocityChange);
            dash_time -= Time.fixedDeltaTime;
        }
        else
        {
            model.transform.localEulerAngles = Vector3.zero;

        }
    }

    public void carregar()
    {
        // While dashing, the carried box moves straight to the hold point at child 0. Otherwise it
        // covers 30% of the gap each step.
        float translate_factor = (inDash) ? 1f : 0.3f;

        // Measures horizontal distance only, ignoring height. Needs at least one Box-tagged object
        // in the scene.
        mdis = Mathf.Sqrt(Mathf.Pow(box[indice].transform.position.x - transform.position.x, 2) + Mathf.Pow(box[indice].transform.position.z - transform.position.z, 2));

        contorno.GetComponent<MeshRenderer>().enabled = mdis < 7;

        for (int i = 0; i < box.Length; i++)
        {
            float distancia = Mathf.Sqrt(Mathf.Pow(box[i].transform.position.x - transform.position.x, 2) + Mathf.Pow(box[i].transform.position.z - transform.position.z, 2));
            // A nearer box within 7 units takes over the selection only while nothing is carried.
            // For example, with the selected box at 6 and another at 3, the selection switches to
            // the second.
            if (distancia < mdis && distancia < 7 && !carregando)
            {
                indice = i;
            }
        }
        if (carregando)
        {
            contorno.SetActive(false);
            box[indice].transform.position = Vector3.Lerp(box[indice].transform.position, gameObject.transform.GetChild(0).position, translate_factor);
            box[indice].GetComponent<Rigidbody>().AddForce(Physics.gravity * 0f, ForceMode.Acceleration);
        }
        else
        {
            contorno.SetActive(true);
            contorno.transform.position = box[indice].transform.position;
            // Only the selected box gets this extra fivefold gravity, and the outline follows that
            // box.
            box[indice].GetComponent<Rigidbody>().AddForce(Physics.gravity * 5, ForceMode.Acceleration);
        }
    }


    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(feet_pos.position,new Vector3(1f, 3f, 1f));

    }

    void Girar_roda()
    {
        esteira.material.mainTextureOffset += new Vector2(0, 0.2f) * Time.fixedDeltaTime;

        foreach (GameObject x in rodas)
        {
            x.transform.eulerAngles += new Vector3(0,0, -3);

        }
    }


    void OnTriggerEnter(Collider other)
    {
        

        if (other.gameObject.CompareTag("Next"))
        {
            // Requests the next scene, stops driving and snaps the player onto the trigger for the
            // exit shrink.
            Loader.controle = 2;
            next = true;
            transform.position = other.transform.position;

        }

        if (other.gameObject.CompareTag("Enemy"))
        {
            // Touching an enemy blocks driving for the rest of the scene and requests a restart.
            encostado_Enemy = true;
            Loader.controle = 1;
        }
    }

    public bool inground()
    {
        // Half extents of 0.5, 1.5 and 0.5 make a 1 × 3 × 1 box, the same cube OnDrawGizmos draws.
        return Physics.CheckBox(feet_pos.position, new Vector3(0.5f, 1.5f, 0.5f), Quaternion.identity, ground);
    }
    public bool Ray_Camera()
    {
        RaycastHit hit;
        // Casts 27 units along the camera's view, starting 4 units below the camera, against the
        // door layer only.
        return Physics.Raycast(Camera.main.transform.position - Vector3.up * 4, Camera.main.transform.forward, out hit, 27, porta);
    }
}
