/*
 * Empty Layer subclass; it carries only the inherited pixel Offset.
 */
namespace Tiled2Unity
{
    public class GroupLayer : Layer
    {
    }
}
