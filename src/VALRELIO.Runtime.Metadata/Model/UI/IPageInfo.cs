/*
 * Root metadata for a page, gathering its data context, query plans, actions, states, views and
 * layout; ParentPageName and IsAbstracted relate it to other pages.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Model.UI.Rules;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IPageInfo : IRootMetadataObject, IMetadataEngineAware,IBaseComponent
    {
        MetadataList<IDataItem> DataContext { get; }

        MetadataList<IQueryPlan> QueryPlans { get; }
        MetadataList<IActionInfo> Actions { get; }
        bool IsAbstracted { get; set; }
        LayoutInfo Layout { get; }
        string ParentPageName { get; set; }

        MetadataList<IStateInfo> States { get; }

        MetadataList<IBaseView> Views { get; }

        PageParamsInfo Params { get; }

        /// <summary>
        /// Rules is a plain List, unlike DataRules and ViewRules, which are MetadataLists.
        /// </summary>
        List<IDataRuleInfo> Rules { get; }

        MetadataList<IDataRuleInfo> DataRules { get; }

        MetadataList<IViewRuleInfo> ViewRules { get; }
    }
}
