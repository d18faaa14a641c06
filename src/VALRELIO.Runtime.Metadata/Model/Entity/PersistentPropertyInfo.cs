/*
 * Holds the metadata for a persistent property: its column, length, scale, nullability, unicode
 * flag, index flag, default value, calculation and constraint rules. Each setter follows one
 * pattern. When NotifyEnabled is set, a changing event that can cancel is raised first, then the
 * field is assigned and a changed event follows; otherwise the field is assigned silently. DbType
 * derives the database column type from DataType.BasicType. The IPropertyExpression members turn
 * the property into a property path or column names, and for multilingual properties they expand
 * per culture key known to SystemInfo.
 */
#region

using System;
using System.ComponentModel;

using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Validation.Validators.Common;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Core;


#endregion

namespace VALRELIO.Runtime.Metadata.Model.Entity
{
	/// <summary>
	/// 持续属性元数据信息.
	/// </summary>
	[XStreamAlias("persistentProperty")]
	public class PersistentPropertyInfo : PropertyInfo, IPersistentPropertyInfo, IColumnMappingPropertyDescriptor
	{
		/// <summary>
		/// Kept only for the obsolete FormulaValue property.
		/// </summary>
		[Obsolete]
		private string formulaValue;
		private string defaultValue;
		private int length;
		private int scale;
		private string columnName;
		private bool isNullable;
		private bool isUnicode;
		private bool createIndex;
		private ICalculationInfo calculation;
		/// <summary>
		/// Unlike the entity's readonly lists, this one can be replaced through the Rules setter.
		/// </summary>
		private MetadataList<IConstraintRuleInfo> rules;

		#region 属性

		/// <summary>
		/// 属性名称.
		/// </summary>
		[IdentificationStringCSKeywordValidator]
		[NotNullOrEmptyValidator]
		[PropertyNameNhibernateKeywordValidator]
		[IdentificationStringValidator]
		[PropertyNameExistValidator]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		/// <summary>
		/// 公式值.
		/// 凡是设置了FormulaValue不进行数据库表的映射
		/// </summary>
		[Obsolete]
		public string FormulaValue
		{
			get { return this.formulaValue; }
			set
			{
				if (this.NotifyEnabled)
				{
					string oldValue = FormulaValue;
					bool cancel;

					// If a subscriber sets cancel, the method returns before assignment, so the
					// old value stays and no changed event is raised.
					OnPropertyChanging("FormulaValue", oldValue, value, out cancel);
					if (cancel) return;

					this.formulaValue = value;
					this.OnPropertyChanged("FormulaValue", oldValue, value);
				}
				else
				{
					this.formulaValue = value;
				}
			}
		}

		/// <summary>
		/// 默认值.
		/// </summary>
		public string DefaultValue
		{
			get { return this.defaultValue; }
			set
			{
				if (this.NotifyEnabled)
				{
					string oldValue = DefaultValue;
					bool cancel;

					OnPropertyChanging("DefaultValue", oldValue, value, out cancel);
					if( cancel ) return;
					
					this.defaultValue = value;
					this.OnPropertyChanged("DefaultValue", oldValue, value);
				}
				else
				{
					this.defaultValue = value;
				}
			}
		}

		/// <summary>
		/// 获取或设置当前属性所属的持久实体信息。
		/// </summary>
		/// <value></value>
		public new IPersistentEntityInfo Entity
		{
			// Explicit cast: an owning entity that is not an IPersistentEntityInfo throws
			// InvalidCastException, while a null owner gives null.
			get { return (IPersistentEntityInfo)base.Entity; }
		}

		/// <summary>
		/// 属性名称在数据库中的字段名
		/// </summary>
		[ManyEntityToTableFlagColumnValidatorAttribute]
		[IdentificationStringValidator]
		[IdentificationStringDBKeywordValidator]
		[NameUpperValidator]
		[StringLengthValidator(0, 30)]
		[DataBaseWordLengthValidator]
		[PersistentEntityColumnValidator]
		[PropertyExistSameColumnNameValidator]
		[PersistentPropertyColumnNameSuffixValidator]
		[NotNullOrEmptyValidator]
		public string ColumnName
		{
			// For multilingual properties this is a base name; the real columns carry a
			// culture-key suffix, as CompileDataFieldExpression shows.
			get { return this.columnName; }
			set
			{
				if (this.NotifyEnabled)
				{
					string oldValue = ColumnName;
					bool cancel;

					OnPropertyChanging("ColumnName", oldValue, value, out cancel);
					if( cancel ) return;

					this.columnName = value;
					this.OnPropertyChanged("ColumnName", oldValue, value);
				}
				else
				{
					this.columnName = value;
				}
			}
		}

