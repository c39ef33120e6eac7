/*
 * Controls an ordinary pooled enemy: it enters along a path to a resting point, dives at the
 * player's ship on an attack run, fires one of four bullet patterns, takes damage and drops a gift
 * or coin when it dies. State is reset in OnEnable because objects are reused from the pool.
 * EnemyMove records endPoint, and Attack later returns the enemy there, so EnemyMove is expected
 * to be called first. Callers learn that an attack run has ended by polling IsEndAttack or by
 * passing a callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween.Path;
using Rooster;
using DG.Tweening;

public class Enemy : MonoBehaviour {

    public int id;
    public float hp;
    public float speed;
    public BulletType bulletType;
    public bool haveGift = false;
    private Vector3 endPoint;
    private Vector3 pointBack;
    /// <summary>
    /// Current health, refilled from hp each time the object is enabled and reduced by UpdateHP.
    /// </summary>
    public float HPPool { get; set; }
    public bool IsEndAttack { get; set; }
    private Tweener tween;
    private Vector3 angleBullet;
    protected Transform trans;
    private Vector3[] vPath = new Vector3[2];
    private void Awake()
    {
        trans = transform;
    }
    public virtual void OnEnable()
    {
        HPPool = hp;
        IsEndAttack = false;
    }

    public virtual void OnDisable()
    {
        DOTween.Kill(trans);
        StopAllCoroutines();
    }

    public void EnemyMove(HOPath path, Vector3 endPoint)
    {
        this.endPoint = endPoint;

        trans.DOPath(path.Points, 3.5f, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green).SetEase(Ease.Linear)
            .OnWaypointChange((way) => {
                // The fire check happens at the middle waypoint. With 7 points, 7 / 2 is 3 in
                // integer math, and Random.Range(0, 10) above 3 gives a 6-in-10 chance to fire.
                if (way == Mathf.RoundToInt(path.Points.Length / 2))
                {
                    int rd = Random.Range(0, 10);
                    if (rd > 3)
                    {
                        Fire();
                    }
                }
            }).OnComplete(() => {
                // After the entry path, the enemy takes a one-second leg from its current position
                // to endPoint.
                vPath[0] = transform.position;
                vPath[1] = endPoint;
                trans.DOPath(vPath, 1f, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green).SetEase(Ease.Linear).OnComplete(() => {
                
                });
            });
    }

    public void Attack(HOPath pathFly)
    {
        Attack(pathFly, null);
    }
    public void Attack(HOPath pathFly, System.Action callback)
    {
        IsEndAttack = false;
        StartCoroutine(EnemyAttack(pathFly, callback));
    }
    /// <summary>
    /// After a one-second pause, builds the attack route in this order: current position, the fly
    /// path's origin, its points, the ship's position at this moment, and a random exit point.
    /// </summary>
    IEnumerator EnemyAttack(HOPath pathFly, System.Action callback)
    {
        yield return new WaitForSeconds(1);
        List<Vector3> vList = new List<Vector3>();
        vList.Add(trans.position);
        vList.Add(pathFly.transform.position);
        vList.AddRange(pathFly.Points);
        vList.Add(SpawnerManager.Instance.ship.transform.position);
        vList.Add(SpawnerManager.Instance.pathEnds[Random.Range(0,SpawnerManager.Instance.pathEnds.Count)].position);
        // speed is passed as the tween duration in seconds, so a larger value makes the run
        // slower.
        tween = trans.DOPath(vList.ToArray(), speed, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.cyan).SetEase(Ease.Linear)
            .OnWaypointChange((way) => {
                // Integer division picks the firing waypoint. With 4 fly points the list holds 8
                // entries, 8 / 6 is 1, so the enemy fires on reaching the fly path's origin.
                if (way == Mathf.RoundToInt(vList.Count / 6))
                {
                    Fire();
                }
            }).OnComplete(() =>
            {
                // Snaps the enemy to y = 6 at its current x, then returns it to endPoint over one
                // second; only after that is IsEndAttack set and the callback run.
                pointBack.x = trans.position.x;
                pointBack.y = 6;
                trans.position = pointBack;
                vPath[0] = pointBack;
                vPath[1] = endPoint;
                trans.DOPath(vPath, 1f, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.cyan).SetEase(Ease.Linear).OnComplete(() => {
                    IsEndAttack = true;
                    if (callback != null) callback();
                });
            });
    }

    public void UpdateHP(float damage)
    {
        // Every hit spawns a touch explosion. Once HPPool reaches zero or below, the enemy drops
        // one random gift prefab if haveGift is set and a coin otherwise, then explodes, stops its
        // tweens and returns to the pool.
        HPPool -= damage;
        PoolUtils.Spawn<Explosion>("[Explosion]Touch", trans.position, Quaternion.identity);
        if (HPPool <= 0)
        {
            if (haveGift)
            {
                Gift gift = SpawnerManager.Instance.giftList[Random.Range(0, SpawnerManager.Instance.giftList.Count)];
                PoolUtils.Spawn<Gift>(gift.transform, trans.position, Quaternion.identity);
            }
            else
            {
                PoolUtils.Spawn<Coin>("Coin", trans.position, Quaternion.identity);
            }
            PoolUtils.Spawn<Explosion>("[Explosion]Enemy", trans.position, Quaternion.identity);
            DOTween.Kill(trans);
            PoolUtils.Despawn(trans);
            SoundManager.Instance.PlaySound("unit_soldier_death_03");
            SoundManager.Instance.PlaySound("explosion_large_01");
        }
    }

    public void Fire()
    {
        // Random.Range with int arguments excludes the maximum, so this always yields enm_1.
        string bullet = "[Bullet]enm_" + Random.Range(1, 2);
        if (bulletType == BulletType.Bullet2)
        {
            for (int i = 0; i < 10; i++)
            {
                angleBullet.x = 0;
                angleBullet.y = 0;
                angleBullet.z = i * 36;
                PoolUtils.Spawn<Bullet>(bullet, trans.position, Quaternion.Euler(angleBullet));
            }
        }
        else if (bulletType == BulletType.Bullet1)
        {
            angleBullet.x = 0;
            angleBullet.y = 0;
            // One bullet tilted by a random angle between -35 and 35 degrees.
            angleBullet.z = Random.Range(-35f,35f);
            PoolUtils.Spawn<Bullet>(bullet, trans.position, Quaternion.Euler(angleBullet));
        }
        else if (bulletType == BulletType.Bullet3)
        {
            for (int i = 0; i < 4; i++)
            {
                // Integer arguments give whole-degree angles from -20 to 19.
                PoolUtils.Spawn<Bullet>(bullet, trans.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(-20, 20))));
            }
        } 
        else if (bulletType == BulletType.Bullet4)
        {
            for (int i = 0; i < 4; i++)
            {
                angleBullet.x = 0;
                angleBullet.y = 0;
                angleBullet.z = 0;
                Vector3 angle = angleBullet;
                // The delays are i + 0.1, which gives 0.1, 1.1, 2.1 and 3.1 seconds. Each closure
                // captures its own per-iteration copy of the angle, so later loops that change
                // angleBullet do not affect earlier shots.
                DOTween.Sequence().AppendInterval(i + 0.1f).AppendCallback(() =>
                {
                    PoolUtils.Spawn<Bullet>(bullet, trans.position, Quaternion.Euler(angle));
                });
            }
            for (int i = 0; i < 4; i++)
            {
                angleBullet.x = 0;
                angleBullet.y = 0;
                angleBullet.z = 90;
                Vector3 angle = angleBullet;
                DOTween.Sequence().AppendInterval(i + 0.1f).AppendCallback(() =>
                {
                    PoolUtils.Spawn<Bullet>(bullet, trans.position, Quaternion.Euler(angle));
                });
            }
            for (int i = 0; i < 4; i++)
            {
                angleBullet.x = 0;
                angleBullet.y = 0;
                angleBullet.z = -90;
                Vector3 angle = angleBullet;
                DOTween.Sequence().AppendInterval(i + 0.1f).AppendCallback(() =>
                {
                    PoolUtils.Spawn<Bullet>(bullet, trans.position, Quaternion.Euler(angle));
                });
            }
            for (int i = 0; i < 4; i++)
            {
                angleBullet.x = 0;
                angleBullet.y = 0;
                angleBullet.z = -90;
                Vector3 angle = angleBullet;
                DOTween.Sequence().AppendInterval(i + 0.1f).AppendCallback(() =>
                {
                    PoolUtils.Spawn<Bullet>(bullet, trans.position, Quaternion.Euler(angle));
                });
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Ship"))
        {
            // Touching the ship costs the player a life through the SpaceShip component on the
            // collider's parent; the enemy itself is left unchanged.
            col.transform.parent.GetComponent<SpaceShip>().UpdateLife();
        }
    }
}
