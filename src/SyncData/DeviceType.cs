/*
 * Enum of two device platforms, Android and iOS.
 */
namespace SyncData
{
    public enum DeviceType
    {
        Android,
        IOS
    }
}
