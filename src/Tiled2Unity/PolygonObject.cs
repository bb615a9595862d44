/*
 * Empty TmxObject subclass, so its type alone marks a polygon.
 */
namespace Tiled2Unity
{
    public class PolygonObject : TmxObject
    {
    }
}
