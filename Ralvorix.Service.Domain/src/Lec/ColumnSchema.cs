/*
 * Describes one table column: name, type, length, nullability, default, identity flag and a
 * nullable case-sensitivity flag.
 */
namespace Ralvorix.Service.Domain.Lec;

public class ColumnSchema
{
    public string ColumnName;
    public string ColumnType;
    public int Length;
    public bool IsNullable;
    public string DefaultValue;
    public bool IsIdentity;
    public bool? IsCaseSensitive;

    /// <summary>
    /// Prints only the column name.
    /// </summary>
    public override string ToString()
    {
        return ColumnName;
    }
}
