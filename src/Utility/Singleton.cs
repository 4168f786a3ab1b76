using UnityEngine;

namespace Utility
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// The object of this type in the scene.
        /// </summary>
        public static T Instance => FindObjectOfType<T>();
    }
}
