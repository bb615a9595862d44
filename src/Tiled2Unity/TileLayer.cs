/*
 * Empty Layer subclass; it carries only the inherited pixel Offset.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TileLayer : Layer
    {
        
    }
}
