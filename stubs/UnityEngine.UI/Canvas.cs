// Stand-in for Unity's UI module (outside library): Canvas, the root of a uGUI hierarchy.
// Nothing is drawn; it is a Behaviour that can be switched on and off.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }
}
