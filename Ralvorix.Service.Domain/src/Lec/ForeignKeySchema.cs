/*
 * Describes a foreign key: its name, the referenced table, whether deletes cascade, and the column
 * pairs as RelationSchema entries.
 */
namespace Ralvorix.Service.Domain.Lec;

public class ForeignKeySchema
{
    private string _name;
    public string ForeignTableName;
    public bool CascadeOnDelete;
    /// <summary>
    /// Starts empty so entries can be added at once, but the public setter can replace it, even
    /// with null.
    /// </summary>
    private List<RelationSchema> _columns = new List<RelationSchema>();

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public List<RelationSchema> Columns
    {
        get => _columns;
        set => _columns = value;
    }

    public override string ToString()
    {
        return Name;
    }
}
