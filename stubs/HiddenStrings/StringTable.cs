// Stand-in for the obfuscator's string helper that 005/008 call as StringTable.Get(id) and StringTable.agj(id) (hidden strings in
// 008 BaseClasses/Monitor, ScanThread,
// BooleanExtensions, Zipping/ZippingUtils). It decodes nothing: each call returns a marker naming the id.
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
