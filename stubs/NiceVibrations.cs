// Stand-in for the haptics plug-in MoreMountains.NiceVibrations: a haptic prints what it would play.
namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Failure }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type, bool defaultToRegularVibrate = false) => System.Console.WriteLine("≋ haptic " + type);
    }
}
