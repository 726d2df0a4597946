/*
 * Returns to build index 0 when Submit is pressed.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class Menu_Credits : MonoBehaviour
{
    void Update()
    {
        
        if (Input.GetButtonDown("Submit"))
        {
            SceneManager.LoadScene(0);
            
        }

    }
}
