/*
 * Persistent object that caps rendering at vsync and 60 frames per second in Awake and makes sure
 * the saved key Max is at least 1. Each physics step it stores the highest level build index
 * reached so far, from 1 to 20, under Max and copies it into save_Level. Menu and Menu_Selector
 * read Max to choose which levels to load or unlock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController gameController;
    public int levelAtual;
    public static int save_Level;

    void Awake()
    {
        if (gameController == null)
        {
            gameController = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;

        if (!PlayerPrefs.HasKey("Max"))
        {
            PlayerPrefs.SetInt("Max", 1);
            PlayerPrefs.Save();
        }

        // A stored value below 1 is raised too, so Max stays a level index rather than 0.
        if(PlayerPrefs.GetInt("Max") < 1)
        {
            PlayerPrefs.SetInt("Max", 1);
            PlayerPrefs.Save();
        }

    }

    void Start()
    {
        if(SceneManager.GetActiveScene().buildIndex >= 0)
        {
            Cursor.visible = false;
        }
        
    }

    void Update()
    {
        
    }

    void FixedUpdate()
    {
        levelAtual = SceneManager.GetActiveScene().buildIndex;
        
        // Only level scenes 1 to 20 count, and only an increase is written. For example, Max 3
        // becomes 5 in scene 5, while revisiting scene 2 leaves it at 3.
        if (levelAtual > 0 && levelAtual <= 20 && levelAtual > PlayerPrefs.GetInt("Max"))
        {
            PlayerPrefs.SetInt("Max", levelAtual );
            PlayerPrefs.Save();
        }

        save_Level = PlayerPrefs.GetInt("Max");
    }

   

    public static void Sair()
    {
        Application.Quit();
    }


}
