/*
 * Applies Opacity as the alpha of the MeshRenderer's _Color through a MaterialPropertyBlock. It
 * runs on Awake and on every Inspector change, also in edit mode. A GameObject without a
 * MeshRenderer is left untouched.
 */
using UnityEngine;

namespace Tiled2Unity
{
    [ExecuteInEditMode]
    public class GPUInstancing : MonoBehaviour
    { 
        [Range(0.0f, 1.0f)]
        public float Opacity = 1.0f;

        void Awake()
        {
            SetPropertyBlock();
        }

        void OnValidate()
        {
            SetPropertyBlock();
        }

        void SetPropertyBlock()
        {
            var renderer = gameObject.GetComponent<MeshRenderer>();

            if (renderer != null)
            {
                // A new block replaces any earlier per-renderer overrides, so afterwards only
                // _Color is overridden.
                var props = new MaterialPropertyBlock();
                props.SetColor("_Color", new Color(1, 1, 1, Opacity));
                renderer.SetPropertyBlock(props);
            }
        }
    }
}
