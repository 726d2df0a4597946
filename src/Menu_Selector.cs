/*
 * Level-select grid over the icone array. Start reveals the icons below the saved Max and mudar
 * moves indice through a grid eight wide. Submit loads the level for an unlocked icon, or returns
 * to build index 0 from icon 20, and every frame the selected icon is scaled up and outlined.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu_Selector : MonoBehaviour
{
    public GameObject[] icone;

    public int indice;

    void Start()
    {
        for (int i = 0; i < icone.Length; i++)
        {
            // Icon i stands for build index i + 1. With Max 3, icons 0 to 2 switch child 0 on and
            // child 1 off.
            if (i < PlayerPrefs.GetInt("Max"))
            {
                icone[i].transform.GetChild(0).gameObject.SetActive(true);
                icone[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {

        mudar();

        if (Input.GetButtonDown("Submit"))
        {
            // Only icons below Max load a level. For example, indice 4 loads scene 5 once Max is
            // at least 5.
            if (indice < PlayerPrefs.GetInt("Max"))
            {
                SceneManager.LoadScene(indice + 1);
            }

            if (indice == 20)
            {
                SceneManager.LoadScene(0);
            }
        }


        for (int i = 0; i < icone.Length; i++)
        {
            if (i == indice)
            {
                icone[i].transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
                icone[i].GetComponent<Outline>().enabled = true;

            }
            else
            {
                icone[i].transform.localScale = Vector3.one;
                icone[i].GetComponent<Outline>().enabled = false;
                
            }
        }

    }
    void mudar()
    {
        if (Input.GetButtonDown("Vertical") && Input.GetAxisRaw("Vertical") < 0)
        {
            // Down jumps one row of eight, and only from indices 0 to 12, so indice never passes
            // 20. For example, 9 becomes 17, while 13 stays put.
            if (indice < 13)
            {
                indice += 8;
            }

        }
        else if (Input.GetButtonDown("Vertical") && Input.GetAxisRaw("Vertical") > 0)
        {
            if (indice > 7)
            {
                indice -= 8;
            }

        }

        if (Input.GetButtonDown("Horizontal") && Input.GetAxisRaw("Horizontal") < 0)
        {

            // Left and right step within 0 to 20 and carry over into the next or previous row
            // instead of stopping at a row's end.
            if (indice < 21 && indice > 0)
            {
                indice--;
            }

        }
        else if (Input.GetButtonDown("Horizontal") && Input.GetAxisRaw("Horizontal") > 0)
        {
            if (indice >= 0 && indice < 20)
            {
                indice++;
            }

        }

    }

}
