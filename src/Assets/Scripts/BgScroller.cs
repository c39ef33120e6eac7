/*
 * Scrolls a background upward in an endless loop: the offset from the start position grows with
 * time and wraps back every tileSizeY units.
 */
using UnityEngine;

public class BgScroller : MonoBehaviour
{
    public float scrollSpeed;
    public float tileSizeY;

    private Vector3 startPosition;
    private Transform bgTransform;

    void Start()
    {
        startPosition = transform.position;
        bgTransform = transform;
    }

    void Update()
    {
        // Mathf.Repeat wraps into [0, tileSizeY); for example, speed 2, tile 10 and time 6 give
        // 12, which wraps to 2.
        float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeY);
        bgTransform.position = startPosition + Vector3.up * newPosition;
    }
}
