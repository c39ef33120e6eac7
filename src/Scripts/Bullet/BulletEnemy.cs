/*
 * Moves a pooled enemy bullet along its local down axis each physics step, so its spawn rotation
 * sets its direction; zero rotation heads straight down.
 */
using UnityEngine;
using System.Collections;

public class BulletEnemy : Bullet {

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
            trans.Translate(Vector3.down * speed * Time.deltaTime);
        }
    }
}
