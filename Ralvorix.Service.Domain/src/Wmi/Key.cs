namespace Ralvorix.Service.Domain.Wmi
{
    /// <summary>
    /// Parameter names of the StdRegProv registry methods.
    /// </summary>
    public static class Key
    {
        public const string RegHive = "hDefKey";
    }
}
