/*
 * Describes one join in a query: an alias, a join type, a relation path, the target entity by
 * name, its conditions and nested sub-joins. The target entity is resolved lazily through the
 * metadata engine of the nearest IQueryEntityInfo ancestor, and it stays cached until EntityName
 * or Entity is set again. Conditions and sub-joins live in lists owned by this join, so sub-joins
 * can nest under the same root query.
 */
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators.Query;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
	[XStreamAlias("join")]
	public class JoinInfo : AbstractMetadataObject, IJoinInfo
	{
		#region Properties & Fields

		[QueryJoinsValidator]
		public string RelationPath
		{
			get { return relationPath; }
			set
			{
				if (NotifyEnabled)
				{
					// The old value is captured first so the change event carries both values.
					string tem = relationPath;
					relationPath = value;
					OnPropertyChanged("RelationPath", tem, value);
				}
				else
				{
					relationPath = value;
				}
			}
		}

        [StringLengthValidator(30)]
		[NotNullOrEmptyValidator, IdentificationStringDBKeywordValidator, IdentificationStringValidator]
		public string JoinAlias
		{
			get { return joinAlias; }
			set
			{
				if (NotifyEnabled)
				{
					string _oldValue = joinAlias;
					joinAlias = value;
					OnPropertyChanged("JoinAlias", _oldValue, value);
				}
				else
				{
					joinAlias = value;
				}
			}
		}

		public JoinType JoinType
		{
			get { return joinType; }
			set
			{
				if (NotifyEnabled)
				{
				    var _oldValue = joinType;
					joinType = value;
					OnPropertyChanged("JoinType", _oldValue, value);
				}
				else
				{
					joinType = value;
				}
			}
		}

		[EntityNameExistValidator,
		NotNullOrEmptyValidator]
		public string EntityName
		{
			get { return entityName; }
			set
			{
				if (NotifyEnabled)
				{
					string _oldValue = entityName;
					entityName = value;
                    // Clears the cached entity so the next Entity read looks up the new name.
                    entity = null;
					OnPropertyChanged("EntityName", _oldValue, value);
				}
				else
				{
					entityName = value;
                    entity = null;
				}
			}
		}

        /// <summary>
        /// Null while the join has no IQueryEntityInfo ancestor.
        /// </summary>
        private Engine.IMetadataEngine Engine
        {
            get
            {
                IQueryEntityInfo root = this.GetRootEntity();

                if (root != null)
                    return root.Engine;
                return null;
            }
        }

        public Entity.IEntityInfo Entity
        {
            get
            {
                // Without an engine the lookup is skipped and null is returned uncached, so the
                // lookup runs again once the join is attached.
                if (entity != null)
                    return entity;

                Engine.IMetadataEngine engine = this.Engine;
                if (engine != null)
                    entity = (Entity.IEntityInfo)engine.GetObject(entityName);
                return entity;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // Keeps entityName in step with the assigned entity's FullName; null clears
                    // both.
                    var _oldValue = this.Entity;
                    entity = value;
                    entityName = value == null ? null : value.FullName;
                    OnPropertyChanged("Entity", _oldValue, value);
                }
                else
                {
                    entity = value;
                    entityName = value == null ? null : entity.FullName;
                }
            }
        }

        private IQueryEntityInfo GetRootEntity()
        {
            return MetadataUtils.GetParent<IQueryEntityInfo>(this);
        }

		public MetadataList<IJoinCondition> JoinConditions
		{
			get { return conditions; }
		}

		public MetadataList<IJoinInfo> SubJoins
		{
			get { return subJoins; }
		}

		#endregion

		#region 属性的getter、setter方法

        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
		#endregion

		#region 构造器
		public JoinInfo()
		{
			// Both lists are owned by this join and are registered under their field names.
			conditions = new MetadataList<IJoinCondition>(this, "conditions");
			subJoins = new MetadataList<IJoinInfo>(this, "subJoins");
		}
		#endregion

		#region 方法
		/// <summary>
		/// The new condition is detached; the caller must add it to JoinConditions.
		/// </summary>
		public IJoinCondition CreateCondition()
		{
			return new JoinConditionInfo();
		}

		#endregion

		#region 成员

		private string joinAlias;

		private string entityName;

		private JoinType joinType;

		private string relationPath;

		private MetadataList<IJoinCondition> conditions;

		private MetadataList<IJoinInfo> subJoins;

        /// <summary>
        /// Holds the resolved entity. XStreamOmitField keeps it out of the serialized form, and
        /// EntityName rebuilds it on demand.
        /// </summary>
        [XStreamOmitField]
		private Entity.IEntityInfo entity;

		#endregion
	}
}
