// Stand-in for the obfuscator's string helper that Ralvorix.Service.Utilities calls as StringTable.Get(id) and
// StringTable.agj(id) (hidden strings in BaseClasses/Monitor, BaseClasses/ScanThread,
// BooleanExtensions, Zipping/ZippingUtils). It decodes nothing: each call returns a marker
// naming the id.
public static class StringTable
{
    public static string Get(int id)
    {
        return "hidden:" + id;
    }

    public static string agj(int id)
    {
        return "hidden:" + id;
    }
}
