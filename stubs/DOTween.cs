// Stand-in for DOTween: src/ only names the namespace and calls nothing in it.
namespace DG.Tweening
{
    public static class DOTween { }
}
