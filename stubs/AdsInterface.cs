// Stand-in for the ad SDK's type that Modules.adsInter holds; nothing calls it.
public class AdsInterface
{
}
