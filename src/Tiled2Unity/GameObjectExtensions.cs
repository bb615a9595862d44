/*
 * Extension method that returns the GameObject's existing component of type T, and adds one only
 * when none is found.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component != null)
                return component;

            return gameObject.AddComponent<T>();
        }
    }
}
