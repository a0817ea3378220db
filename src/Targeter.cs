/*
 * Moves toward target by a fixed step each frame and fires the coinInserted trigger on any Chest
 * it touches.
 */
using UnityEngine;

public class Targeter : MonoBehaviour
{

    [HideInInspector]
    public Transform target;
    public float speed;

    private void Update()
    {
        // speed is a distance per frame, not per second, because it is not scaled by deltaTime.
        transform.position = Vector2.MoveTowards(transform.position, target.position, speed);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Chest")
        {
            other.GetComponent<Animator>().SetTrigger("coinInserted");
        }
    }

}
