// Stand-in for HOTween (Holoville): the game only initialises it and makes no HOTween tween, so there is nothing to set up.
namespace Holoville.HOTween
{
    public class HOTween
    {
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
        {
        }
    }
}
