/*
 * Empty TmxObject subclass, so its type alone marks a rectangle.
 */
namespace Tiled2Unity
{
    public class RectangleObject : TmxObject
    {
    }
}
