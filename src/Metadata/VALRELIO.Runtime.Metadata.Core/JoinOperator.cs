namespace VALRELIO.Runtime.Metadata.Model.Query {
  using System;

  /// <summary>
  /// 关联运算符的扩展方法
  /// </summary>
  public static class ConvertJoinOperator {

    /// <summary>
    /// To the G SQL string.
    /// </summary>
    /// <param name="op"><see cref="JoinOperator"/>.</param>
    /// <returns><see cref="JoinOperator"/></returns>
    /// <exception cref="NotSupportedException"><paramref name="op"/></exception>
    public static string ToGSqlString(this JoinOperator op) {
      switch (op) {
        case JoinOperator.Equal:
          return "=";
        case JoinOperator.NotEqual:
          return "<>";
        case JoinOperator.GreatThan:
          return ">";
        case JoinOperator.GreatEqual:
          return ">=";
        case JoinOperator.LessThan:
          return "<";
        case JoinOperator.LessEqual:
          return "<=";
        default:
          throw new NotSupportedException();
      }
    }
  }

}
