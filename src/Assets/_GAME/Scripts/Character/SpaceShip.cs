/*
 * Runs the player ship. Update fires a volley every fireRate seconds: the default bullet, plus two
 * side bullets when a gift has set bulletType. Mouse dragging moves the ship toward the pointer,
 * clamped to the box spanned by four marker transforms. A hit through UpdateLife explodes the
 * ship, drops back to the default gun and locks input, and NextLife then glides it back under a
 * shield or hides it on game over. The static stop flag halts firing for every ship at once.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Holoville.HOTween.Path;
using Rooster;
using UnityEngine;

/// <summary>
/// Holds the bullet prefabs for the side guns. SpaceShip reads only elements 0 and 1, so each entry
/// needs at least two.
/// </summary>
[System.Serializable]
public class GunShip
{
    public Bullet[] bullets;
}

public class SpaceShip : MonoBehaviour
{
    private Vector3 offset;
    private Camera cameraMain;
    public tk2dSprite shipSprite;
    private tk2dCamera cmr;
    public float timeMove;

    public Transform left;
    public Transform right;
    public Transform bottom;
    public Transform top;

    public Transform gun1;
    public Transform gun2;
    public Transform gun3;
    public float fireRate = 0.4f;

    public Bullet bulletDefault;
    /// <summary>
    /// Indexed by bulletType 1 to 5, so it needs at least six entries; entry 0 is never read,
    /// because type 0 fires only the default bullet.
    /// </summary>
    public GunShip[] bullets;

    public GameObject protectedObj;

    private Transform trans;
    private float nextTime = 0;
    private int bulletType = 0;
    private GiftType giftType;
    private Vector3 bulletTrans;
    /// <summary>
    /// While true, dragging and further hits are ignored. It is set on a hit and cleared 2.6
    /// seconds later: 1 second before respawn plus 1.6 seconds of shield.
    /// </summary>
    private bool IsProtected;
    /// <summary>
    /// Position captured in Awake; the ship glides back here after each lost life.
    /// </summary>
    private Vector3 currentPos;

    /// <summary>
    /// Static, so it is shared by every ship. It is cleared in Awake and set by the victory screen
    /// to stop all firing.
    /// </summary>
    public static bool stop;

    void Awake()
    {
        trans = transform;
        cmr = GameManager.Instance.cameraGame;
		cameraMain = cmr.GetComponent<Camera>();
        currentPos = trans.position;
        stop = false;
    }

    void Update()
    {
        // Example: with fireRate 0.4, a shot at time 3.0 sets nextTime to 3.4, so the next volley
        // comes on the first frame after 3.4.
        if (Time.time > nextTime && !stop)
        {
            nextTime = Time.time + fireRate;

            if(bulletType != 0)
            {
                PoolUtils.Spawn<Bullet>(bullets[bulletType].bullets[0].transform, gun2.position, Quaternion.identity);
                PoolUtils.Spawn<Bullet>(bullets[bulletType].bullets[1].transform, gun3.position, Quaternion.identity);
            }
                
            PoolUtils.Spawn<Bullet>(bulletDefault.transform, gun1.position, Quaternion.identity);
        }
    }

    void OnMouseDown()
    {
        // Stores the gap between ship and pointer, so dragging keeps that offset instead of
        // snapping the ship under the pointer.
        offset = transform.position - cameraMain.ScreenToWorldPoint(Input.mousePosition);
    }

    void OnMouseDrag()
    {
        if (IsProtected)
            return;

        var cur = cameraMain.ScreenToWorldPoint(Input.mousePosition) + new Vector3(offset.x, offset.y, 0);
            
        cur.z = 0;
            
        // Clamps the target inside the marker box, then eases toward it by timeMove times
        // deltaTime each frame; Lerp caps the factor at 1.
        trans.position = Vector3.Lerp(trans.position, new Vector3(Mathf.Clamp(cur.x, left.position.x, right.position.x), 
                                                                  Mathf.Clamp(cur.y, bottom.position.y, top.position.y)), 
                                      timeMove * Time.deltaTime);
    }

    void OnMouseUp()
    {

    }

    /// <summary>
    /// Maps Bullet1 through Bullet5 to bulletType 1 through 5; None leaves the current type
    /// unchanged.
    /// </summary>
    public void UpdateBullet(GiftType type)
    {
        if(type == GiftType.Bullet1)
        {
            bulletType = 1;
        }
        else if (type == GiftType.Bullet2)
        {
            bulletType = 2;
        }
        else if (type == GiftType.Bullet3)
        {
            bulletType = 3;
        }
        else if (type == GiftType.Bullet4)
        {
            bulletType = 4;
        }
        else if (type == GiftType.Bullet5)
        {
            bulletType = 5;
        }
    }

    /// <summary>
    /// Called on a hit. IsProtected makes repeated hits during the respawn window do nothing, so
    /// only one life is lost per death.
    /// </summary>
    public void UpdateLife()
    {
        if (!IsProtected)
        {
            PoolUtils.Spawn<Explosion>("[Explosion]Dead", trans.position, Quaternion.identity);

            // Moves the ship to (0, -8, 0), the point it glides back from in NextLife.
            trans.position = new Vector3(0, -8, 0);

            IsProtected = true;

            StartCoroutine("NextLife");

            GameManager.Instance.UpdateLife();

            bulletType = 0;

            giftType = GiftType.None;

            SoundManager.Instance.PlaySound("explosion_large_01");
        }
    }

    IEnumerator NextLife()
    {
        // After one second, either hides the ship if the game is over, or shows the shield and
        // moves the ship back over 1.5 seconds. Protection ends at 1.6 seconds, just after the
        // move completes.
        yield return new WaitForSeconds(1);

        if (GameManager.Instance.IsGameOver)
        {
            gameObject.SetActive(false);
        }
        else
        {
            protectedObj.SetActive(true);

            trans.DOMove(currentPos, 1.5f);

            DOTween.Sequence().AppendInterval(1.6f).AppendCallback(() =>
                    {
                        IsProtected = false;

                        protectedObj.SetActive(false);
                    });
        }
    }
}
