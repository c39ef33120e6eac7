/*
 * Returns a pooled explosion effect to the pool timeDestroy seconds after it is enabled; disabling
 * it early cancels the pending despawn.
 */
using UnityEngine;
using System.Collections;
using Rooster;

public class Explosion : MonoBehaviour {

    public float timeDestroy;
    Transform trans;
    private void Awake()
    {
        trans = transform;
    }
    void OnEnable()
    {
        StartCoroutine("DestroyExplosion");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator DestroyExplosion()
    {
        yield return new WaitForSeconds(timeDestroy);
        PoolUtils.Despawn(trans);
    }
}
