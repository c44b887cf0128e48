// Stand-in for the obfuscator's string helper that 005/008 call as dp.apj(id) (hidden strings in
// 008 Wmi/WmiRegistryThrottle). It decodes nothing: each call returns a marker naming the id.
public static class dp
{
    public static string apj(int id)
    {
        return "hidden:" + id;
    }
}
