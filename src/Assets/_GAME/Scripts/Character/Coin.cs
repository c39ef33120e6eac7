/*
 * Moves a pooled coin downward while it is active. Touching the ship adds numberCoin to the game
 * manager and returns the coin to the pool, and touching the bound only returns it.
 */
using System.Collections;
using System.Collections.Generic;
using Rooster;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public int numberCoin;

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
        // Ending the loop here lets OnEnable start a fresh one when the object is enabled again.
        StopAllCoroutines();
    }

    IEnumerator StartMove()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();

            // Moves 4 units per second, one step after each physics tick, until the object is
            // disabled.
            trans.Translate(Vector3.down * 4 * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {   
        if (col.CompareTag("Ship"))
        {
            GameManager.Instance.UpdateCoin(numberCoin);

            trans.Despawn();
        }
        else if (col.CompareTag("Bound"))
        {
            trans.Despawn();
        }
    }
}
