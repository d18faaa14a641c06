/*
 * Converts between a full user-customized metadata XML document and a difference-only form
 * measured against the system metadata, and back. SplitModel starts from a copy of the system
 * document, strips attributes and leaf elements that equal the customized ones, overwrites
 * differing values, and appends customized-only elements tagged with a pos attribute that records
 * their place. MergeModel applies such a difference document to a copy of the system document and
 * uses pos to put new elements back in place. Both walk the two trees in parallel and match each
 * element to a system sibling of the same name, narrowed by its name or key child when it has one.
 */
using System.Xml;

namespace VALRELIO.Runtime.Metadata.Model.DiffProcessor
{
    public class ModelDiffProcessor : IModelDiffProcessor
    {
        #region 成员变量
        private const string POSITION_ATTR_NAME = "pos";
        /// <summary>
        /// SplitModel sets this to the customized root's element name before the walk starts, and
        /// SplitModelIteration reads it to skip identity elements; MergeModel never uses it.
        /// </summary>
        string rootName = string.Empty;
        #endregion
        #region 对元数据进行合并
        public XmlDocument MergeModel(XmlDocument differenceDoc, XmlDocument sysDoc)
        {
            // XmlNode.Clone makes a deep copy, so the caller's system document stays unchanged and
            // all edits land on the copy.
            XmlDocument returnDoc = (XmlDocument)sysDoc.Clone();
            this.MergeModelIteration(differenceDoc.DocumentElement, returnDoc.DocumentElement);
            return returnDoc;
        }

        /// <summary>
        /// 合并差异化模型数据到系统元数据模型
        /// 采用递归的方式进行合并
        /// </summary>
        /// <param name="differenceNode">差异化模型数据差异节点</param>
        /// <param name="sysNode">系统模型数据的相同节点</param>
        private  void MergeModelIteration(XmlNode differenceNode, XmlNode sysNode)
        {
            for (int i = 0; i < differenceNode.ChildNodes.Count; i++)
            {
                XmlNode childNode = differenceNode.ChildNodes[i];

                XmlNode sysChildNode = this.GetSystemChildNode(sysNode, childNode);
                if (sysChildNode != null)
                {
                    // In merge mode, differing attribute values are overwritten and
                    // difference-only attributes are added; attributes found only on the system
                    // node remain.
                    CompareAttribute(childNode, sysChildNode, false);
                    // An element with element children is matched further down the tree; otherwise
                    // it is a leaf whose text replaces the system text.
                    if (childNode.SelectNodes("*").Count > 0)
                    {//继续处理下一层级
                        this.MergeModelIteration(childNode, sysChildNode);
                    }
                    else
                    {//本层与下一层合并 设值或替换
                        //设置值子节点存在值并且子节点有值并且子节点值与系统默认值不相同
                        if (sysChildNode.InnerText != childNode.InnerText)
                        {
                            sysChildNode.InnerText = childNode.InnerText;//重新设置系统默认值
                        }
                    }
                }
                else
                {//插入
                    XmlNode newSysNode = sysNode.AppendChild(sysNode.OwnerDocument.ImportNode(childNode, true));
                    XmlAttribute posAttr = newSysNode.Attributes[POSITION_ATTR_NAME];
                    if (posAttr != null)
                    {
                        // Removing pos keeps the marker out of the merged output, and its value,
                        // already read, indexes the system node's current children, the appended
                        // node included. For example, pos="1" under children A, B and the appended
                        // X moves X before B, giving A, X, B. An index past the end makes the
                        // indexer return null, which leaves X at the end. A non-numeric value
                        // makes int.Parse throw a FormatException.
                        newSysNode.Attributes.Remove(posAttr);
                        //根据位置添加到系统元数据模型相同的位置
                         sysNode.InsertBefore(newSysNode, sysNode.ChildNodes[int.Parse(posAttr.Value)]);
                    }
                }
            }
        }
        #endregion
        #region 对元数据进行分割
        public XmlDocument SplitModel(XmlDocument customDoc, XmlDocument sysDoc)
        {
            XmlDocument returnDoc = (XmlDocument)sysDoc.Clone();
            // rootName must be set before the walk, because SplitModelIteration compares each
            // parent's name with it to skip identity elements.
            rootName = customDoc.DocumentElement.Name;
            // The identity elements are applied to the root first, so the walk can skip them and
            // the result still carries the customized name, key, isUserDefine and namespace.
            this.HandleRootChildren(customDoc.DocumentElement, returnDoc.DocumentElement);
            this.SplitModelIteration(customDoc.DocumentElement, returnDoc.DocumentElement);
            return returnDoc;
        }



