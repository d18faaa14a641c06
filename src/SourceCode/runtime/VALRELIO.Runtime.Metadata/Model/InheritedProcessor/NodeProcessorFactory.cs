/*
 * Maps an XML metadata element to a processor configured with the child elements it treats
 * specially. GetProcessor switches on the element's name, and for a few names also on its parent's
 * name, and fills a fresh dictionary from child element name to an ExcludeNode descriptor. It then
 * hands that dictionary to a new NodeProcessor. The table mirrors nested metadata: a page lists
 * containers such as views and actions, each container lists its repeated entries, and each entry
 * lists its alias and its own sub-containers. No state is kept between calls, so every call builds
 * its table anew.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VALRELIO.Runtime.Metadata.Model.InheritedProcessor
{
    public static class NodeProcessorFactory
    {
        /// <summary>
        /// Returns a processor whose table is keyed by child element names. A name the switch does
        /// not list, or a parent-dependent case whose parent does not match, yields a processor
        /// built from an empty dictionary rather than null. A string switch compares by ordinal,
        /// case-sensitive equality, so "Page" would get the empty table.
        /// </summary>
        public static IMetadataProcessor GetProcessor(XmlNode node)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so a case that lists the
            // same child name twice fails at run time. Different cases can reuse keys such as
            // "alias" freely, because each call starts a new dictionary.
            Dictionary<String, ExcludeNode> nodeKeys = new Dictionary<String, ExcludeNode>();
            // Three flag shapes recur. Alias and a few others (tooltip, prompt, header, orders,
            // and dataType under field or dataItem) use (LIST, true, false). Containers mostly use
            // (LIST, false, false). Entries repeated inside a container mostly use (NODE, false,
            // true).
            switch (node.Name)
            {
                case "page":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("layout", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("params", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("actions", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("dataContext", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("views", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("states", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("extData", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("events", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("queryPlans", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("dataRules", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                // These rule entries use (NODE, false, false), unlike most repeated entries, which
                // end with true; queryPlans below has the same shape.
                case "dataRules":
                    nodeKeys.Add("uiAggregationRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiCustomRule", new ExcludeNode(NodeType.NODE,false, false));
                    nodeKeys.Add("uiDatetimeRangeRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiExprCalcRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiExprConstrRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiNotNullRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiNumberRangeRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiPropertyComparisionRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiRegexRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiStringLengthRule", new ExcludeNode(NodeType.NODE, false, false));
                    nodeKeys.Add("uiStringRule", new ExcludeNode(NodeType.NODE, false, false));
                    break;

                // The eleven rule names listed under dataRules share one table, which holds only
                // their prompt child.
                case "uiAggregationRule":
                case "uiCustomRule":
                case "uiDatetimeRangeRule":
                case "uiExprCalcRule":
                case "uiExprConstrRule":
                case "uiNotNullRule":
                case "uiNumberRangeRule":
                case "uiPropertyComparisionRule":
                case "uiRegexRule":
                case "uiStringLengthRule":
                case "uiStringRule":
                    nodeKeys.Add("prompt", new ExcludeNode(NodeType.LIST, true, false));
                    break;

                case "queryPlans":
                    nodeKeys.Add("queryPlan", new ExcludeNode(NodeType.NODE, false, false));
                    break;

                case "layout":
                    // Only a layout directly under page registers parts; a layout listed under
                    // entityCategory, or anywhere else, gets an empty table. ParentNode.Name is
                    // read with no null check, so node must have a parent (a document root's
                    // parent is the XmlDocument, named "#document").
                    if (node.ParentNode.Name == "page")
                    {
                        nodeKeys.Add("parts", new ExcludeNode(NodeType.LIST, false, false));
                    }
                    break;

                case "parts":
                    // part entries repeat, hence the NODE shape ending in true; the part case
                    // below then lists each part's own children.
                    nodeKeys.Add("part", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "part":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("viewNames", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "extData":
                    // Uses the string overload, passing "key" where other entries pass a NodeType;
                    // stateItem under a state's items is the only other entry built this way.
                    nodeKeys.Add("entry", new ExcludeNode("key", false, true));
                    break;

                case "params":
                    // params accepts both the grouped form (inputParams, outputParams) and bare
                    // param entries directly beneath it; the inputParams/outputParams case then
                    // registers param for the grouped form.
                    nodeKeys.Add("inputParams", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("outputParams", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("param", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "inputParams":
                case "outputParams":
                    nodeKeys.Add("param", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "param":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    break;

                case "actions":
                    nodeKeys.Add("action", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "action":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("tooltip", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("params", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "states":
                    nodeKeys.Add("state", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "state":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("items", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "items":
                    // What items holds depends on its parent: stateItem entries under state,
                    // nested dataSource entries under dataSource, tbItem entries under tbCategory,
                    // and resource, icon and lookup mapping entries under value. Any other parent
                    // leaves the table empty. For example, with <value><items>, the value case
                    // registers items, and this branch then registers six entry names.
                    if (node.ParentNode.Name == "state")
                    {
                        nodeKeys.Add("stateItem", new ExcludeNode("referenceName", false, true));
                    }
                    else if (node.ParentNode.Name == "dataSource")
                    {
                        // This makes data sources recursive: dataSource lists items, and items
                        // under a dataSource lists dataSource again.
                        nodeKeys.Add("dataSource", new ExcludeNode(NodeType.NODE, false, true));
                    }
                    else if (node.ParentNode.Name == "tbCategory")
                    {
                        nodeKeys.Add("tbItem", new ExcludeNode(NodeType.NODE, false, true));
                    }
                    else if (node.ParentNode.Name == "value")
                    {
                        nodeKeys.Add("resourceCssItem", new ExcludeNode(NodeType.NODE, false, true));
                        nodeKeys.Add("resourceJsItem", new ExcludeNode(NodeType.NODE, false, true));
                        nodeKeys.Add("resourceActionItem", new ExcludeNode(NodeType.NODE, false, true));
                        nodeKeys.Add("resourceResxItem", new ExcludeNode(NodeType.NODE, false, true));
                        nodeKeys.Add("nodeIconItem", new ExcludeNode(NodeType.NODE, false, true));
                        nodeKeys.Add("lookupMappingInfo", new ExcludeNode(NodeType.NODE, false, true));
                    }
                    break;

                case "dataContext":
                    nodeKeys.Add("dataSource", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "dataSource":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("dataType", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("fields", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("items", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "fields":
                    // fields under dataSource or dataItem hold field entries, and fields under
                    // entityCategory hold formField entries; other parents get nothing. Because
                    // field lists dataItem and dataItem lists fields, this structure can nest to
                    // any depth.
                    if (node.ParentNode.Name == "dataSource" || node.ParentNode.Name == "dataItem")
                    {
                        nodeKeys.Add("field", new ExcludeNode(NodeType.NODE, false, true));
                    }
                    else if (node.ParentNode.Name == "entityCategory")
                    {
                        nodeKeys.Add("formField", new ExcludeNode(NodeType.NODE, false, true));
                    }
                    break;

                case "field":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    // Here dataType uses (LIST, true, false), while the dataSource case registers
                    // it with (LIST, false, false).
                    nodeKeys.Add("dataType", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("dataItem", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "dataItem":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("dataType", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("fields", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "orders":
                    nodeKeys.Add("compOrder", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "compOrder":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "properties":
                    nodeKeys.Add("compProperty", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "compProperty":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    // SelectSingleNode with a bare name returns the first direct child element
                    // named value, or null if there is none.
                    XmlNode valueNode = node.SelectSingleNode("value");
                    // value is registered as a container only when it is present and either empty
                    // or its first child is not a text node. For example, <value>10</value> starts
                    // with a Text node and is left out, while <value/> or <value><items/></value>
                    // is registered. A CDATA first child, or a preserved whitespace node, is not
                    // XmlNodeType.Text, so it also passes.
                    if (valueNode != null && (valueNode.ChildNodes.Count == 0
                        || (valueNode.ChildNodes.Count > 0 && valueNode.ChildNodes[0].NodeType != XmlNodeType.Text)))
                    {
                        nodeKeys.Add("value", new ExcludeNode(NodeType.LIST, false, false));
                    }
                    break;

                case "value":
                    // Pairs with the items case: items under a value lists resource, icon and
                    // lookup mapping entries.
                    nodeKeys.Add("items", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "filters":
                    nodeKeys.Add("compFilter", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "compFilter":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                // views lists ten view kinds, and containerView below lists views again, so views
                // can nest inside containers without limit.
                case "views":
                    nodeKeys.Add("toolbarView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("entityView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("tabView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("gridView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("queryView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("treeView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("treeGridView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("customView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("windowView", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("containerView", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "containerView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("views", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "windowView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "toolbarView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("toolbar", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "toolbar":
                    // Toolbar chain: toolbar lists tbCategory, tbCategory lists items, and items
                    // under a tbCategory lists tbItem.
                    nodeKeys.Add("tbCategory", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "tbCategory":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("items", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "tbItem":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("events", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "events":
                    nodeKeys.Add("compEvent", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "compEvent":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("rules", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "rules":
                    nodeKeys.Add("compRule", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "compRule":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    break;

                case "entityView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("events", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("toolbar", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("categories", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "categories":
                    // categories appears under both entityView and queryView, so both reach
                    // entityCategory and, through its fields, formField entries.
                    nodeKeys.Add("entityCategory", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "entityCategory":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("fields", new ExcludeNode(NodeType.LIST, false, false));
                    // This layout gets an empty table when it is processed itself, because the
                    // layout case registers parts only when the parent is page.
                    nodeKeys.Add("layout", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "formField":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("events", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "tabView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("tabs", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "tabs":
                    nodeKeys.Add("tab", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "tab":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("events", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "gridView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("events", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("toolbar", new ExcludeNode(NodeType.LIST, false, false));
                    // header uses (LIST, true, false), the same shape as alias.
                    nodeKeys.Add("header", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("columns", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "columns":
                    nodeKeys.Add("gridColumn", new ExcludeNode(NodeType.NODE, false, true));
                    break;

                case "gridColumn":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("editor", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("renderer", new ExcludeNode(NodeType.NODE, false, true));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "renderer":
                    nodeKeys.Add("params", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "editor":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "queryView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("toolbar", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("categories", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "queryPlan":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("filters", new ExcludeNode(NodeType.LIST, false, false));
                    // orders is registered with (LIST, true, false) while filters uses (LIST,
                    // false, false); each then reaches compOrder or compFilter entries through its
                    // own case.
                    nodeKeys.Add("orders", new ExcludeNode(NodeType.LIST, true, false));
                    break;

                case "treeView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("events", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("toolbar", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "treeGridView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    nodeKeys.Add("properties", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("events", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("toolbar", new ExcludeNode(NodeType.LIST, false, false));
                    nodeKeys.Add("columns", new ExcludeNode(NodeType.LIST, false, false));
                    break;

                case "customView":
                    nodeKeys.Add("alias", new ExcludeNode(NodeType.LIST, true, false));
                    break;
            }

            // The dictionary itself is passed to NodeProcessor; no copy is made here.
            return new NodeProcessor(nodeKeys);
        }
    }
}
