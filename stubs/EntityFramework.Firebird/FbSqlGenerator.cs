// Stand-in for the Firebird Entity Framework 6 provider (see FbProviderServices): SQL text for the command
// trees of the project's own queries, inserts, updates and deletes. Every query node becomes one SELECT; a node
// that cannot be folded into the SELECT below it reads that SELECT as a derived table with columns C1..Cn.
namespace EntityFramework.Firebird
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    internal sealed class FbSqlGenerator
    {
        private const char PathSeparator = '\u0001';

        private readonly Dictionary<string, Stack<Columns>> scope = new Dictionary<string, Stack<Columns>>();

        private int aliasCount;

        /// <summary>
        /// Values of the string, Guid, date and binary constants of the tree; they are sent as parameters.
        /// </summary>
        internal readonly List<KeyValuePair<string, object>> Constants = new List<KeyValuePair<string, object>>();

        internal string Generate(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree query)
            {
                return this.Render(this.Relation(query.Query));
            }

            if (tree is DbInsertCommandTree insert)
            {
                return this.WithTarget(insert.Target, () =>
                    "INSERT INTO " + Table(insert.Target) + " (" +
                    string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))) +
                    ") VALUES (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => this.Value(c.Value))) + ")" +
                    this.Returning(insert.Returning));
            }

            if (tree is DbUpdateCommandTree update)
            {
                return this.WithTarget(update.Target, () =>
                {
                    var sets = update.SetClauses.Cast<DbSetClause>()
                        .Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name) + " = " + this.Value(c.Value)).ToList();
                    if (sets.Count == 0)
                    {
                        var first = Quote(((EntitySetBase)((DbScanExpression)update.Target.Expression).Target).ElementType.KeyMembers[0].Name);
                        sets.Add(first + " = " + first);
                    }

                    return "UPDATE " + Table(update.Target) + " SET " + string.Join(", ", sets) +
                           " WHERE " + this.Predicate(update.Predicate) + this.Returning(update.Returning);
                });
            }

            if (tree is DbDeleteCommandTree delete)
            {
                return this.WithTarget(delete.Target, () =>
                    "DELETE FROM " + Table(delete.Target) + " WHERE " + this.Predicate(delete.Predicate));
            }

            throw new NotSupportedException("Firebird provider: " + tree.CommandTreeKind);
        }

        private string WithTarget(DbExpressionBinding target, Func<string> body)
        {
            var columns = new Columns();
            foreach (var member in ((EntitySetBase)((DbScanExpression)target.Expression).Target).ElementType.Members)
            {
                columns.Add(member.Name, Quote(member.Name));
            }

            return this.Bind(target.VariableName, columns, body);
        }

        private string Returning(DbExpression returning)
        {
            if (returning == null)
            {
                return string.Empty;
            }

            var list = new Columns();
            this.Flatten(returning, string.Empty, list);
            return " RETURNING " + string.Join(", ", list.Select(c => c.Value));
        }

        private static string Table(DbExpressionBinding target)
        {
            var set = ((DbScanExpression)target.Expression).Target;
            return Quote(set.Table ?? set.Name);
        }

        // ----- query nodes -----------------------------------------------------------------------------------

        private Select Relation(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                {
                    var alias = this.NewAlias();
                    var select = new Select { From = Quote(scan.Target.Table ?? scan.Target.Name) + " AS " + alias };
                    foreach (var member in scan.Target.ElementType.Members)
                    {
                        select.Columns.Add(member.Name, alias + "." + Quote(member.Name));
                    }

                    return select;
                }

                case DbFilterExpression filter:
                {
                    var select = this.Input(filter.Input.Expression, s => s.IsPlain);
                    var where = this.Bind(filter.Input.VariableName, select.Columns, () => this.Predicate(filter.Predicate));
                    select.Where = select.Where == null ? where : "(" + select.Where + ") AND (" + where + ")";
                    return select;
                }

                case DbSortExpression sort:
                {
                    var select = this.Input(sort.Input.Expression, s => s.IsPlain);
                    select.OrderBy = this.Bind(sort.Input.VariableName, select.Columns, () => this.SortKeys(sort.SortOrder));
                    return select;
                }

                case DbLimitExpression limit:
                {
                    var select = this.Input(limit.Argument, s => s.First == null);
                    select.First = this.Value(limit.Limit);
                    return select;
                }

                case DbProjectExpression project:
                {
                    var select = this.Input(project.Input.Expression, s => s.Projection == null && !s.Grouped && !s.Distinct);
                    var projection = new Columns();
                    this.Bind(project.Input.VariableName, select.Columns, () => this.Flatten(project.Projection, string.Empty, projection));
                    select.Projection = projection;
                    return select;
                }

                case DbDistinctExpression distinct:
                {
                    var select = this.Input(distinct.Argument, s => s.First == null);
                    select.Projection = select.Projection ?? select.Columns;
                    select.Distinct = true;
                    return select;
                }

                case DbGroupByExpression group:
                {
                    var select = this.Input(group.Input.Expression, s => s.IsPlain && s.OrderBy == null);
                    var members = ((RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType).Properties;
                    var projection = new Columns();
                    var keys = new List<string>();
                    this.Bind(group.Input.GroupVariableName, select.Columns, () => this.Bind(group.Input.VariableName, select.Columns, () =>
                    {
                        for (var i = 0; i < group.Keys.Count; i++)
                        {
                            var key = this.Value(group.Keys[i]);
                            keys.Add(key);
                            projection.Add(members[i].Name, key);
                        }

                        for (var i = 0; i < group.Aggregates.Count; i++)
                        {
                            projection.Add(members[group.Keys.Count + i].Name, this.Aggregate(group.Aggregates[i]));
                        }

                        return string.Empty;
                    }));
                    select.Projection = projection;
                    select.GroupBy = keys.Count == 0 ? null : string.Join(", ", keys);
                    select.Grouped = true;
                    return select;
                }

                case DbJoinExpression join:
                {
                    var left = this.JoinInput(join.Left, false);
                    var right = this.JoinInput(join.Right, true);
                    var columns = Prefixed(join.Left.VariableName, left.Columns).Concat(join.Right.VariableName, right.Columns);
                    var condition = this.Bind(join.Left.VariableName, left.Columns, () => this.Bind(join.Right.VariableName, right.Columns, () => this.Predicate(join.JoinCondition)));
                    var kind = join.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN "
                        : join.ExpressionKind == DbExpressionKind.FullOuterJoin ? " FULL OUTER JOIN " : " INNER JOIN ";
                    return new Select { From = left.From + kind + right.From + " ON " + condition, Columns = columns, IsJoin = true };
                }

                case DbCrossJoinExpression cross:
                {
                    var from = new List<string>();
                    var columns = new Columns();
                    for (var i = 0; i < cross.Inputs.Count; i++)
                    {
                        var input = this.JoinInput(cross.Inputs[i], i > 0);
                        from.Add(input.From);
                        columns = columns.Concat(cross.Inputs[i].VariableName, input.Columns);
                    }

                    return new Select { From = string.Join(" CROSS JOIN ", from), Columns = columns, IsJoin = true };
                }

                case DbUnionAllExpression union:
                {
                    var left = this.Relation(union.Left);
                    var right = this.Relation(union.Right);
                    var alias = this.NewAlias();
                    var select = new Select { From = "(" + this.Render(left) + " UNION ALL " + this.Render(right) + ") AS " + alias };
                    var index = 0;
                    foreach (var column in left.Output)
                    {
                        select.Columns.Add(column.Key, alias + ".C" + (++index));
                    }

                    return select;
                }

                case DbNewInstanceExpression rows when rows.ResultType.EdmType is CollectionType:
                {
                    var parts = new List<string>();
                    var shape = new Columns();
                    foreach (var element in rows.Arguments)
                    {
                        var list = new Columns();
                        this.Flatten(element, string.Empty, list);
                        shape = list;
                        parts.Add("SELECT " + Named(list) + " FROM RDB$DATABASE");
                    }

                    if (parts.Count == 0)
                    {
                        shape.Add(string.Empty, "NULL");
                        parts.Add("SELECT NULL AS C1 FROM RDB$DATABASE WHERE 1 = 0");
                    }

                    var alias = this.NewAlias();
                    var select = new Select { From = "(" + string.Join(" UNION ALL ", parts) + ") AS " + alias };
                    var index = 0;
                    foreach (var column in shape)
                    {
                        select.Columns.Add(column.Key, alias + ".C" + (++index));
                    }

                    return select;
                }

                // Query kinds not handled above throw here, Skip among them, which the provider
                // itself writes with Firebird's SKIP, so a paged query fails against this stub.
                default:
                    throw new NotSupportedException("Firebird provider: query node " + e.ExpressionKind);
            }
        }

        /// <summary>
        /// The SELECT of an input; it is read as a derived table when the node above cannot be folded into it.
        /// </summary>
        private Select Input(DbExpression input, Func<Select, bool> foldable)
        {
            var select = this.Relation(input);
            return foldable(select) ? select : this.Wrap(select);
        }

        private Select JoinInput(DbExpressionBinding binding, bool right)
        {
            var select = this.Relation(binding.Expression);
            return select.IsBare && !(right && select.IsJoin) ? select : this.Wrap(select);
        }

        private Select Wrap(Select inner)
        {
            var alias = this.NewAlias();
            var select = new Select { From = "(" + this.Render(inner) + ") AS " + alias };
            var index = 0;
            foreach (var column in inner.Output)
            {
                select.Columns.Add(column.Key, alias + ".C" + (++index));
            }

            return select;
        }

        private string Render(Select select)
        {
            var sql = new StringBuilder("SELECT ");
            if (select.First != null)
            {
                sql.Append("FIRST (").Append(select.First).Append(") ");
            }

            if (select.Distinct)
            {
                sql.Append("DISTINCT ");
            }

            sql.Append(select.Output.Count == 0 ? "1 AS C1" : Named(select.Output));
            sql.Append(" FROM ").Append(select.From);
            if (select.Where != null)
            {
                sql.Append(" WHERE ").Append(select.Where);
            }

            if (select.GroupBy != null)
            {
                sql.Append(" GROUP BY ").Append(select.GroupBy);
            }

            if (select.OrderBy != null)
            {
                sql.Append(" ORDER BY ").Append(select.OrderBy);
            }

            return sql.ToString();
        }

        private static string Named(Columns columns)
        {
            return string.Join(", ", columns.Select((c, i) => c.Value + " AS C" + (i + 1)));
        }

        private string SortKeys(IList<DbSortClause> keys)
        {
            return string.Join(", ", keys.Select(k => this.Value(k.Expression) + (k.Ascending ? " ASC" : " DESC")));
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var function = aggregate as DbFunctionAggregate;
            if (function == null)
            {
                throw new NotSupportedException("Firebird provider: group aggregate");
            }

            var name = function.Function.Name.ToUpperInvariant();
            name = name == "BIGCOUNT" ? "COUNT" : name;
            var argument = function.Arguments.Count == 0 ? "*" : this.Value(function.Arguments[0]);
            return name + "(" + (function.Distinct ? "DISTINCT " : string.Empty) + argument + ")";
        }

        // ----- names and scope -------------------------------------------------------------------------------

        private string NewAlias()
        {
            return "T" + (++this.aliasCount);
        }

        private T Bind<T>(string variable, Columns columns, Func<T> body)
        {
            if (!this.scope.TryGetValue(variable, out var stack))
            {
                this.scope[variable] = stack = new Stack<Columns>();
            }

            stack.Push(columns);
            try
            {
                return body();
            }
            finally
            {
                stack.Pop();
            }
        }

        private void Bind(string variable, Columns columns, Action body)
        {
            this.Bind(variable, columns, () =>
            {
                body();
                return 0;
            });
        }

        private static Columns Prefixed(string variable, Columns columns)
        {
            return new Columns().Concat(variable, columns);
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }

        private static string Key(string prefix, string name)
        {
            return prefix.Length == 0 ? name : prefix + PathSeparator + name;
        }

        /// <summary>
        /// The variable and member path of a property chain, e.g. Join1.Extent2.ID.
        /// </summary>
        private static bool TryPath(DbExpression e, out string variable, out string path)
        {
            if (e is DbVariableReferenceExpression reference)
            {
                variable = reference.VariableName;
                path = string.Empty;
                return true;
            }

            if (e is DbPropertyExpression property && TryPath(property.Instance, out variable, out path))
            {
                path = Key(path, property.Property.Name);
                return true;
            }

            variable = path = null;
            return false;
        }

        private Columns Scope(string variable)
        {
            if (!this.scope.TryGetValue(variable, out var stack) || stack.Count == 0)
            {
                throw new InvalidOperationException("Firebird provider: unbound variable " + variable);
            }

            return stack.Peek();
        }

        /// <summary>
        /// The columns of a row: a row constructor member by member, a row-typed variable or property column by column.
        /// </summary>
        private void Flatten(DbExpression e, string prefix, Columns into)
        {
            if (e is DbNewInstanceExpression instance && instance.ResultType.EdmType is StructuralType structural)
            {
                var members = structural.Members;
                for (var i = 0; i < members.Count; i++)
                {
                    this.Flatten(instance.Arguments[i], Key(prefix, members[i].Name), into);
                }

                return;
            }

            if (e.ResultType.EdmType is StructuralType && TryPath(e, out var variable, out var path))
            {
                foreach (var column in this.Scope(variable))
                {
                    if (path.Length == 0 || column.Key == path || column.Key.StartsWith(path + PathSeparator, StringComparison.Ordinal))
                    {
                        var rest = path.Length == 0 ? column.Key : column.Key.Substring(Math.Min(column.Key.Length, path.Length + 1));
                        into.Add(Key(prefix, rest), column.Value);
                    }
                }

                return;
            }

            into.Add(prefix, this.Value(e));
        }

        // ----- scalar expressions ----------------------------------------------------------------------------

        private string Value(DbExpression e)
        {
            switch (e)
            {
                case DbConstantExpression constant:
                    return this.Literal(constant.Value);
                case DbNullExpression _:
                    return e.ResultType.EdmType is PrimitiveType ? "CAST(NULL AS " + TypeName(e.ResultType) + ")" : "NULL";
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbVariableReferenceExpression _:
                case DbPropertyExpression _:
                {
                    if (!TryPath(e, out var variable, out var path))
                    {
                        throw new NotSupportedException("Firebird provider: property of " + ((DbPropertyExpression)e).Instance.ExpressionKind);
                    }

                    var column = this.Scope(variable).FirstOrDefault(c => c.Key == path);
                    if (column.Value == null)
                    {
                        throw new InvalidOperationException("Firebird provider: no column " + path.Replace(PathSeparator, '.') + " in " + variable);
                    }

                    return column.Value;
                }

                case DbArithmeticExpression arithmetic:
                {
                    var a = arithmetic.Arguments.Select(this.Value).ToList();
                    switch (arithmetic.ExpressionKind)
                    {
                        case DbExpressionKind.Plus: return "(" + a[0] + " + " + a[1] + ")";
                        case DbExpressionKind.Minus: return "(" + a[0] + " - " + a[1] + ")";
                        case DbExpressionKind.Multiply: return "(" + a[0] + " * " + a[1] + ")";
                        case DbExpressionKind.Divide: return "(" + a[0] + " / " + a[1] + ")";
                        case DbExpressionKind.Modulo: return "MOD(" + a[0] + ", " + a[1] + ")";
                        default: return "(-" + a[0] + ")";
                    }
                }

                case DbCaseExpression @case:
                {
                    var sql = new StringBuilder("CASE");
                    for (var i = 0; i < @case.When.Count; i++)
                    {
                        sql.Append(" WHEN ").Append(this.Predicate(@case.When[i])).Append(" THEN ").Append(this.Value(@case.Then[i]));
                    }

                    return sql.Append(" ELSE ").Append(this.Value(@case.Else)).Append(" END").ToString();
                }

                case DbCastExpression cast:
                    return "CAST(" + this.Value(cast.Argument) + " AS " + TypeName(cast.ResultType) + ")";
                case DbElementExpression element:
                    return "(" + this.Render(this.Relation(element.Argument)) + ")";
                case DbFunctionExpression function when function.Function.FullName == "Edm.IndexOf":
                    // string.Contains: the 1-based position of the first argument in the second, 0 if absent.
                    return "POSITION(" + this.Value(function.Arguments[0]) + " IN " + this.Value(function.Arguments[1]) + ")";
                case DbFunctionExpression function when function.Function.FullName == "Edm.BitwiseAnd":
                    // The replay's alarm flags of an event.
                    return "BIN_AND(" + this.Value(function.Arguments[0]) + ", " + this.Value(function.Arguments[1]) + ")";
                case DbFunctionExpression function when function.Function.FullName == "Edm.ToLower":
                    // The login's case-insensitive user name.
                    return "LOWER(" + this.Value(function.Arguments[0]) + ")";
                // Of the canonical functions only the three above are written; any other, such as
                // Edm.Length or Edm.Year, throws below, whereas the provider itself maps them onto
                // Firebird's built-in functions.
                default:
                    if (IsPredicate(e))
                    {
                        return "CASE WHEN " + this.Predicate(e) + " THEN 1 ELSE 0 END";
                    }

                    throw new NotSupportedException("Firebird provider: expression " + ((e as DbFunctionExpression)?.Function.FullName ?? e.ExpressionKind.ToString()));
            }
        }

        private static bool IsPredicate(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Equals:
                case DbExpressionKind.NotEquals:
                case DbExpressionKind.LessThan:
                case DbExpressionKind.LessThanOrEquals:
                case DbExpressionKind.GreaterThan:
                case DbExpressionKind.GreaterThanOrEquals:
                case DbExpressionKind.And:
                case DbExpressionKind.Or:
                case DbExpressionKind.Not:
                case DbExpressionKind.IsNull:
                case DbExpressionKind.Like:
                case DbExpressionKind.IsEmpty:
                case DbExpressionKind.In:
                    return true;
                default:
                    return false;
            }
        }

        private string Predicate(DbExpression e)
        {
            switch (e)
            {
                case DbComparisonExpression comparison:
                {
                    string op;
                    switch (comparison.ExpressionKind)
                    {
                        case DbExpressionKind.Equals: op = " = "; break;
                        case DbExpressionKind.NotEquals: op = " <> "; break;
                        case DbExpressionKind.LessThan: op = " < "; break;
                        case DbExpressionKind.LessThanOrEquals: op = " <= "; break;
                        case DbExpressionKind.GreaterThan: op = " > "; break;
                        default: op = " >= "; break;
                    }

                    return this.Value(comparison.Left) + op + this.Value(comparison.Right);
                }

                case DbAndExpression and:
                    return "(" + this.Predicate(and.Left) + " AND " + this.Predicate(and.Right) + ")";
                case DbOrExpression or:
                    return "(" + this.Predicate(or.Left) + " OR " + this.Predicate(or.Right) + ")";
                case DbNotExpression not:
                    return "NOT (" + this.Predicate(not.Argument) + ")";
                case DbIsNullExpression isNull:
                    return (isNull.Argument is DbParameterReferenceExpression
                        ? "CAST(" + this.Value(isNull.Argument) + " AS " + TypeName(isNull.Argument.ResultType) + ")"
                        : this.Value(isNull.Argument)) + " IS NULL";
                case DbLikeExpression like:
                    return this.Value(like.Argument) + " LIKE " + this.Value(like.Pattern) +
                           (like.Escape is DbNullExpression ? string.Empty : " ESCAPE " + this.Value(like.Escape));
                case DbIsEmptyExpression empty:
                    return "NOT EXISTS (" + this.Render(this.Relation(empty.Argument)) + ")";
                case DbInExpression @in:
                    return this.Value(@in.Item) + " IN (" + string.Join(", ", @in.List.Select(this.Value)) + ")";
                case DbConstantExpression constant when constant.Value is bool flag:
                    return flag ? "1 = 1" : "1 = 0";
                default:
                    return this.Value(e) + " = 1";
            }
        }

        private string Literal(object value)
        {
            switch (value)
            {
                case null: return "NULL";
                case bool flag: return flag ? "1" : "0";
                case byte _:
                case short _:
                case int _:
                case long _:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case decimal number: return number.ToString(CultureInfo.InvariantCulture);
                case double number: return number.ToString("R", CultureInfo.InvariantCulture);
                case float number: return number.ToString("R", CultureInfo.InvariantCulture);
                default:
                    var name = "@c" + this.Constants.Count;
                    this.Constants.Add(new KeyValuePair<string, object>(name, value));
                    return name;
            }
        }

        private static string TypeName(TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            if (primitive == null)
            {
                throw new NotSupportedException("Firebird provider: cast to " + type.EdmType.Name);
            }

            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean:
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.Int16: return "SMALLINT";
                case PrimitiveTypeKind.Int32: return "INTEGER";
                case PrimitiveTypeKind.Int64: return "BIGINT";
                case PrimitiveTypeKind.Single: return "FLOAT";
                case PrimitiveTypeKind.Double: return "DOUBLE PRECISION";
                case PrimitiveTypeKind.Decimal:
                    Facet precision, scale;
                    return "DECIMAL(" + (type.Facets.TryGetValue("Precision", false, out precision) && precision.Value != null ? precision.Value : 18) + ", " +
                           (type.Facets.TryGetValue("Scale", false, out scale) && scale.Value != null ? scale.Value : 4) + ")";
                case PrimitiveTypeKind.Guid: return "CHAR(16) CHARACTER SET OCTETS";
                case PrimitiveTypeKind.DateTime: return "TIMESTAMP";
                case PrimitiveTypeKind.Time: return "TIME";
                case PrimitiveTypeKind.Binary: return "BLOB";
                default:
                    Facet length;
                    return type.Facets.TryGetValue("MaxLength", false, out length) && !length.IsUnbounded && length.Value != null
                        ? "VARCHAR(" + length.Value + ")"
                        : "VARCHAR(8191)";
            }
        }

        /// <summary>
        /// Ordered columns: member path (separated by \u0001) and its SQL in the scope of one SELECT.
        /// </summary>
        private sealed class Columns : List<KeyValuePair<string, string>>
        {
            public void Add(string path, string sql)
            {
                this.Add(new KeyValuePair<string, string>(path, sql));
            }

            public Columns Concat(string variable, Columns columns)
            {
                var result = new Columns();
                result.AddRange(this);
                foreach (var column in columns)
                {
                    result.Add(Key(variable, column.Key), column.Value);
                }

                return result;
            }
        }

        private sealed class Select
        {
            public string From;
            public Columns Columns = new Columns();
            public Columns Projection;
            public string Where;
            public string GroupBy;
            public string OrderBy;
            public string First;
            public bool Distinct;
            public bool Grouped;
            public bool IsJoin;

            public Columns Output => this.Projection ?? this.Columns;

            /// <summary>
            /// Rows pass through unchanged: a WHERE or ORDER BY may still be added.
            /// </summary>
            public bool IsPlain => this.Projection == null && this.First == null && !this.Grouped && !this.Distinct;

            /// <summary>
            /// Only a FROM clause: it can stand inside a join.
            /// </summary>
            public bool IsBare => this.IsPlain && this.Where == null && this.OrderBy == null;
        }
    }
}
