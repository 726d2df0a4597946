/*
 * Main menu. Vertical presses move indice through the texto entries and Submit opens the chosen
 * entry. Every frame the selected entry is drawn large and blue and the rest smaller and black.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public Text[] texto;
    public int indice;
   

    void Update()
    {
        // GetButtonDown fires once per press, and the sign of the raw axis gives the direction.
        // Negative moves down the list and stops at the last entry.
        if (Input.GetButtonDown("Vertical") && Input.GetAxisRaw("Vertical") < 0)
        {
            if (indice < texto.Length - 1)
            {
                indice++;
            }

        }
        else if (Input.GetButtonDown("Vertical") && Input.GetAxisRaw("Vertical") > 0)
        {
            if (indice > 0)
            {
                indice--;
            }

        }


        if (Input.GetButtonDown("Submit"))
        {
            switch (indice)
            {
                case 0:
                    // Loads the build index stored as Max, the highest level reached, so this
                    // entry resumes from there. For example, Max 7 opens scene 7.
                    SceneManager.LoadScene(PlayerPrefs.GetInt("Max")); break;
                case 1:
                    SceneManager.LoadScene(22); break;
                case 2:
                    SceneManager.LoadScene(23); break;
                case 3:
                    SceneManager.LoadScene(21); break;
                case 4:
                    GameController.Sair(); break;
                default: break;
            }
        }



        for (int i = 0; i < texto.Length; i++)
        {
            if (i == indice)
            {
                texto[i].fontSize = 100;
                texto[i].color = Color.blue;

            }
            else
            {
                texto[i].fontSize = 70;
                texto[i].color = Color.black;
            }
        }
    }
}
