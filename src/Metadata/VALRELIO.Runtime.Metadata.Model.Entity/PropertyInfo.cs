/*
 * Describes one output column of a query entity: its column name, aggregation, visibility, filter
 * and sort flags, and the expression and mappings it is built from. The expression text is kept in
 * this object's own field. A nested MappingImpl helper reads and writes that field and does the
 * compiling that the explicit IPropertyExpression members forward to. Each mapping names an entity
 * alias and a property, which the parent query entity resolves to decide whether the column is
 * multilingual. Setters raise change notifications only while NotifyEnabled is true.
 */
#pragma warning disable 618
namespace VALRELIO.Runtime.Metadata.Model.Query {
  using VALRELIO.Runtime.Common.Logging;
  using VALRELIO.Runtime.Core;
  using VALRELIO.Runtime.Metadata.Engine;
  using VALRELIO.Runtime.Metadata.Engine.Serialization;
  using VALRELIO.Runtime.Metadata.Model.Entity;
  using VALRELIO.Runtime.Metadata.Model.Event;
  using VALRELIO.Runtime.Metadata.Utils;
  using VALRELIO.Runtime.Validation.Validators;
  using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
  using VALRELIO.Runtime.Metadata.Validation.Validators.Common;

  [XStreamAlias("queryProperty")]
  public class QueryPropertyInfo : PropertyInfo, IQueryPropertyInfo, ICollectionChangedReceivable {

    /// <summary>
    /// The mappings list is created with this object as owner and "mappings" as its member name,
    /// and the helper is then built with this instance as its native object.
    /// </summary>
    public QueryPropertyInfo() {
      this.mappings = new MetadataList<IQueryPropertyMapping>(this, "mappings");
      this._impl = new MappingImpl(this);
    }


    /// <summary>
    /// True for any aggregator other than None.
    /// </summary>
    public bool IsAggregated {
      get {
        return this.aggregator != Aggregator.None;
      }
    }

    public Aggregator Aggregator {
      get {
        return this.aggregator;
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.IsAggregated;
          this.aggregator = value;
          this.OnPropertyChanged("IsAggregated", old, value);  
        } else {
          this.aggregator = value;
        }
      }
    }


    [NotNullOrEmptyValidator()]
    [IdentificationStringValidator()]
    [IdentificationStringCSKeywordValidator()]
    [DataBaseWordLengthValidator()]
    [PropertyNameExistValidator()]
    public new string Name {
      get {
        return base.Name;
      }
      set {
        base.Name = value;
      }
    }

    public string ColumnName {
      // When no column name was set, it is derived from Name plus an underscore, so Name "Amount"
      // gives "Amount_". Setting it back to null restores that default.
      get {
        return this.columnName ?? (this.Name + "_");
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.columnName;
          this.columnName = value;
          this.OnPropertyChanged("ColumnName", old, value);
        } else {
          this.columnName = value;
        }
      }
    }



    public override bool IsUpdateable {
      // Query columns always report themselves as not updateable.
      get {
        return false;
      }
    }
    public bool IsVisible {
      get {
        return isVisible;
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.IsVisible;
          this.isVisible = value;
          this.OnPropertyChanged("IsVisible", old, value);
        } else {
          this.isVisible = value;
        }

      }
    }

    public bool IsFilterable {
      get {
        return isFilterable;
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.IsFilterable;
          this.isFilterable = value;
          this.OnPropertyChanged("IsFilterable", old, value);
        } else {
          this.isFilterable = value;
        }
      }
    }

    public override bool IsMultilingual {
      // The value is derived, not stored. Each mapping's alias is resolved through the parent
      // query entity, and the mapped property of that entity is checked. The first multilingual
      // one yields true, and no mappings yields false.
      get {
        IQueryEntityInfo queryEntity = MetadataUtils.GetParent<IQueryEntityInfo>(this);
        foreach (IQueryPropertyMapping mapping in this.mappings) {
          IEntityInfo entity = queryEntity.GetEntityByAlias(mapping.RelatedEntityAlias);
          if (entity[mapping.PropertyName].IsMultilingual) {
            return true;
          }
        }
        return false;
      }
      // Assignments have no effect, since the value is always computed from the mappings.
      set {
      }
    }

    public bool IsSortable {
      get {
        return this.isSortable;
      }
      set {
        if (this.NotifyEnabled) {
          var old = this.IsSortable;
          this.isSortable = value;
          this.OnPropertyChanged("IsSortable", old, value);
        } else {
          this.isSortable = value;
        }
      }
    }

    [NotNullOrEmptyValidator()]
    public string Expression {
      // Read through the helper, which returns this class's expression field.
      get {
        return this._impl.Expression;
      }
      set {
        // The outer change notification is raised here, and the helper's own setter raises another
        // one on itself.
        if (this.NotifyEnabled) {
          var old = this.Expression;
          this._impl.Expression = value;
          this.OnPropertyChanged("Expression", old, value);
        } else {
          this._impl.Expression = value;
        }
      }
    }

    [MetadataListValidator()]
    public MetadataList<IQueryPropertyMapping> Mappings {
      get {
        return this.mappings;
      }
    }

    #region Implementation of IPropertyExpression

    string IPropertyExpression.CompilePropertyExpression() {
      return this._impl.CompilePropertyExpression();
    }


    string IPropertyExpression.CompilePropertyExpression(string cultureKey) {
      return this._impl.CompilePropertyExpression(cultureKey);
    }


    string[] IPropertyExpression.CompileDataFieldExpression() {
      return this._impl.CompileDataFieldExpression();
    }

    string[] IPropertyExpression.CompileDataFieldExpression(string cultureKey) {
      return this._impl.CompileDataFieldExpression(cultureKey);
    }

    #endregion

    #region Implementation of ICollectionChangedReceivable

    /// <summary>
    /// A change in a watched collection only marks the helper dirty; nothing is recompiled at this
    /// point.
    /// </summary>
    void ICollectionChangedReceivable.OnChanged() {
      this._impl.OnDirty();
    }

    #endregion

    /// <summary>
    /// The helper is rebuilt in the constructor and left out of serialization, while the expression
    /// value itself stays in the serialized field below.
    /// </summary>
    [XStreamOmitField()]
    private MappingImpl _impl;
    private Aggregator aggregator = Aggregator.None;
    private string expression;
    private bool isVisible;
    private bool isFilterable;
    private bool isSortable;
    private string columnName;
    private MetadataList<IQueryPropertyMapping> mappings;

    /// <summary>
    /// Binds the shared query expression mapping logic to the outer property, storing the
    /// expression in the outer class's private field.
    /// </summary>
    class MappingImpl : QueryExpressionMapping {
      public MappingImpl(QueryPropertyInfo native)
        : base(native) {

      }
      public override string Expression {
        get {
          return this.Native.expression;
        }
        set {
          if (this.Native.NotifyEnabled) {
            var old = this.Expression;
            this.Native.expression = value;
            this.OnPropertyChanged("Expression", old, value);
          } else {
            this.Native.expression = value;
          }
        }
      }
    }
  }
}
#pragma warning restore 618
