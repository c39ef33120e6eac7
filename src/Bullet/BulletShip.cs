/*
 * Moves a pooled player bullet along its own local up axis, at speed units per second, once per
 * physics step while it is enabled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BulletShip : Bullet {


    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine("StartMove");
    }
    public override void OnDisable()
    {
        base.OnDisable();
        StopAllCoroutines();
    }
    IEnumerator StartMove()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            trans.Translate(Vector3.up * speed * Time.deltaTime);
        }
    }
}
