namespace Analytics
{
    using UnityEngine;

    /// <summary>
    /// Instance finds an existing T in the scene, or creates one on a new GameObject that survives
    /// scene loads.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;
        private static bool s_IsDestroyed;

        public static T Instance
        {
            get
            {
                // Once the game quits this flag stays set, so Instance makes no new object while the
                // rest are destroyed.
                if (s_IsDestroyed)
                {
                    return null;
                }

                // Instance required for the first time, we look for it
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(T)) as T;

                    if (s_Instance == null)
                    {
                        //If not found, Create a new GameObject and attach the singleton to it
                        GameObject obj = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(obj);
                        s_Instance = obj.AddComponent(typeof(T)) as T;
                    }
                }

                return s_Instance;
            }
        }
        
        protected virtual void OnDestroy()
        {
            // We need to kill the instance if the parent gets destroyed; a duplicate leaves it alone
            if (s_Instance == this)
            {
                Destroy(s_Instance);
                s_Instance = null;
            }
        }

        protected virtual void OnApplicationQuit()
        {
            s_IsDestroyed = true;
        }
    }
}
