/*
 * Drives the boss. On enable it glides to (0, 2, 0) over two seconds, then loops along a randomly
 * chosen boss path and starts a coroutine that fires one of three bullet patterns every 3 to 6
 * seconds. Movement and delayed shots are DOTween tweens and sequences. Disabling the boss kills
 * the tweens on its transform and, through the base class, stops its coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween.Path;
using DG.Tweening;
using Rooster;

public class Boss : Enemy {

    Vector3 posBegin;
    Vector3 posBullet;
    Vector3[] paths = new Vector3[3];
    public override void OnEnable() {
        base.OnEnable();
        posBegin.x = 0;
        posBegin.y = 2;
        trans.DOMove(posBegin, 2).OnComplete(() => {
            Move();
        });
    }
    public override void OnDisable() {
        base.OnDisable();
        DOTween.Kill(trans);
    }
    public void Move() { 
        if (!gameObject.activeSelf)
            return;
        HOPath path = SpawnerManager.Instance.pathBoss[Random.Range(0, SpawnerManager.Instance.pathBoss.Count)];
        // The 40-second path runs back and forth forever (-1 loops, Yoyo), so its OnComplete never
        // fires.
        trans.DOPath(path.Points, 40, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green ).SetLoops(-1, LoopType.Yoyo).OnComplete(() => { });
        StartCoroutine("StartFire");
    }
    IEnumerator StartFire() {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(3, 7));
            Fire();
        }
    }
    public void Fire() {
        if (!gameObject.activeSelf)
            return;
        int rd = Random.Range(0, 3);
        switch (rd)
        {
            case 0:
                // Each iteration schedules a ring of 10 bullets at 36-degree steps (0, 36 … 324),
                // spaced 0.5 s apart by i.
                for (int i = 0; i < Random.Range(3, 5); i++)
                {
                    DOTween.Sequence().AppendInterval(i * 0.5f).AppendCallback(() =>
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            posBullet.x = 0;
                            posBullet.y = 0;
                            posBullet.z = j * 36;
                            PoolUtils.Spawn<Bullet>("[Bullet]enm_1", trans.position, Quaternion.Euler(posBullet));
                        }
                    });
                }
                break;
            case 1:
                // Schedules single bullets 0.2 s apart, each tilted by a random angle between -20
                // and 20 degrees.
                for (int i = 0; i < Random.Range(7,15); i++)
                {
                    DOTween.Sequence().AppendInterval(i * 0.2f).AppendCallback(() =>
                    {
                        posBullet.x = 0;
                        posBullet.y = 0;
                        posBullet.z = Random.Range(-20f,20f);
                        PoolUtils.Spawn<Bullet>("[Bullet]enm_1", trans.position, Quaternion.Euler(posBullet));
                    });
                }
                break;
            case 2:
                    for (int i = 0; i < Random.Range(7, 15); i++)
                {
                    DOTween.Sequence().AppendInterval(i * 0.2f).AppendCallback(() =>
                    {
                        // Spawns enm_2 bullets, unrotated, at random points within one unit of the
                        // boss in x and y. The position is read when each callback runs, so the
                        // shots follow the moving boss.
                        posBullet.x = trans.position.x + Random.Range(-1f, 1f);
                        posBullet.y = trans.position.y + Random.Range(-1f, 1f);
                        posBullet.z = 0;
                        PoolUtils.Spawn<Bullet>("[Bullet]enm_2", posBullet, Quaternion.identity);
                    });
                }
                break;
            default:
                break;
        }
    }
}
