/*
 * Holds one sort entry of a query: the name of the query property to order by and the direction.
 * Its setters raise change notifications only while NotifyEnabled is true.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query {
  using VALRELIO.Runtime.Metadata.Engine.Serialization;
  using VALRELIO.Runtime.Metadata.Resources;
  using VALRELIO.Runtime.Metadata.Validation.Validators.Query;

  /// <summary>
  /// Serialized under the element name "sort".
  /// </summary>
  [XStreamAlias("sort")]
  public class SortInfo : AbstractMetadataObject, ISortInfo {

    /// <summary>
    /// 排序的方向
    /// </summary>
    public SortDirection Direction {
      get { return this.direction; }
      set {
        if (this.NotifyEnabled) {
          SortDirection oldDirection = this.Direction;
          this.direction = value;
          this.OnPropertyChanged("Direction", oldDirection, value);
        } else {
          this.direction = value;
        }
      }
    }

    /// <summary>
    /// 排序的属性名称
    /// </summary>
    [PropertyNameValidator]
    [QueryPropertyNameIsSortableValidator]
    public string QueryPropertyName {
      get { return this.queryPropertyName; }
      set {
        if (this.NotifyEnabled) {
          var old = this.QueryPropertyName;
          this.queryPropertyName = value;
          this.OnPropertyChanged("QueryPropertyName", old, value);
        } else {
          this.queryPropertyName = value;
        }
      }
    }

    private string queryPropertyName;
    /// <summary>
    /// Until set, direction holds the enum's zero value and queryPropertyName is null.
    /// </summary>
    private SortDirection direction;
  }
}
