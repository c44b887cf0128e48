// Stand-in for the obfuscator's string helper that Ralvorix.Service.Utilities call as cg.acc(id) (hidden strings in
// X500/DistinguishedName). It decodes nothing: each call returns a marker naming the id.
public static class cg
{
    public static string acc(int id)
    {
        return "hidden:" + id;
    }
}
