/*
 * On each enable, it remembers the current parent, reparents under transformDeParent and scales
 * uniformly to 1.15.
 */
using UnityEngine;

public class BorderTransform : MonoBehaviour {
    public Transform transformDeParent;
    public Transform tempTransform;

    private void OnEnable() {
        tempTransform = transform.parent;
        transform.parent = transformDeParent;
        transform.localScale = Vector3.one * 1.15f;
    }
}
