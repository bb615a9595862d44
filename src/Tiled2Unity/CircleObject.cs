/*
 * Empty TmxObject subclass, so its type alone marks a circle shape.
 */
namespace Tiled2Unity
{
    public class CircleObject : TmxObject
    {
    }
}