		/// <summary>
		/// 所数据库模型类型长度.
		/// </summary>
		[PersistentLengthValidator]
		public int Length
		{
			get { return length; }
			set
			{
				if (this.NotifyEnabled)
				{
					int oldValue = Length;
					bool cancel;

					OnPropertyChanging("Length", oldValue, value, out cancel);
					if( cancel ) return;

					this.length = value;
					this.OnPropertyChanged("Length", oldValue, value);
				}
				else
				{
					this.length = value;
				}
			}
		}

		/// <summary>
		/// 所数据库模型小数位数.
		/// </summary>
		[PersistentScaleValidator]
		public int Scale
		{
			get { return scale; }
			set
			{
				if (this.NotifyEnabled)
				{
					int oldValue = Scale;
					bool cancel;

					OnPropertyChanging("Scale", oldValue, value, out cancel);
					if( cancel ) return;

					this.scale = value;
					this.OnPropertyChanged("Scale", oldValue, value);
				}
				else
				{
					this.scale = value;
				}
			}
		}

		/// <summary>
		/// 对于持续属性，此值标准是持续属性是否允许为null值。
		/// </summary>
		public override bool IsNullable
		{
			get { return this.isNullable; }
			set
			{
				if (this.NotifyEnabled)
				{
					bool oldValue = IsNullable;
					bool cancel;

					OnPropertyChanging("IsNullable", oldValue, value, out cancel);
					if( cancel ) return;

					this.isNullable = value;
					this.OnPropertyChanged("IsNullable", oldValue, value);
				}
				else
				{
					this.isNullable = value;
				}
			}
		}

		/// <summary>
		/// 获取或设置底层数据库类型。
		/// </summary>
		/// <value></value>
		public DbType DbType
		{
			get
			{
				// Decimal, Double, Integer and Long all map to Number. String becomes NVarChar if
				// multilingual or IsUnicode, else VarChar; for example, a non-multilingual String
				// with IsUnicode false gives VarChar. StringClob follows IsUnicode alone. DataDict
				// is always NVarChar, and any unlisted basic type throws NotSupportedException.
				switch (this.DataType.BasicType)
				{
					case BasicDataType.Boolean:
						return DbType.Boolean;
					case BasicDataType.Char:
						return DbType.Char;
					case BasicDataType.DateTime:
						return DbType.DateTime;
					case BasicDataType.Decimal:
					case BasicDataType.Double:
					case BasicDataType.Integer:
					case BasicDataType.Long:
						return DbType.Number;
					case BasicDataType.Binary:
						return DbType.VarBinary;
					case BasicDataType.VALRELIOEnum:
						return DbType.VarChar;
					case BasicDataType.String:
						return IsMultilingual || isUnicode ? DbType.NVarChar : DbType.VarChar;
					case BasicDataType.StringClob:
						return isUnicode ? DbType.NClob : DbType.Clob;
					case BasicDataType.BinaryBlob:
						return DbType.Blob;
                    case BasicDataType.DataDict:
				        return DbType.NVarChar;
					default:
						throw new NotSupportedException();
				}
			}
		}

		/// <summary>
		/// 是否为大文本字段
		/// </summary>
		public bool IsLob
		{
			get
			{
				DataType type = this.DataType;
				// Read by the entity's GetAllLobPersistentProperties filter.
				return type.BasicType == BasicDataType.BinaryBlob || type.BasicType == BasicDataType.StringClob;
			}
		}

		/// <summary>
		/// 是否为持续属性,此处持续属性是指可添加编辑的存储在持续数据的属性.
		/// </summary>
		/// <value><see langword="true"/> if this instance is updateable; otherwise, <see langword="false"/>.</value>
		public override bool IsUpdateable
		{
			// Fixed true for every persistent property, whatever its settings.
			get { return true; }
		}

		/// <summary>
		/// 获取或设置是否需要使用unicode数据库文本。
		/// 该属性指的数据库中的文本内容按照UNICODE编码。
		/// </summary>
		[PersistentDataTypeUnicodeValidator]
		public bool IsUnicode
		{
			get { return this.isUnicode; }
			set
			{
				if (this.NotifyEnabled)
				{
					bool oldValue = IsUnicode;
					bool cancel;

					OnPropertyChanging("IsUnicode", oldValue, value, out cancel);
					if( cancel ) return;

					this.isUnicode = value;
					this.OnPropertyChanged("IsUnicode", oldValue, value);
				}
				else
				{
					this.isUnicode = value;
				}
			}
		}

