/*
 * Describes an index by name and uniqueness, with its columns and each column's sort direction.
 */
namespace Ralvorix.Service.Domain.Lec;

public class IndexSchema
{
    public string IndexName;
    public bool IsUnique;
    public List<IndexColumn> Columns;
}

public class IndexColumn
{
    public string ColumnName;
    public bool IsAscending;
}
