using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dash power bar; fill recharges at 0.22 per second, so an empty bar refills in about 4.5 seconds.
/// </summary>
public class Hud : MonoBehaviour
{
    public static bool noPower;
    public Image image;
    void Start()
    {
    
        image = GameObject.FindGameObjectWithTag("Power").GetComponent<Image>();
    }

    void Update()
    {
        // Move dashes only with the bar above 0.98; the bar empties half a second after a dash
        // starts, matching the dash length.
        if (Move.particle_Dash)
        {
            Move.particle_Dash = false;
            StartCoroutine("nop");

        }
       
        // Read before refilling, so noPower reflects the last frame's fill.
        noPower = GetComponent<Image>().fillAmount < 0.98f;
        GetComponent<Image>().fillAmount += Time.deltaTime * 0.22f;
        image.color = (!noPower)?Color.white:Color.gray;
    }

    public IEnumerator nop()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<Image>().fillAmount = 0;
    }

}
