/*
 * When hitFX is set, each collision spawns a copy of it at the first contact point, and that copy
 * is destroyed three seconds later.
 */
using UnityEngine;

public class CollisionFX : MonoBehaviour
{
    public ParticleSystem hitFX;

    public void OnCollisionEnter(Collision collision)
    {
        if (hitFX != null)
        {
            ParticleSystem hitSparks = (ParticleSystem)Instantiate(hitFX,
                                                          collision.contacts[0].point,
                                                        Quaternion.identity);
            Destroy(hitSparks.gameObject, 3);
        }
    }
}
