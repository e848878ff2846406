// Placeholders for libraries the scripts only name: DG.Tweening and Spine.Unity.Modules are imported
// by some files and never called; GoogleMobileAds.Api's types are only declared as fields (no ad is
// shown or asked for).
namespace DG.Tweening
{
    public class DOTween { }
}

namespace Spine.Unity.Modules
{
    public class SkeletonRenderSeparator { }
}

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd { }
    public class AdRequest { }
}
