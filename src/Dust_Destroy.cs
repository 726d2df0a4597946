/*
 * Shrinks the object evenly by scale_dust each physics step and destroys it once its x scale falls
 * below stop.
 */
using UnityEngine;

public class Dust_Destroy : MonoBehaviour
{
    public float scale_dust;
    public float stop;
    void FixedUpdate()
    {
        transform.localScale -= new Vector3(scale_dust, scale_dust,scale_dust);
        if (transform.localScale.x < stop)
        {
            Destroy(gameObject);
        }
    }
}
