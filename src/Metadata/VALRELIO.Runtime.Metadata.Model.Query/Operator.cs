/*
 * Turns each condition Operator into its GSql token, covering comparisons, LIKE, NOT LIKE and the
 * null tests. Values not listed give an empty string rather than an exception.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query {
  /// <summary>
  /// 条件运算符的扩展方法
  /// </summary>
  public static class ConvertOperator {

    /// <summary>
    /// To the G SQL string.
    /// </summary>
    /// <param name="op">条件运算符 <see cref="Operator"/>.</param>
    /// <returns>条件运算符的GSql表达 <see cref="Operator"/>.</returns>
    public static string ToGSqlString(this Operator op) {
      switch (op) {
        case Operator.Equal:
          return "=";
        case Operator.NotEqual:
          return "<>";
        case Operator.GreatThan:
          return ">";
        case Operator.GreatEqual:
          return ">=";
        case Operator.LessThan:
          return "<";
        case Operator.LessEqual:
          return "<=";
        case Operator.Like:
          return "LIKE";
        case Operator.NotLike:
          return "NOT LIKE";
        // IS NULL and IS NOT NULL are complete predicates in SQL and take no right-hand value.
        case Operator.IsNull:
          return "IS NULL";
        case Operator.IsNotNull:
          return "IS NOT NULL";
        default:
          return "";
      }
    }
  }

}
