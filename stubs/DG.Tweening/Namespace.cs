// Stand-in for the DOTween namespace, which the game imports but does not use.
namespace DG.Tweening
{
    internal static class Namespace { }
}
