/*
 * Makes every Rigidbody on this object and its descendants non-kinematic, handing them to physics.
 */
using UnityEngine;

public class RagdollPerson : MonoBehaviour
{
    public void ActivateRagdoll()
    {
        foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>())
        {
            body.isKinematic = false;
        }
    }
}
