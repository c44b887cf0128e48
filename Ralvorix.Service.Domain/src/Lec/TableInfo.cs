/*
 * Wraps a table name that may be schema-qualified and splits it into schema and table parts. It
 * also accumulates a RefType flag value and a list of names in ReferencedBy.
 */
using Ralvorix.Service.Domain.Lec.Enums;

namespace Ralvorix.Service.Domain.Lec;

public class TableInfo
{
    private RefType _refType;
    private readonly string _name;
    private readonly string _tableName;
    private readonly string _schemaName;
    private readonly List<string> _referencedBy = new List<string>();

    public TableInfo(string name)
    {
        _name = name;
        // For example, dbo.Users gives schema dbo and table Users. Both a.b.c (three parts) and
        // .Users (one part after empty entries are removed) keep the whole name as TableName and
        // leave SchemaName null.
        if (name.Contains("."))
        {
            var values = name.Split(new[] {'.'}, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length == 2)
            {
                _schemaName = values[0];
                _tableName = values[1];
            }
            else
            {
                _tableName = Name;
            }
        }
        else
        {
            _tableName = Name;
        }

        AddRefType(RefType.None);
    }

    public List<string> ReferencedBy => _referencedBy;

    public RefType RefType
    {
        get => _refType;
        set => _refType = value;
    }

    public string Name => _name;

    public string TableName => _tableName;

    public string SchemaName => _schemaName;

    public void AddRefType(RefType referenceType)
    {
        // Once RefAndRefBy is reached it is kept, so later calls cannot change it.
        if (RefType == RefType.RefAndRefBy)
            return;

        // Flags are OR-ed together. When the result equals ReferencedBy | References, it collapses
        // to the single RefAndRefBy value, which the guard above then preserves.
        RefType = RefType | referenceType;
        if (RefType == (RefType.ReferencedBy | RefType.References))
            RefType = RefType.RefAndRefBy;
    }

    public override string ToString()
    {
        return Name;
    }
}
