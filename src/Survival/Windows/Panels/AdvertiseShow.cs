/*
 * A single settable flag; the installer binds one shared instance.
 */
namespace Survival.Windows.Panels
{
    public class AdvertiseShow
    {
        public bool IsAdvertiseShowNow { get; set; }
    }
}
