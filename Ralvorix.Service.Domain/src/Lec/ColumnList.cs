/*
 * A list of column names that renders itself as a comma-separated SQL column list. Plain names are
 * bracket-quoted, and entries starting with CONVERT( pass through unchanged.
 */
using System.Text;

namespace Ralvorix.Service.Domain.Lec;

public class ColumnList : List<string>
{
    public override string ToString()
    {
        var s = new StringBuilder();

        foreach (var column in this)
        {
            // The prefix test is case-sensitive. For example, Id and CONVERT(varchar, Date) become
            // [Id],CONVERT(varchar, Date).
            if (!column.StartsWith("CONVERT("))
            {
                s.Append('[');
                s.Append(column);
                s.Append("],");
            }
            else
            {
                s.Append(column);
                s.Append(',');
            }
        }

        // An empty list returns an empty string.
        if (s.Length > 0)
            s.Remove(s.Length - 1, 1); //remove the final ','

        return s.ToString();
    }
}
