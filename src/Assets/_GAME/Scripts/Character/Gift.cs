/*
 * Defines the bullet power-ups and a pickup that falls at speed while active. When the ship
 * touches it, the pickup returns to the pool and hands its type to the SpaceShip; when it touches
 * the bound, it only returns to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using Rooster;
using UnityEngine;

public enum GiftType
{
    None, Bullet1, Bullet2, Bullet3, Bullet4, Bullet5
}

public class Gift : MonoBehaviour 
{
    public GiftType type;
    public float speed;

    private Transform trans;

    void Awake()
    {
        trans = transform;
    }

    void OnEnable()
    {
        StartCoroutine("StartMove");
    }

    void OnDisable()
    {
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

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Ship"))
        {
            trans.Despawn();

            // The SpaceShip is looked up on the parent of the touching collider, so the ship's
            // trigger collider has to sit on a child object.
            col.transform.parent.GetComponent<SpaceShip>().UpdateBullet(type);
        }
        else if (col.CompareTag("Bound"))
        {
            trans.Despawn();
        }
    }
}
