/*
 * Encodes NT-era releases as major times ten plus minor, so 5.1 gives 51. Win10 is 100 and
 * OtherFuture is int.MaxValue, so ordering by value follows release order. Each server alias
 * shares the value of its client version, and Undefined is -2.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum WindowsVersion
    {
        Other = -1,
        Unknown = 0,

        WinNT = 40,
        Win2000 = 50,
        WinXP = 51,
        Win2003 = 52,
        WinVista = 60,
        Win7 = 61,
        Win8 = 62,
        Win8_1 = 63,
        Win10 = 100,

        OtherFuture = int.MaxValue,

        // The server names of the same versions, as Utils.GetWindowsVersion uses them.
        WinXp = WinXP,
        Win2008 = WinVista,
        Win2008R2 = Win7,
        Win2012 = Win8,
        Win2012R2 = Win8_1,
        Win2016AndUp = Win10,
        Vista = WinVista,
        Undefined = -2
    }
}