        /// <summary>
        /// 对根节点下的子节点进行处理 name key isUserDefine namespace
        /// 用户定制文档中的值覆盖系统文档中的值，系统文档中没有则添加
        /// </summary>
        private void HandleRootChildren(XmlNode customNode, XmlNode sysNode)
        {
            string[] childNames = new string[] { "name", "key", "isUserDefine", "namespace" };
            for (int i = 0; i < childNames.Length; i++)
            {
                HandleSingleElement(customNode, sysNode, childNames[i]);
            }
        }

        private void HandleSingleElement(XmlNode customNode, XmlNode sysNode, string elementName)
        {
            // A bare name finds the first direct child element with that name. When the customized
            // element is missing, the system one is left untouched.
            XmlNode customSon = customNode.SelectSingleNode(elementName);
            if (customSon == null)
            {
                return;
            }
            XmlNode sysSon = sysNode.SelectSingleNode(elementName);
            if (sysSon != null)
            {
                if (sysSon.InnerText != customSon.InnerText)
                {
                    sysSon.InnerText = customSon.InnerText;
                }
            }
            else
            {
                XmlNode newNode = sysNode.OwnerDocument.ImportNode(customSon, true);
                sysNode.AppendChild(newNode);
            }
        }

        /// <summary>
        /// 递归对元数据进行分割
        /// </summary>
        /// <param name="customNode"> 用户定制过的文档中的节点 </param>
        /// <param name="sysNode"> 实际的xml点击 </param>
        /// <remarks>
        /// 1.若与实际节点相同，并且相同的属性的值相同，则删除该节点的得相同属性
        ///  1.1 若经过1操作后该节点没有属性或该节点的数据中只有name,key,isUserdefine,namespace属性或值时，则删除该节点
        /// 2.若与实际节点相同，并且相同的属性值不同，则修改对应的属性
        /// 3.若在实际节点中没有则将该节点添加至实际节点之后
        /// </remarks>
        private void SplitModelIteration(XmlNode customNode, XmlNode sysNode)
        {
            // posIndex counts the customized children handled so far, matched or not, but not the
            // skipped identity elements. It becomes the pos attribute of appended elements.
            int posIndex = 0;
            for (int i = 0; i < customNode.ChildNodes.Count; i++)
            {
                XmlNode childNode = customNode.ChildNodes[i];
                //根节点下的直接子节点name,key,isUserDefine,namespace则直接跳过
                if (customNode.Name == rootName &&
                    (childNode.Name == "name" ||
                     childNode.Name == "key" ||
                     childNode.Name == "isUserDefine" ||
                     childNode.Name == "namespace"))
                {
                    // The skipped elements were already handled by HandleRootChildren, and they do
                    // not advance posIndex.
                    continue;
                }
                XmlNode sysChildNode = this.GetSystemChildNode(sysNode, childNode);
                if (sysChildNode != null)
                {
                    // In split mode, an attribute that is equal on both sides is removed from the
                    // system copy, a differing one takes the customized value, and a
                    // customized-only one is added, so only differences remain. Attributes present
                    // only in the system copy are kept.
                    CompareAttribute(childNode, sysChildNode, true);
                    if (childNode.SelectNodes("*").Count > 0)
                    {//继续处理下一层级
                        this.SplitModelIteration(childNode, sysChildNode);
                    }
                    else 
                    {
                        //本层直接比较 删除多余行  设值
                        if (sysChildNode.Attributes.Count == 0)
                        {//属性已经都处理完
                            // Once no attributes are left, the text decides: differing text is
                            // kept as the difference, and equal text makes the leaf redundant.
                            if (sysChildNode.InnerText != childNode.InnerText)
                            {
                                //设置差异化值 该节点上的 所有属性都一样 说明差异化的唯一地方是值不一样
                                sysChildNode.InnerText = childNode.InnerText;//包含isUserDefine属性
                            }
                            else if (sysChildNode.Name != "name" && sysChildNode.Name != "key")
                            {
                                // Identical leaves are removed except name and key, which stay so
                                // that the remaining element can still be matched by
                                // GetSystemChildNode during a merge.
                                sysNode.RemoveChild(sysChildNode);
                            }
                        }
                    }
                    //1.1 去掉最后一个节点是多余的
                    if(i == customNode.ChildNodes.Count - 1)
                    {
                        //注意customerDoc的操作位置
                        this.RemoveSelf(sysNode);         
                    }
                }
                else
                {//在真实dom插入 除了isUserDefine name constents options 其他都插入（不是差异点）
                    // A customized-only element is imported whole, with a pos attribute giving its
                    // position among the customized children, for example pos="0" for the first
                    // non-identity child. MergeModel reads this attribute and removes it.
                    XmlNode sysImportNode = sysNode.OwnerDocument.ImportNode(childNode, true);
                    ((XmlElement)sysImportNode).SetAttribute(POSITION_ATTR_NAME, posIndex.ToString());
                    sysNode.AppendChild(sysImportNode);
                }
                posIndex++; //记录插入位置
            }
        }


