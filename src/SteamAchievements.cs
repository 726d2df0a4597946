/*
 * Unlocks Steam achievements from the saved level value. A single persistent instance checks
 * GameController.save_Level every frame and maps certain values to achievement names.
 * Desbloquear_Conquista then sets and stores each achievement with Steam.
 */
using UnityEngine;
using Steamworks;

public class SteamAchievements : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy their own GameObject.
    /// </summary>
    public static SteamAchievements steamAchievements;

    void Awake()
    {
        if (steamAchievements == null)
        {
            steamAchievements = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // Keeps the object alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        // Funcao para inicializar a steam
        if (SteamManager.Initialized)
        {

        }
    }

    public void Desbloquear_Conquista(string name)
    {
        // Without an initialized Steam client, stats are left untouched.
        if (!SteamManager.Initialized)
        {
            return;
        }
        SteamUserStats.SetAchievement(name);
        // StoreStats sends the achievement set just above to Steam.
        SteamUserStats.StoreStats();
    }

    // Update is called once per frame
    void Update()
    {
        // While save_Level stays at a listed value, the same achievement is set and stored again
        // every frame. Other values unlock nothing.
        switch (GameController.save_Level)
        {
            case 1:
                Desbloquear_Conquista("wellcome");
                break;
            case 2:
                Desbloquear_Conquista("firstLevel");
                break;
            case 10:
                Desbloquear_Conquista("autumn");
                break;
            case 11:
                Desbloquear_Conquista("metade");
                break;
            case 15:
                Desbloquear_Conquista("winter");
                break;
            case 16:
                Desbloquear_Conquista("enemy");
                break;
            case 20:
                // Level 20 unlocks "pro" only when Loader.controle equals 2.
                if (Loader.controle == 2)
                {
                    Desbloquear_Conquista("pro");
                }
                break;
                
        }       
    }
}
