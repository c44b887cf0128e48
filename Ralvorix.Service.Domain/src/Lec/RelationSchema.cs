/*
 * Pairs a local column with the column it references in a foreign key, plus nullability.
 */
namespace Ralvorix.Service.Domain.Lec;

public class RelationSchema
{
    public string ColumnName;
    public string ForeignColumnName;
    public bool IsNullable;
}
