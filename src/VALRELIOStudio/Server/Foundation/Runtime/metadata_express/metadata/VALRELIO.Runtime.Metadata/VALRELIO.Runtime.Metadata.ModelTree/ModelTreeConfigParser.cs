/*
 * Turns a model tree XML configuration into the ModelTreesConfig structure that the tree builder
 * consumes. The three public entry points load a file, a string or a stream into an XmlDocument
 * with no XML resolver, so external references in the document are not fetched. All three end in
 * ParseFromXmlDoc, which walks the root element, builds one ModelTreeConfig per modelTree element
 * and collects hideRoots entries. Selector and filter elements below are turned into node filters
 * by FillPropertyFilter and the recursive ParseFilter. Absent optional attributes fall back to
 * defaults, while a type name that Enum.Parse cannot match throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.ModelTree.Config;
using VALRELIO.Runtime.Metadata.ModelTree.Element;

using ModelTreeConfigStructs = VALRELIO.Runtime.Metadata.ModelTree.Element;
using VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl;
using VALRELIO.Runtime.Metadata.ModelTree.Filter;

namespace VALRELIO.Runtime.Metadata.ModelTree.Serializer
{
    public class ModelTreeConfigParser
    {
        /// <summary>
        /// Shared instance with no state of its own; each call builds its own XmlDocument, so calls
        /// share nothing.
        /// </summary>
        public static readonly ModelTreeConfigParser Instance = new ModelTreeConfigParser();

        public ModelTreesConfig Parse(string configFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(configFile);
            return this.ParseFromXmlDoc(doc);
        }

        public ModelTreesConfig ParseByXmlString(string xmlString)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlString);
            return this.ParseFromXmlDoc(doc);
        }

        public ModelTreesConfig ParseByStream(Stream inStream)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(inStream);
            return this.ParseFromXmlDoc(doc);
        }

        /// <summary>
        /// Only the first top-level element named exactly root is read, with case compared;
        /// comments, declarations and other top-level nodes are skipped. An empty document, or one
        /// with no root element, raises ArgumentException with the same message.
        /// </summary>
        private ModelTreesConfig ParseFromXmlDoc(XmlDocument doc)
        {
            if (!doc.HasChildNodes)
            {
                throw new ArgumentException("Could not parse modelTreeConfig!");
            }

            foreach (XmlNode rootNode in doc.ChildNodes)//修改为遍历进行根节点判断
            {
                if (rootNode is XmlElement && rootNode.Name == "root")
                {
                    ModelTreeConfigStructs.ModelTreesConfig config = new ModelTreeConfigStructs.ModelTreesConfig();
                    XmlElement rootNodeElement = (XmlElement)rootNode;
                    // Children of root may come in any order. Each modelTree becomes a tree
                    // config, and every other element is passed to TryAddHideRoots, which ignores
                    // names other than hideRoots.
                    foreach (XmlNode childNode in rootNodeElement.ChildNodes)
                    {
                        if (!(childNode is XmlElement))
                        {
                            continue;
                        }

                        XmlElement childElement = (XmlElement)childNode;
                        if (childElement.Name == "modelTree")
                        {
                            ModelTreeConfig treeStruct = CreateModelTreeStruct(childElement);
                            config.AddTree(treeStruct);
                        }
                        else
                        {
                            this.TryAddHideRoots(config, childElement);
                        }
                    }

                    return config;
                }
            }

            throw new ArgumentException("Could not parse modelTreeConfig!");
        }

        /// <summary>
        /// The id and description attributes are read as given and are null when absent;
        /// includeEmptyPackage defaults to true. Each metadataSelector child adds one
        /// RootMetadataFilter, so several selectors accumulate in order. A packageSelector replaces
        /// PackageFilter, so when there are several the last one wins. Other child elements are
        /// ignored.
        /// </summary>
        private ModelTreeConfigStructs.ModelTreeConfig CreateModelTreeStruct(XmlElement treeElement)
        {
            ModelTreeConfigStructs.ModelTreeConfig treeStruct = new ModelTreeConfigStructs.ModelTreeConfig();
            treeStruct.TreeId = AttrValue(treeElement, "id");
            treeStruct.Description = AttrValue(treeElement, "description");
            bool includeEmptyPackage = IsIncludeEmptyPackage(treeElement);
            treeStruct.IncludeEmptyPackage = includeEmptyPackage;

            ///xml节点可以无序，因此主动先检测是否是以metadataSelector开头的节点，找到节点对应的childnode，遍历组装返回                  
            foreach (XmlNode childNode in treeElement.ChildNodes)
            {
                if(childNode is XmlElement )
                {
                    XmlElement childElement = (XmlElement)childNode;
                    if (childNode.Name == "metadataSelector"){
                        var rootFilter = new ModelTreeConfigStructs.RootMetadataFilter();
                        var pathnode = AttrValue(childElement, "type");
                        // The type attribute must name a RootObjectType member with matching case.
                        // A missing attribute yields null, and Enum.Parse throws
                        // ArgumentNullException; an unknown name throws ArgumentException.
                        rootFilter.MetadataType = (RootObjectType)System.Enum.Parse(typeof(RootObjectType), pathnode);

                        var actionType = this.GetActionType(childElement);
                        rootFilter.ActionType = actionType;
                        this.FillPropertyFilter(childElement, rootFilter);
                        treeStruct.MetadataFilters.Add(rootFilter);
                    }else if (childElement.Name == "packageSelector")
                    {
                        var packFilter = new PackageNodeFilter();
                        treeStruct.PackageFilter = packFilter;
                        var actionType = this.GetActionType(childElement);
                        packFilter.ActionType = actionType;

                        //处理过滤条件
                        var compositeFilter = new CompositeFilter();
                        packFilter.Filter = compositeFilter;
                        foreach (XmlNode filterNode in childElement.ChildNodes)
                        {
                            if (!(filterNode is XmlElement))
                            {
                                continue;
                            }
                            var filter = ParseFilter((XmlElement)filterNode);
                            if (filter == null)
                            {
                                continue;
                            }
                            compositeFilter.Add(filter);
                        }
                    }
                
                }
            }           

            return treeStruct;
        }

        /// <summary>
        /// Defaults to Include. Enum.TryParse resets its out value when parsing fails, so the
        /// fallback is assigned again; an unrecognized value such as Skip yields Include.
        /// </summary>
        private ActionType GetActionType(XmlElement nodeElement)
        {
            var filterActionText = AttrValue(nodeElement, "filterAction");
            ActionType actionType = ActionType.Include;
            if (!string.IsNullOrEmpty(filterActionText) && !(Enum.TryParse(filterActionText, out actionType)))
            {
                actionType = ActionType.Include;
            }
            return actionType;
        }

        /// <summary>
        /// Defaults to true and becomes false only when the attribute parses as boolean false.
        /// FALSE gives false. The value no fails TryParse, which sets the out value to false, so it
        /// is reset to true.
        /// </summary>
        private bool IsIncludeEmptyPackage(XmlElement treeElement)
        {
            bool includeEmptyPackage = true;
            var str = AttrValue(treeElement, "includeEmptyPackage");
            if (!string.IsNullOrEmpty(str) && !(bool.TryParse(str.ToLower(), out includeEmptyPackage)))
            {
                includeEmptyPackage = true;
            }
            return includeEmptyPackage;
        }


        /// <summary>
        /// Recursively maps selector children onto parentStruct. Each contentSelector becomes a
        /// ContentNodeFilter appended to Children and is then filled from its own children, so
        /// nested selectors form a tree of the same shape. A compositeFilter child sets Filter, and
        /// a later one replaces an earlier one; other elements are ignored.
        /// </summary>
        private void FillPropertyFilter(XmlElement nodeElement, ModelTreeConfigStructs.AbstractNodeFilter parentStruct)
        {
            foreach (XmlNode childNode in nodeElement.ChildNodes)
            {
                if (!(childNode is XmlElement))
                {
                    continue;
                }
                XmlElement childElement = (XmlElement)childNode;
                if (childElement.Name == "contentSelector")
                {
                    ModelTreeConfigStructs.ContentNodeFilter cnmStruct = new ModelTreeConfigStructs.ContentNodeFilter();

                    var typeText = AttrValue(childElement, "type");
                    if (!string.IsNullOrEmpty(typeText))
                    {
                        // The value must match a PropertyType member name with the same case; an
                        // unknown value throws ArgumentException.
                        cnmStruct.Type = (PropertyType)Enum.Parse(typeof(PropertyType), typeText);
                    }
                    else
                    {//默认为Property类型
                        cnmStruct.Type = PropertyType.Property;
                    }
                    var pathnode = AttrValue(childElement, "objectPath");
                    cnmStruct.ObjectPath = pathnode;

                    var actionType = this.GetActionType(childElement);
                    cnmStruct.ActionType = actionType;

                    parentStruct.Children.Add(cnmStruct);

                    FillPropertyFilter(childElement, cnmStruct);
                }
                else if (childElement.Name == "compositeFilter")
                {
                    parentStruct.Filter =this.ParseFilter(childElement);
                }

            }
        }

        /// <summary>
        /// Returns an ExtdataFilter for extDataFilter, a CompositeFilter for compositeFilter and
        /// null for any other element name; callers use the null to drop unknown elements.
        /// Composite filters recurse, so filters nest to any depth. For example, a compositeFilter
        /// without a type that holds one extDataFilter and one unknown element gives an And
        /// composite with a single ExtdataFilter.
        /// </summary>
        private IMetadtaFilter ParseFilter(XmlElement filterElement)
        {
            if (filterElement.Name == "extDataFilter")
            {
                // Key, value and defaultValue pass through unchanged and are null when their
                // attributes are absent. An absent or unparsable operator falls back to Equal, for
                // the same TryParse reason as in GetActionType.
                string key =AttrValue(filterElement, "key");
                string value = AttrValue(filterElement, "value");
                string defaultValue= AttrValue(filterElement, "defaultValue");
                var operatorTypeText = AttrValue(filterElement, "operator");
                var operatorType = VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl.OperatorType.Equal;
                if (!string.IsNullOrEmpty(operatorTypeText) && !(Enum.TryParse(operatorTypeText, out operatorType)))
                {
                    operatorType = VALRELIO.Runtime.Metadata.ModelTree.Config.Filter.Impl.OperatorType.Equal;
                }
                return new ExtdataFilter(key,value, operatorType, defaultValue);
            }
            else if(filterElement.Name == "compositeFilter")
            {
                var filter = new VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl.CompositeFilter();
                var text = AttrValue(filterElement, "type");
                if (!string.IsNullOrEmpty(text))
                {
                    filter.Operator = (VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl.CompositeFilterOperator)System.Enum.Parse(typeof(VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl.CompositeFilterOperator), text);
                }
                else
                {//默认为And类型
                    filter.Operator = VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl.CompositeFilterOperator.And;
                }
                foreach (XmlNode childNode in filterElement.ChildNodes)
                {
                    if (!(childNode is XmlElement))
                    {
                        continue;
                    }
                    var f = ParseFilter((XmlElement)childNode);
                    if (f != null)
                    {
                        filter.Add(f);
                    }
                }
                return filter;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 读取需隐藏的根节点配置
        /// </summary>
        private void TryAddHideRoots(ModelTreesConfig config, XmlElement nodeElement)
        {
            // Acts only on an element named hideRoots. Its text is trimmed, split on commas and
            // vertical bars, and each piece trimmed again, so A, B|C yields A, B and C.
            // Consecutive separators produce empty entries, which are passed on as empty strings.
            if (nodeElement.Name == "hideRoots")
            {
                string value = nodeElement.InnerText;
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                    string[] hideRoots = value.Split(new char[] { ',', '|' });
                    Array.ForEach(hideRoots, (hideRoot) =>
                    {
                        config.AddHideRoot(hideRoot.Trim());
                    });
                }
            }
        }

        private void AppentAttri(XmlDocument doc, XmlElement element, string attrName, string attrValue)
        {
            XmlAttribute attr;
            attr = doc.CreateAttribute(attrName);
            attr.Value = attrValue;
            element.Attributes.Append(attr);

        }

        /// <summary>
        /// Returns null when the attribute is absent; callers either treat that as not set through
        /// IsNullOrEmpty or pass the null on. An attribute present with no text returns an empty
        /// string.
        /// </summary>
        private string AttrValue(XmlElement xmlElement, string attrName)
        {
            if (!xmlElement.HasAttribute(attrName))
            {
                return null;
            }

            XmlAttribute attr = xmlElement.Attributes[attrName];
            if (attr == null)
            {
                return string.Empty;
            }

            return attr.Value;
        }
    }
}
