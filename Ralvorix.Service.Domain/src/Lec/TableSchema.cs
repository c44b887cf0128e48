/*
 * Describes a database table: name and schema, columns, primary-key column names, foreign keys and
 * indexes. The constructor fixes the name parts. The lists start empty and have private setters,
 * so callers fill the existing lists in place.
 */
namespace Ralvorix.Service.Domain.Lec;

public class TableSchema
{
    private string _tableName;
    private string _tableSchemaName;
    private List<ColumnSchema> _columns = new List<ColumnSchema>();
    /// <summary>
    /// Capacity 1 is only the starting size; more key columns can be added.
    /// </summary>
    private List<string> _primaryKey = new List<string>(1);
    private List<ForeignKeySchema> _foreignKeys = new List<ForeignKeySchema>();
    private List<IndexSchema> _indexes = new List<IndexSchema>();

    public TableSchema(string name, string schema)
    {
        TableName = name;
        TableSchemaName = schema;
    }

    public string TableName
    {
        get => _tableName;
        private set => _tableName = value;
    }

    public string TableSchemaName
    {
        get => _tableSchemaName;
        private set => _tableSchemaName = value;
    }

    public List<ColumnSchema> Columns
    {
        get => _columns;
        private set => _columns = value;
    }

    public List<string> PrimaryKey
    {
        get => _primaryKey;
        private set => _primaryKey = value;
    }

    public List<ForeignKeySchema> ForeignKeys
    {
        get => _foreignKeys;
        private set => _foreignKeys = value;
    }

    public List<IndexSchema> Indexes
    {
        get => _indexes;
        private set => _indexes = value;
    }

    public override string ToString()
    {
        // For example, schema dbo and table Users give dbo.Users; a null, empty or whitespace
        // schema gives just Users.
        if (!string.IsNullOrWhiteSpace(TableSchemaName))
            return TableSchemaName + "." + TableName;
        return TableName;
    }

    public string ToSqlString()
    {
        // Brackets each part for use in SQL: dbo and Users give [dbo].[Users], or [Users] when the
        // schema is blank.
        if (!string.IsNullOrWhiteSpace(TableSchemaName))
            return "[" + TableSchemaName + "].[" + TableName + "]";
        return "[" + TableName + "]";
    }
}
