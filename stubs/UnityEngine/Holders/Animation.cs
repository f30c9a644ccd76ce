// Stand-in for Unity's (legacy) Animation: Play animates nothing.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool Play() { return true; }
    }
}
