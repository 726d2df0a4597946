/*
 * Pause menu toggled by the Pause button. While open it holds timeScale at 0 and shows menu_pause,
 * and the arrow keys choose between two entries. Return on the first entry resumes, Return on the
 * second loads build index 0, and the entries are restyled every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu_Pause : MonoBehaviour
{
    public Text[] texto;
    public int indice;
    public bool ativar_Menu;

    public GameObject menu_pause;

    void Update()
    {
        if (Input.GetButtonDown("Pause"))
        {
            ativar_Menu = !ativar_Menu;
        }

        // This is written every frame, so the open flag alone decides the time scale. Closing
        // through either the button or the first entry resumes at 1.
        Time.timeScale = (ativar_Menu) ? 0 : 1;

        menu_pause.SetActive(ativar_Menu);


        // indice stays at 0 or 1 and moves only while the menu is open.
        if (Input.GetKeyDown(KeyCode.DownArrow) && indice < 1 && ativar_Menu == true)
        {
            indice++;

        }
        if (Input.GetKeyDown(KeyCode.UpArrow) && indice > 0 && ativar_Menu == true)
        {
            indice--;

        }

        if (Input.GetKeyDown(KeyCode.Return) && ativar_Menu == true)
        {
            switch (indice)
            {
                case 0:
                    ativar_Menu = false; break;
                case 1:
                    SceneManager.LoadScene(0); break;

            default: break;
            }
        }



        for (int i = 0; i < texto.Length; i++)
        {
            if (i == indice)
            {
                texto[i].fontSize = 120;
                texto[i].color = Color.white;

            }
            else
            {
                texto[i].fontSize = 100;
                texto[i].color = Color.gray;
            }
        }
    }
}
