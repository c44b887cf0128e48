// Stand-in for the string helper that Ralvorix.Service.Domain calls as SG.t(id) (SystemConfig.cs, using ILScanner).
// It decodes nothing: it returns a marker naming the id.
namespace ILScanner
{
    public static class SG
    {
        public static string t(int id)
        {
            return "hidden:" + id;
        }
    }
}
