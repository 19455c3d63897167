/*
 * Starts the linked wall column's descent when the player enters this trigger. It draws a red wire
 * box sized by the wall's scale multiplied, axis by axis, by this object's scale.
 */
using UnityEngine;

public class MovingWallTrigger : MonoBehaviour
{
    public MovingWallColumn wall;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            wall.MoveDown();
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        var wsize = wall.transform.localScale;
        var size = transform.localScale;

        Gizmos.DrawWireCube(transform.position, new Vector3(wsize.x * size.x, wsize.y * size.y, wsize.z * size.z));
    }
}
