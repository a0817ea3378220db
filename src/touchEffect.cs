/*
 * On each primary click or touch, spawns a copy of obj at the world point under the pointer and
 * destroys it after two seconds.
 */
using UnityEngine;

public class touchEffect : MonoBehaviour
{

    public GameObject obj;

    Camera cam;

    private void Awake()
    {
        cam = Camera.main;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 touch = cam.ScreenToWorldPoint(Input.mousePosition);
            // The depth is set to 10 no matter what depth the conversion returns.
            touch.z = 10f;
            GameObject go = Instantiate(obj, touch, Quaternion.identity);
            Destroy(go, 2f);
        }

    }
}
