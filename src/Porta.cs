/*
 * Door driven by Receptor pads. Each physics step it opens only when every entry in recptor holds
 * a box, plays the Porta sound through AudioManager whenever that state flips, and sets the signal
 * light's material. It slides porta_1 toward the open point while the player is within 15 units,
 * and back toward the closed point otherwise. It also swaps its first child's material to fade
 * while Move's camera ray hits the door layer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Porta : MonoBehaviour
{
    Transform player;
    public GameObject porta_1;
    public GameObject semafaro;

    public Transform p1_pos_f;
    public Transform p1_pos_a;
    public Material fade;
    public Material normal;

    public Material semafaro_fechado;
    public Material semafaro_aberto;

    public bool controle_porta;

    public GameObject[] recptor;
    private GameObject open_Door;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        controle_porta = false;
    }

    void FixedUpdate()
    {
        alpha();
        int i = 0;
        // Each cont is 0 or 1, so the sum equals the receptor count only when all are filled. With
        // an empty array the count is 0 and the door reads as open.
        for(int x = 0; x < recptor.Length; x++)
        {
            i += recptor[x].GetComponent<Receptor>().cont;
            if(x == recptor.Length - 1 && i != recptor.Length)
            {
                i = 0;
            }
        }
        bool estava_aberta = controle_porta;
        controle_porta = i == recptor.Length;
        if (controle_porta != estava_aberta)
        {
            StartCoroutine(som_porta("Porta"));
        }

        semafaro.GetComponent<MeshRenderer>().material = (controle_porta)?semafaro_aberto:semafaro_fechado;


        // Each step covers 10% of the remaining gap to the target point.
        if (controle_porta && Vector3.Distance(transform.position, player.position) < 15) {

            porta_1.transform.position = Vector3.Lerp(porta_1.transform.position, p1_pos_a.position, 0.1f);
            return;
        }

        porta_1.transform.position = Vector3.Lerp(porta_1.transform.position, p1_pos_f.position, 0.1f);
        
    }

    void alpha()
    {
        gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().material = (Move.atras_porta) ? fade : normal;
    }
   

   IEnumerator som_porta(string name)
    {
        AudioManager.FindObjectOfType<AudioManager>().Play(name);
        Debug.Log("Som Play" + name);
        yield return new WaitForSeconds(1f);
    }


   
}
