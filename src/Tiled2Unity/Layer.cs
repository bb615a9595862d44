using UnityEngine;

namespace Tiled2Unity
{
    /// <summary>
    /// Abstract base for all layer kinds, so only subclasses are attached.
    /// </summary>
    public abstract class Layer : MonoBehaviour
    {
        // The offset in pixels applied to this layer
        public Vector2 Offset;
    }
}
