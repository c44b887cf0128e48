// Stand-in for the obfuscator's string helper that Ralvorix.Service.Utilities call as dp.apj(id) (hidden strings in
// Ralvorix.Service.Utilities Wmi/WmiRegistryThrottle). It decodes nothing: each call returns a marker naming the id.
public static class dp
{
    public static string apj(int id)
    {
        return "hidden:" + id;
    }
}