        /// <summary>
        /// Runs after the last customized child of a parent has been matched. It removes the system
        /// copy of that parent when only identity is left, meaning no attributes and either no
        /// children or a single name or key child. For example,
        /// &lt;field&gt;&lt;name&gt;Code&lt;/name&gt;&lt;/field&gt; is removed, while the same
        /// element with a remaining attribute or a second child stays.
        /// </summary>
        private void RemoveSelf(XmlNode sysNode)
        {
            if (sysNode.Attributes.Count == 0)
            {
                //1.1.1 没有子节点
                if (sysNode.HasChildNodes)
                {
                    //1.1.2 子节点都是name key
                    if (sysNode.ChildNodes.Count == 1  && (sysNode.FirstChild.Name == "name" || sysNode.FirstChild.Name == "key"))
                    {
                        sysNode.ParentNode.RemoveChild(sysNode);
                    }
                }
                else 
                {
                    sysNode.ParentNode.RemoveChild(sysNode);
                }
            }
        }

        #endregion
        #region 修改属性值
        /// <summary>
        /// 比较两个节点的属性 通过名称匹配属性  以用户定制为准
        /// </summary>
        /// <param name="childNode">用户定制节点</param>
        /// <param name="sysChildNode">系统节点</param>
        /// <param name="isSplit">是否是分割模型 true表示分割模型  false 表示合并模型</param>
        /// <returns>
        /// 若isSplit == false 则：
        ///                       1.若与差异化节点相同，并且相同的属性值不同，则修改对应的属性
        ///                       2.若差异化新增新属性，则添加属性至差异化节点
        /// 若isSplit == true  则：
        ///                       1.若与实际节点相同，并且相同的属性的值相同，则删除该节点的得相同属性
        ///                       2.若与实际节点相同，并且相同的属性值不同，则修改对应的属性
        ///                       3.若定制化节点新增了属性，则添加属性至实际节点
        /// </returns>
        private  void CompareAttribute(XmlNode childNode, XmlNode sysChildNode, bool isSplit)
        {   
            // Removing entries from the system node's attributes inside this loop is allowed
            // because the loop iterates the customized node's attributes, not the system ones.
            foreach (XmlAttribute attr in childNode.Attributes)
            {
                XmlAttribute sysAttr = sysChildNode.Attributes[attr.Name];
                if (sysAttr != null)
                {
                    if (isSplit)
                    {
                        if (sysAttr.Value == attr.Value)
                        {
                            sysChildNode.Attributes.Remove(sysAttr);
                        }
                        else
                        {
                            sysAttr.Value = attr.Value;
                        }
                    }
                    else
                    {
                        if (sysAttr.Value != attr.Value)
                        {
                            sysAttr.Value = attr.Value;
                        }
                    }
                }
                else
                {
                    ((XmlElement)sysChildNode).SetAttribute(attr.Name, attr.Value);
                }
            }
        }
        #endregion
        #region 辅助方法
        /// <summary>
        /// 通过自定义id查询系统元数据接中相应的节点
        /// </summary>
        private XmlNode GetSystemChildNode(XmlNode sysNode, XmlNode childNode)
        {
            string identifyNode = string.Empty;
            string identifyNodeValue = string.Empty;
            SelectNodeByIdentify(childNode, ref identifyNode, ref identifyNodeValue);
            XmlNode returnVal;
            if (!string.IsNullOrEmpty(identifyNode))
            {
                // For example, a child <property><name>Code</name>...</property> builds the XPath
                // property[name='Code'], which picks the system property whose name child has that
                // text.
                returnVal = sysNode.SelectSingleNode(string.Format("{0}[{1}='{2}']", childNode.Name, identifyNode, identifyNodeValue));
            }
            else
            {
                // Without a name or key child, the first system child with the same element name
                // is taken, so repeated unnamed siblings all match that same one.
                returnVal = sysNode.SelectSingleNode(string.Format("{0}", childNode.Name));   
            }
            return returnVal;
        }

        private void SelectNodeByIdentify(XmlNode node, ref string identifyNode, ref string identifyNodeValue)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // The first name or key child in document order wins, so an element that has both
                // uses whichever appears first.
                if (childNode.Name == "name" || childNode.Name == "key")
                {
                    identifyNode = childNode.Name;
                    identifyNodeValue = childNode.InnerText;
                    break;
                }
            }
        }
        #endregion
    }
}
