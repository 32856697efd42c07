/*
 * A tree that the player knocks over on contact: it falls as a ragdoll, plays the tree sound and
 * is removed five seconds later.
 */
using UnityEngine;
#pragma warning disable
public class Tree : MonoBehaviour
{
    BoxCollider treeCollider;

    void Start()
    {
        treeCollider = GetComponent<BoxCollider>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Disabling the collider first stops a second trigger while the tree is falling.
            treeCollider.enabled = false;
            GetComponent<RagdollPerson>().ActivateRagdoll();
            SoundManager.Instance.tree.Play();
            Destroy(gameObject, 5);
        }
    }
}
