/*
 * Takes Pin-tagged objects that enter its trigger as children and shrinks its grid cells as more
 * of them arrive.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinDetector : MonoBehaviour
{
    GridLayoutGroup grid;
    BoxCollider2D boxCol;

    private void Awake()
    {
        boxCol = GetComponent<BoxCollider2D>();
        grid = GetComponent<GridLayoutGroup>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Pin")
        {
            other.transform.parent = transform;
            // The child collider count includes this object's own collider, so one is subtracted;
            // with one collider per pin, 1 pin gives size 45, 3 give 30 and 5 give 20.
            float count = Mathf.Clamp( GetComponentsInChildren<BoxCollider2D>().Length - 1, 1, 10);
            grid.cellSize = Vector2.one * (count > 4 ? 20 : (count > 1 ? 30 : 45));
        }
    }
}
