/*
 * Provides lazily found singletons for each component type T, and each closed generic type keeps
 * its own static instance. Singleton creates a persistent object when none exists and trims
 * duplicates in Awake. SingletonGame creates an object bound to the scene and does no trimming.
 */
using UnityEngine;

namespace Rooster
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
 
        private static T _instance;
 
        public static T Instance 
        {
            get{
                // Unity's null check is also true for destroyed objects, so a destroyed instance
                // triggers a fresh lookup.
                if(_instance == null)
                {
                    // Find In Scene
                    _instance = (T)FindObjectOfType(typeof(T));
 
                    // Check Duplicate
                    if( FindObjectsOfType(typeof(T)).Length > 1)
                        return _instance;
                    // Reached only when the scene holds zero or one instance; an object is created
                    // only in the zero case.
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) "+ typeof(T).ToString();
 
                        DontDestroyOnLoad(singleton);
                    } 
                }
                return _instance;
            } 
        }
 
        public virtual void Awake()
        {
            T[] singletons = FindObjectsOfType<T>();
            // Only the second object in the array FindObjectsOfType returns is destroyed, so which
            // duplicate goes depends on that order.
            if(singletons.Length > 1)
            {
                // Singleton is not Unique!!!
                // Destroying dupicate
                Destroy(singletons[1].gameObject);
            }
        }
    }
 
    public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;
        public static T Instance 
        {
            get {
                if (_instance == null) {
                    // Find In Scene
                    _instance = (T)FindObjectOfType (typeof(T));
                    
                    // Check Duplicate
                    if (FindObjectsOfType (typeof(T)).Length > 1) {
                        return _instance;
                    }
             
                    if (_instance == null) {
                        GameObject singleton = new GameObject ();
                        _instance = singleton.AddComponent<T> ();
                        singleton.name = "(singleton) " + typeof(T).ToString ();
                    }
                }
                return _instance;
            }
        }
    }
}
