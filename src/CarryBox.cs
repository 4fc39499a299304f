/*
 * Records the parent at Start and destroys this object once that parent is gone.
 */
using UnityEngine;

public class CarryBox : MonoBehaviour
{
    [Header("Debug (Readonly")]

    public Transform originalParent;

    void Start()
    {
        originalParent = transform.parent;
    }

    void Update()
    {
        // Unity's overloaded null check is also true for a parent that has been destroyed.
        if (originalParent == null)
        {
            DestroyImmediate(gameObject);
            return;
        }

        if (rigidbody != null)
            if (!rigidbody.isKinematic)
            {
            }
    }
}
