/*
 * Empty TmxObject subclass, so its type alone marks a polyline.
 */
namespace Tiled2Unity
{
    public class PolylineObject : TmxObject
    {
    }
}
