using UnityEngine;

namespace Tiled2Unity
{
    /// <summary>
    /// Base of the map object kinds.
    /// </summary>
    public class TmxObject : MonoBehaviour
    {
    }
}
