/*
 * Describes a custom page by its URL, namespace and parameter set, and keeps its auth flag in
 * extended data.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Engine;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
	/// <summary>
	/// 表示业务界面 BizCustomPageInfo 
	/// </summary>
	[XStreamAlias("bizCustomPage")]


	public class BizCustomPageInfo : AbstractMetadataObject, IBizCustomPageInfo
	{

		PageParamsInfo @params;

		public BizCustomPageInfo()
		{
			@params = new PageParamsInfo();
			// Registers the new params object as an owner-aware child under the member name
			// Params.
			OnOwnerAwareFieldChanged(null, @params, "Params");
		}
		/// <summary>
		/// Url
		/// </summary>

		public string Url { get; set; }

		/// <summary>
		/// Params
		/// </summary>

		public PageParamsInfo Params { get { return @params; } }

		/// <summary>
		/// Namespace
		/// </summary>

		public string Namespace { get; set; }

        /// <summary>
        /// 是否需要权限校验
        /// </summary>
        public bool NeedAuth
        {
            // True unless extended data has S_NeedAuth set to false, so a missing entry means auth
            // is required.
            get { return !ExtData.HasExtendData("S_NeedAuth", "false"); }
            set { ExtData.SetValue("S_NeedAuth", value ? "true" : "false"); }
        }

        #region IBizPageBaseInfo 成员

        public string FullName
        {
            // Namespace "Sales.Order" with Name "DefaultPage" gives "Sales.Order.DefaultPage"; a
            // null Namespace gives ".DefaultPage".
            get { return string.Format("{0}.{1}", Namespace, Name); }
        }

        #endregion
    }
}
