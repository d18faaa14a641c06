/*
 * Builds or edits one authorization item by attaching bindings that tie it to pages, page actions,
 * page states and service operations. Each Add method builds an AuthBindingInfo and appends it
 * only if Bindings.Contains does not report it as present. Repeated calls with the same arguments
 * therefore leave one entry, as far as that comparison goes. AddPageBinding also reads the page
 * from the metadata engine and, when the page's first data context names a type, adds a Query
 * binding for that type. GetAuthItem returns the same record the builder has been editing.
 */
using System;
using System.Globalization;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    public class AuthItemBuilder : MetadataBuilder
    {
        /// <summary>
        /// A fresh item is created here, but the second constructor overwrites it with the caller's
        /// item.
        /// </summary>
        private readonly IBizAuthItemInfo _authItem = new BizAuthItemInfo();

        internal AuthItemBuilder()
        {
        }

        internal AuthItemBuilder(IBizAuthItemInfo authItem)
        {
            _authItem = authItem;
        }

        /// <summary>
        /// 设置名称
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="alias"> </param>
        public override void SetAlias(CultureInfo culture, string alias)
        {
            _authItem.Alias.SetValue(culture, alias);
        }

        /// <summary>
        /// 设置描述
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="desc"> </param>
        public override void SetDescription(CultureInfo culture, string desc)
        {
            _authItem.Description.SetValue(culture, desc);
        }

        /// <summary>
        /// 获取扩展属性字典
        /// </summary>
        public override IExtendDataList ExtData
        {
            get { return _authItem.ExtData; }
        }

        /// <summary>
        /// 添加界面动作所属功能授权
        /// </summary>
        /// <param name="pageName">对应的界面名</param>
        /// <param name="pageAction">界面动作名</param>
        public void AddPageActionBinding(string pageName, string pageAction)
        {
            var binding = new AuthBindingInfo();
            binding.BindingType = AuthBindingType.PageAction;
            binding.MetadataObjectName = pageName;
            binding.PageAction = pageAction;
            // The duplicate check relies on the equality that Bindings.Contains applies to
            // AuthBindingInfo; a match leaves the list unchanged.
            if (!_authItem.Bindings.Contains(binding))
            {
                _authItem.Bindings.Add(binding);
            }
        }

        /// <summary>
        /// 清空功能授权项绑定的对象
        /// </summary>
        public void ClearBinding()
        {
            // Removes bindings of every kind at once, including Query bindings added by
            // AddPageBinding; the item's alias, description and extended data stay.
            _authItem.Bindings.Clear();
        }

        /// <summary>
        /// 添加界面所属功能授权
        /// </summary>
        /// <param name="pageName">对应的界面名</param>
        public void AddPageBinding(string pageName)
        {
            var binding = new AuthBindingInfo();
            binding.BindingType = AuthBindingType.Page;
            binding.MetadataObjectName = pageName;
            if (!_authItem.Bindings.Contains(binding))
            {
                _authItem.Bindings.Add(binding);
            }

            // A null result is handled below, and in that case only the Page binding is added.
            var tpage = MetadataEngineFactory.Engine.TryGetObject<IPageInfo>(pageName);
            // Each link is null- and count-checked before use, and only DataContext[0] is
            // consulted. For a page whose first data context has the type name "A.B", a Query
            // binding with MetadataObjectName "A.B" is added. Later data contexts are ignored, and
            // a blank type name adds nothing.
            if (tpage != null && tpage.DataContext != null && tpage.DataContext.Count > 0 &&
                tpage.DataContext[0].DataType != null && !string.IsNullOrWhiteSpace(tpage.DataContext[0].DataType.FullTypeName))
            {
                // The binding variable is reused for the new object; the Page binding already
                // added is unaffected.
                binding = new AuthBindingInfo();
                binding.BindingType = AuthBindingType.Query;
                binding.MetadataObjectName = tpage.DataContext[0].DataType.FullTypeName;
                if (!_authItem.Bindings.Contains(binding))
                {
                    _authItem.Bindings.Add(binding);
                }
            }
        }

        /// <summary>
        /// 添加界面状态所属功能授权
        /// </summary>
        /// <param name="pageName">对应的界面名</param>
        /// <param name="pageState">界面状态</param>
        public void AddPageStateBinding(string pageName, string pageState)
        {
            var binding = new AuthBindingInfo();
            binding.BindingType = AuthBindingType.PageState;
            binding.MetadataObjectName = pageName;
            binding.PageState = pageState;
            if (!_authItem.Bindings.Contains(binding))
            {
                _authItem.Bindings.Add(binding);
            }
        }

        /// <summary>
        /// 添加服务操作所属功能授权
        /// </summary>
        /// <param name="serviceName">服务名</param>
        /// <param name="operationName">操作名</param>
        public void AddServiceOperationBinding(string serviceName, string operationName)
        {
            var binding = new AuthBindingInfo();
            binding.BindingType = AuthBindingType.ServiceOperation;
            binding.MetadataObjectName = serviceName;
            binding.ServiceOperation = operationName;
            if (!_authItem.Bindings.Contains(binding))
            {
                _authItem.Bindings.Add(binding);
            }
        }

        #region Invoker

        /// <summary>
        /// Returns the live record, not a copy, so later builder calls keep changing what the
        /// caller holds.
        /// </summary>
        internal IBizAuthItemInfo GetAuthItem()
        {
            return _authItem;
        }

        #endregion
    }
}
