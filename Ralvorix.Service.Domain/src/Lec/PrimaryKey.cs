/*
 * Holds a primary key's name, its table name and a single column name, each a plain get/set
 * property with no checks.
 */
namespace Ralvorix.Service.Domain.Lec;

public class PrimaryKey
{
    private string _keyName;
    private string _columnName;
    private string _tableName;
    
    public string KeyName 
    { 
        get => _keyName; 
        set => _keyName = value; 
    }
    
    public string ColumnName 
    { 
        get => _columnName; 
        set => _columnName = value; 
    }

    public string TableName
    {
        get => _tableName;
        set => _tableName = value;
    }
}
