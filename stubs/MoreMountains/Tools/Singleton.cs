// Stand-in for the Corgi Engine's singletons (MoreMountains.Tools): Singleton, PersistentSingleton and
// PersistentHumbleSingleton. Each instance registers itself on Awake; Instance returns the live one or creates one
// on a new GameObject. The persistent ones survive scene loads: PersistentSingleton keeps the first and drops later
// copies, PersistentHumbleSingleton lets a newer one replace the older.
using UnityEngine;

namespace MoreMountains.Tools
{
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            _instance = this as T;
        }
    }

    public class PersistentSingleton<T> : Singleton<T> where T : Component
    {
        protected override void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
                DontDestroyOnLoad(gameObject);
            }
            else if (_instance != this)
            {
                Destroy(gameObject);
            }
        }
    }

    public class PersistentHumbleSingleton<T> : Singleton<T> where T : Component
    {
        protected override void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(_instance.gameObject);
            }
            _instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
    }
}
