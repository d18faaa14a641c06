using System;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 扩展属性名称
    /// </summary>
    public static class ExtDataConsts 
    {
        #region 公共
        #region Sys_前缀，属于不用于记得平台内部使用的常量

        public const string True = "true";
        public const string False = "false";


        public const String ENTITY_OR_ID_MARK_KEY = "__IsEntityOrIdMark";

        #endregion//Sys_前缀，属于不用于记得平台内部使用的常量

        public const string BizComponent = "BizComponent";
        public const string CanModify = "CanModify";
        public const string CanDisplay = "CanDisplay";
        public const string IsMasterEntity = "IsMasterEntity";           //是否是主档实体或引用数据字典实体

        public const string BizDimension = "BizDimension";

        public const string RefPropertyConfig = "RefPropertyConfig";     //业务属性引用配置结果保存

        public const string RefPageConfig = "RefPageConfig";     //页面配置的页面的引用

        #endregion

        public const string DataSourceType = "DataSourceType";

        public const string DataSource_Query = "Query";

        #region Sys_开始

        /// <summary>
        /// 是否支持自定义页面: Url
        /// FormPropertyType.S
        /// </summary>
        public const string Sys_BizFormCustomPageUrl = "CustomUrl";

        /// <summary>
        /// 是否支持自定义页面: 备注、注释
        /// FormPropertyType.S
        /// </summary>
        public const string Sys_BizFormCustomPageComment = "CustomUrlComment";

        /// <summary>
        /// 鉴权控制: 是否需要对实体对象鉴权FormPropertyType.E
        /// </summary>
        public const string Sys_IsAuthControl = "S_AuthControl";

        /// <summary>
        /// 鉴权过滤器类型
        /// </summary>
        public const string Sys_AuthFilterStyle = "S_FilterStyle";

        /// <summary>
        /// 鉴权切面：授权数据对象类型
        /// </summary>
        public const string Sys_DataObjectType = "S_DataObjectType";

        /// <summary>
        /// 是否将实体的OpreationEvent,同时实现为解耦的BizEvent
        /// FormPropertyType.E
        /// </summary>
        public const string Sys_ExposeAsBizEvent = "S_ExposeAsBizEvent";


        /// <summary>
        /// 菜单设计: 是否是表单上，最后排列的菜单项目 FormPropertyType.E
        /// true或false或空字串
        /// </summary>
        public const string Sys_DefaultRefPage = "S_DefaultRefPage";

        /// <summary>
        /// 用于列表界面，表示在左边的树中也许不显示，因为可以已经在某个业务模块中出现了
        /// FormPropertyType.E
        /// </summary>
        public const string Sys_ShowInModuleTree = "ShowInModuleTree";

        /// <summary>
        /// 页面生成依赖工程
        /// FormPropertyType.E
        /// </summary>
        public const string Sys_PublishSettings = "S_PublishSettings";

        /// <summary>
        /// 单据编码
        /// NameRule
        /// </summary>
        public const string Sys_BizFormNameRule = "S_BizFormNameRule";

        /// <summary>
        /// 是否需要对页面进行鉴权
        /// FormPropertyType.S
        /// </summary>
        public const string Sys_NeedAuth = "S_NeedAuth";

        /// <summary>
        /// 实体动态发布页面
        /// </summary>
        public const string Sys_DynamicPublish = "S_DynamicPublish";

        /// <summary>
        /// 属性名称是否转化为大写
        /// </summary>
        public const string Sys_PropertyToUpper = "S_PropertyToUpper";

        /// <summary>
        /// 是否明细父节点
        /// </summary>
        public const string Sys_IsDetailParent = "S_IsDetailParent";

        /// <summary>
        /// 备注
        /// </summary>
        public const string Sys_Remark = "S_Remark";

        /// <summary>
        /// 状态设计
        /// </summary>
        public const string Sys_ActionStateConfig = "S_ActionStateCfg";

        /// <summary>
        /// 属性的业务属性配置类型
        /// </summary>
        public const string Sys_BizPropertyType = "S_BizPropertyType";

        /// <summary>
        /// 属性的业务属性的引用来源
        /// </summary>
        public const string Sys_BizPropertySource = "S_BizPropertySrc";

        /// <summary>
        /// 功能对应的JS方法
        /// </summary>
        public const string Sys_ActionRefJS = "S_ActionRefJS";

        /// <summary>
        /// 业务EmbedPropertyName前缀
        /// </summary>
        public const string Sys_BizPreStr = "S_BizPreStr";
        #endregion
    }
}
