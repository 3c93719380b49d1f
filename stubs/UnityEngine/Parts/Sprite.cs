// Stand-in for the Unity engine: Sprite, blank art with a name. Not Unity's code.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
    }
}
