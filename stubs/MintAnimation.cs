// Stand-in for the MintAnimation plug-in: a behaviour switched by enabled; its animation is art.
namespace MintAnimation
{
    public class MintAnimationComponent : UnityEngine.Behaviour { }
}