		/// <summary>
		/// 是否为此字段的创建索引
		/// </summary>
		public bool CreateIndex
		{
			get { return this.createIndex; }
			set
			{
				if (this.NotifyEnabled)
				{
					bool oldValue = this.createIndex;
					bool cancel;

					OnPropertyChanging("CreateIndex", oldValue, value, out cancel);
					if( cancel ) return;

					this.createIndex = value;
					this.OnPropertyChanged("CreateIndex", oldValue, value);
				}
				else
				{
					this.createIndex = value;
				}
			}
		}

		/// <summary>
		/// 属性的数据类型.
		/// </summary>
		[PersistentDataTypeValidator]
		[DataTypeIsConllectionValidator]
		[ObjectValidator]
		public new DataType DataType
		{
			get { return base.DataType; }
			set { base.DataType = value; }
		}

		/// <summary>
		/// 请参照<see cref="ICalculationInfo"/>
		/// </summary>
		public ICalculationInfo Calculation
		{
			get { return this.calculation; }
			set
			{
				if( this.NotifyEnabled )
				{
					ICalculationInfo oldValue = this.Calculation;
					bool cancel;

					this.OnPropertyChanging("Calculation", oldValue, value, out cancel );
					if( cancel ) return;

					this.calculation = value;
					this.OnPropertyChanged( "Calculation", oldValue, value );
				}
				else
				{
					this.calculation = value;
				}
			}
		}

		/// <summary>
		/// 对应本属性的校验规则
		/// </summary>
		public MetadataList<IConstraintRuleInfo> Rules
		{
			get { return this.rules; }
			set
			{
				if( this.NotifyEnabled )
				{
					MetadataList<IConstraintRuleInfo> oldValue = this.rules;
					bool cancel;

					this.OnPropertyChanging( "Rules", oldValue, value, out cancel );
					if( cancel ) return;

					this.rules = value;
					this.OnPropertyChanged("Rules", oldValue, value );
				}
				else
				{
					this.rules = value;
				}
			}
		}

		#endregion

		#region 构造函数

		/// <summary>
		/// 初始化PersistentPropertyInfo类的新实例。
		/// </summary>
		public PersistentPropertyInfo()
		{
			// The rules list is created with this property as owner, so Rules is non-null unless a
			// caller assigns null.
			this.rules = new MetadataList<IConstraintRuleInfo>(this, "rules");
		}
		#endregion

		string IPropertyExpression.CompilePropertyExpression()
		{
			// The no-argument overloads pass a null culture key, which selects the
			// culture-independent form.
			return ((IPropertyExpression)this).CompilePropertyExpression(null);
		}

		string IPropertyExpression.CompilePropertyExpression(string cultureKey)
		{
			// A culture suffix is added only when the property is multilingual, the key is
			// non-null and SystemInfo knows the culture. Example: Title with a known key k gives
			// "Title.k"; an unknown key gives "Title".
			return this.IsMultilingual && cultureKey != null && SystemInfo.Instance.GetCulture(cultureKey) != null
				? Name + "." + cultureKey
				: Name;
		}

		string[] IPropertyExpression.CompileDataFieldExpression()
		{
			return ((IPropertyExpression)this).CompileDataFieldExpression(null);
		}

		string[] IPropertyExpression.CompileDataFieldExpression(string cultureKey)
		{
			if (this.IsMultilingual)
			{
				// With no usable key, one column per supported culture is returned, in
				// SupportedCultureKeys order. Example: ColumnName NAME with keys a and b gives
				// NAME_a and NAME_b.
				if (cultureKey == null || SystemInfo.Instance.GetCulture(cultureKey) == null)
				{
					var keys = SystemInfo.Instance.SupportedCultureKeys;
					var result = new string[keys.Length];
					for (int i = 0; i < result.Length; i++)
					{
						result[i] = this.ColumnName + "_" + keys[i];
					}
					return result;
				}
				else
				{
					// A known key selects only that culture's column.
					return new[] { this.ColumnName + "_" + cultureKey };
				}
			}
			else
			{
				// Non-multilingual properties ignore cultureKey and map to the single column.
				return new[] { this.ColumnName };
			}
		}

		IPropertyInfo IColumnMappingPropertyDescriptor.Property
		{
			// The descriptor's property is the object itself.
			get { return this; }
		}
	}
}
