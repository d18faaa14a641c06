/*
 * Places one level inside a hierarchy. It names the level and holds its position and enabled flag.
 * It also records how the level joins its parent level, through a foreign key and a link property
 * on the parent entity.
 */
using System;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 表示维度级别引用
    /// </summary>
    public interface ILevelRefInfo : IMetadataObject
    {
        /// <summary>
        /// 是否启用该层级引用
        /// </summary>
        bool EnabledInHierarchy { get; set; }

        string LevelName { get; set; }

        ILevelInfo LevelInfo { get; }


        /// <summary>
        /// 层级索引
        /// </summary>
        int Index { get; set; }


        /// <summary>
        /// Get-only, unlike LevelName, so the parent level cannot be assigned through this
        /// interface.
        /// </summary>
        string ParentLevelKey { get; }

        ILevelInfo ParentLevelInfo { get; }
        /// <summary>
        /// 层级与级别直接的外间
        /// </summary>
        string ForeignKey { get; set; }


        string LinkPropertyName2ParentEntity { get; set; }

        /// <summary>
        /// 与父级一那方关联
        /// </summary>
        ILinkPropertyInfo LinkProperty2ParentEntity { get; }

    }
}
