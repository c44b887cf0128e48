/*
 * Names one registry location as a hive, a key path and a value name, in a mutable holder that
 * performs no lookup of its own.
 */
using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.Registry;

public class RegistryValue
{
    private RegHive regHive;
    private string _key;
    private string _value;

    public RegHive RegHive
    {
        get => regHive;
        set => regHive = value;
    }

    public string Key
    {
        get => _key;
        set => _key = value;
    }

    public string Value
    {
        get => _value;
        set => _value = value;
    }
}
