// Stand-in for the obfuscator's string helper that Ralvorix.Service.Utilities call as em.arv(id) (hidden strings in
// MyStrings, SqlUtils, ManagementScopeDisposer, MacAddressCleaner, MacAddressConverter,
// ResourceBundle). It decodes nothing: each call returns a marker naming the id.
public static class em
{
    public static string arv(int id)
    {
        return "hidden:" + id;
    }
}
