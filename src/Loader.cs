/*
 * Turns requests in the static controle into scene transitions: 1 reloads the current scene and 2
 * loads the next build index, each after the Fade_next animator trigger. Box and Move set
 * controle. Update compares it with the last value it saw, so each request starts one coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Loader : MonoBehaviour
{
    public Animator transitions;
    public static int controle;
    public static string name_scene; 
    int iniciado;

    void Start()
    {
        // controle is static and survives scene loads, so it is cleared here. Otherwise the
        // reloaded scene would see the old request and start the transition again.
        controle = 0;
        
    }

    /// <summary>
    /// Update starts the transition's coroutine once, when controle takes a new value.
    /// </summary>
    void Update()
    {
        if (controle == iniciado)
        {
            return;
        }
        iniciado = controle;
        if(controle == 2)
        {
            StartCoroutine(next_scene());
        }else if (controle == 1)
        {
            StartCoroutine(reset_scene());
        }
    }

    public IEnumerator reset_scene()
    {
        // The 0.4 s pause comes before the fade. These waits use scaled time, so they stall while
        // the pause menu holds timeScale at 0.
        yield return new WaitForSeconds(.4f);
        transitions.SetTrigger("Fade_next");
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public IEnumerator next_scene()
    {
        transitions.SetTrigger("Fade_next");
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


}
