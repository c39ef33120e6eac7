/*
 * Defines the bullet kinds and the shared trigger handling: the bounds remove any bullet, player
 * bullets damage enemies, and enemy bullets cost the ship a life. Subclasses supply the movement.
 */
using UnityEngine;
using Rooster;

public enum BulletType
{
    Bullet1, Bullet2, Bullet3, Bullet4
}

public class Bullet : MonoBehaviour {
    public float damage;
    public float speed;
    public BulletType type;
    protected Transform trans;
    private void Awake()
    {
        trans = transform;
    }
    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Bound"))
        {
            // Only enemy bullets leave a touch explosion at the bounds. An enemy bullet that
            // touches an enemy matches no branch and keeps flying.
            if (this is BulletEnemy)
            {
                PoolUtils.Spawn<Explosion>("[Explosion]Touch", trans.position, Quaternion.identity);
            }
            PoolUtils.Despawn(trans);
        }
        else if (col.CompareTag("Enemy") && !(this is BulletEnemy))
        {
            Enemy enm = col.GetComponent<Enemy>();
            enm.UpdateHP(damage);
            PoolUtils.Despawn(trans);
        }
        else if (col.CompareTag("Ship") && (this is BulletEnemy))
        {
            col.transform.parent.GetComponent<SpaceShip>().UpdateLife();
            PoolUtils.Despawn(trans);
        }
    }
}
