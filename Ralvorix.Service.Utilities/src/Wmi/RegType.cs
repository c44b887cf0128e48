namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Registry value types as StdRegProv's EnumValues reports them.
    /// </summary>
    public enum RegType
    {
        REG_SZ = 1,
        REG_EXPAND_SZ = 2,
        REG_BINARY = 3,
        REG_DWORD = 4,
        REG_MULTI_SZ = 7,
        REG_QWORD = 11
    }
}
