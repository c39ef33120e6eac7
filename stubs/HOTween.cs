// Stand-in for HOTween's path component: the points of a path, in world positions.
using UnityEngine;

namespace Holoville.HOTween.Path
{
    public class HOPath : MonoBehaviour
    {
        public Vector3[] Points;
    }
}
