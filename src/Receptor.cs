/*
 * Pad read by Porta: cont becomes 1 while a Box-tagged collider stays in its trigger and 0 when
 * one leaves. Child 1 shows ligado or desligado to match.
 */
using UnityEngine;

public class Receptor : MonoBehaviour
{
    public Material desligado;
    public Material ligado;
    public int cont;
    void Start()
    {
        cont = 0;
    }

    void Update()
    {
        gameObject.transform.GetChild(1).GetComponent<Renderer>().material = (cont > 0) ? ligado : desligado;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Box"))
        {
            cont = 1;
        }
    }
    /// <summary>
    /// With two boxes inside, one leaving sets 0 until the next stay callback sets 1 again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Box"))
        {
            cont = 0;
        }
    }
}
