// Stand-in for WMI's query language: SELECT properties|* FROM class [WHERE condition], where a
// condition joins comparisons (=, <>, !=, <, >, <=, >=) with a constant or another property,
// [NOT] LIKE, IS [NOT] NULL and bare boolean properties, joined with AND, OR, NOT and parentheses:
// the forms the parts' queries use.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Only SELECT queries parse in this stub, so WQL's ASSOCIATORS OF and REFERENCES OF queries,
    /// and event queries with clauses such as WITHIN, fail here with InvalidQuery, while WMI
    /// accepts them.
    /// </summary>
    internal sealed class Wql
    {
        public List<string> Properties;   // null for *
        public string ClassName;
        public Func<Func<string, object>, bool> Where = _ => true;

        readonly List<string> tokens = new List<string>();
        int position;

        static readonly Regex Token = new Regex(
            @"\s*(?:(?<t>'(?:\\.|[^'\\])*'|""(?:\\.|[^""\\])*""|\[[^\]]*\]|<>|!=|<=|>=|[=<>(),*]|-?\d+(?:\.\d+)?|[\w.$]+)|(?<bad>\S))",
            RegexOptions.Compiled);

        public static Wql Parse(string query)
        {
            var wql = new Wql();
            foreach (Match match in Token.Matches(query ?? ""))
            {
                if (match.Groups["bad"].Success) throw Invalid();
                wql.tokens.Add(match.Groups["t"].Value);
            }
            wql.Expect("SELECT");
            if (wql.Accept("*") == null)
            {
                wql.Properties = new List<string>();
                do wql.Properties.Add(wql.Name()); while (wql.Accept(",") != null);
            }
            wql.Expect("FROM");
            wql.ClassName = wql.Name();
            if (wql.Accept("WHERE") != null) wql.Where = wql.Or();
            if (wql.position < wql.tokens.Count) throw Invalid();
            return wql;
        }

        static ManagementException Invalid() => new ManagementException(ManagementStatus.InvalidQuery);

        string Peek => position < tokens.Count ? tokens[position] : null;

        string Accept(string word)
        {
            if (Peek == null || !Peek.Equals(word, StringComparison.OrdinalIgnoreCase)) return null;
            return tokens[position++];
        }

        void Expect(string word)
        {
            if (Accept(word) == null) throw Invalid();
        }

        string Name()
        {
            var token = Peek;
            if (token == null || !(char.IsLetter(token[0]) || token[0] == '_' || token[0] == '[')) throw Invalid();
            position++;
            return token.Trim('[', ']');
        }

        Func<Func<string, object>, bool> Or()
        {
            var left = And();
            while (Accept("OR") != null)
            {
                var l = left;
                var r = And();
                left = get => l(get) || r(get);
            }
            return left;
        }

        Func<Func<string, object>, bool> And()
        {
            var left = Not();
            while (Accept("AND") != null)
            {
                var l = left;
                var r = Not();
                left = get => l(get) && r(get);
            }
            return left;
        }

        Func<Func<string, object>, bool> Not()
        {
            if (Accept("NOT") != null)
            {
                var inner = Not();
                return get => !inner(get);
            }
            if (Accept("(") != null)
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            return Comparison();
        }

        Func<Func<string, object>, bool> Comparison()
        {
            if (IsLiteral(Peek))
            {
                // literal op property: the same test with the sides swapped
                var literal = Literal();
                var swapped = Operator();
                var operand = Name();
                var op = swapped == "<" ? ">" : swapped == ">" ? "<" : swapped == "<=" ? ">=" : swapped == ">=" ? "<=" : swapped;
                return get => Compare(get(operand), op, literal);
            }
            var property = Name();
            if (Accept("IS") != null)
            {
                var not = Accept("NOT") != null;
                Expect("NULL");
                return get => (get(property) == null) != not;
            }
            var negated = Accept("NOT") != null;
            if (Accept("LIKE") != null)
            {
                var pattern = Like(Literal() as string ?? throw Invalid());
                return get => get(property) is object value && pattern.IsMatch(value.ToString()) != negated;
            }
            if (negated) throw Invalid();
            if (Peek == null || Peek == ")" || Peek.Equals("AND", StringComparison.OrdinalIgnoreCase) || Peek.Equals("OR", StringComparison.OrdinalIgnoreCase))
                return get => Compare(get(property), "=", true);
            var comparison = Operator();
            if (!IsLiteral(Peek))
            {
                // property op property (Msvm_ComputerSystem where elementname <> name)
                var other = Name();
                return get => Compare(get(property), comparison, get(other));
            }
            var right = Literal();
            return get => Compare(get(property), comparison, right);
        }

        /// <summary>
        /// WQL's ISA operator is not among these tokens, so a WHERE clause that uses it throws
        /// InvalidQuery in this stub, unlike WMI, which accepts it.
        /// </summary>
        string Operator()
        {
            var token = Peek;
            if (token != "=" && token != "<>" && token != "!=" && token != "<" && token != ">" && token != "<=" && token != ">=") throw Invalid();
            position++;
            return token;
        }

        static bool IsLiteral(string token) =>
            token != null && (token[0] == '\'' || token[0] == '"' || token[0] == '-' || char.IsDigit(token[0]) ||
                              token.Equals("TRUE", StringComparison.OrdinalIgnoreCase) ||
                              token.Equals("FALSE", StringComparison.OrdinalIgnoreCase) ||
                              token.Equals("NULL", StringComparison.OrdinalIgnoreCase));

        object Literal()
        {
            var token = Peek;
            if (!IsLiteral(token)) throw Invalid();
            position++;
            if (token[0] == '\'' || token[0] == '"')
                return Regex.Replace(token.Substring(1, token.Length - 2), @"\\(.)", "$1");
            if (token.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return null;
            if (token.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (token.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            return decimal.Parse(token, CultureInfo.InvariantCulture);
        }

        /// <summary>% is any run of characters, _ any one, [..] a set; case is ignored.</summary>
        static Regex Like(string pattern)
        {
            var regex = new StringBuilder("^");
            for (var i = 0; i < pattern.Length; i++)
            {
                var c = pattern[i];
                var close = c == '[' ? pattern.IndexOf(']', i + 1) : -1;
                if (c == '%') regex.Append(".*");
                else if (c == '_') regex.Append('.');
                else if (close > i)
                {
                    regex.Append('[').Append(pattern.Substring(i + 1, close - i - 1).Replace("\\", "\\\\")).Append(']');
                    i = close;
                }
                else regex.Append(Regex.Escape(c.ToString()));
            }
            return new Regex(regex.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        static readonly Regex DmtfDate = new Regex(@"^\d{14}\.\d{6}[+-]\d{3}$");
        static readonly Regex ObjectPath = new Regex(@"^(\\\\[^:]+:)?\w+\.\w+=");

        /// <summary>
        /// NULL matches only with = and &lt;&gt;; a null or array property matches nothing else.
        /// Numbers compare as numbers, booleans as booleans, DMTF dates as dates, object paths
        /// whatever their server, namespace and quotes, and other text ignoring case.
        /// </summary>
        static bool Compare(object value, string op, object literal)
        {
            if (literal == null) return op == "=" ? value == null : (op == "<>" || op == "!=") && value != null;
            if (value == null || value is Array) return false;
            int result;
            if (value is bool flag)
            {
                var other = literal is bool b ? b : literal is decimal d ? d != 0 : bool.TryParse(literal.ToString(), out var parsed) && parsed;
                result = flag == other ? 0 : 1;
            }
            else if (!(value is string) && value is IConvertible && decimal.TryParse(literal.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var number))
                result = System.Convert.ToDecimal(value, CultureInfo.InvariantCulture).CompareTo(number);
            else if (value is string text && literal is decimal n && decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var textNumber))
                result = textNumber.CompareTo(n);
            else
            {
                var left = value.ToString();
                var right = literal.ToString();
                if (DmtfDate.IsMatch(left) && DmtfDate.IsMatch(right))
                    result = ManagementDateTimeConverter.ToDateTime(left).CompareTo(ManagementDateTimeConverter.ToDateTime(right));
                else
                {
                    if (ObjectPath.IsMatch(left) && ObjectPath.IsMatch(right))
                    {
                        left = PathKey(left);
                        right = PathKey(right);
                    }
                    result = string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
                }
            }
            switch (op)
            {
                case "=": return result == 0;
                case "<>":
                case "!=": return result != 0;
                case "<": return result < 0;
                case ">": return result > 0;
                case "<=": return result <= 0;
                default: return result >= 0;
            }
        }

        static string PathKey(string path) => Regex.Replace(path, @"^\\\\[^:]+:", "").Replace('"', '\'');
    }
}
