/*
 * Trail object that eases toward the player on the ground plane at 30% per physics step while
 * keeping its own height, and copies the player's rotation. Each decal shows only while its check
 * point overlaps the ground layer.
 */
using UnityEngine;

public class Rastro : MonoBehaviour
{
    public Transform player;
    public Transform check_D;
    public Transform check_E;
    public GameObject decal_e;
    public GameObject decal_d;
    public LayerMask ground;
    void FixedUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, new Vector3(player.position.x, transform.position.y, player.position.z), 0.3f);
        transform.eulerAngles = player.transform.eulerAngles;

        decal_d.GetComponent<MeshRenderer>().enabled = inground(1);
        decal_e.GetComponent<MeshRenderer>().enabled = inground(2);
    }

    /// <summary>
    /// 1 tests check_D and 2 tests check_E, each with a 1-unit cube. Any other value returns false.
    /// </summary>
    public bool inground(int check)
    {
        if (check == 1)
        {
            return Physics.CheckBox(check_D.position, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity, ground);
        }
        else if (check == 2)
        {
            return Physics.CheckBox(check_E.position, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity, ground);
        }
        return false;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // DrawCube takes full size, twice the half extents that CheckBox tests.
        Gizmos.DrawCube(check_D.position, Vector3.one);
        Gizmos.DrawCube(check_E.position, Vector3.one);
    }
}
