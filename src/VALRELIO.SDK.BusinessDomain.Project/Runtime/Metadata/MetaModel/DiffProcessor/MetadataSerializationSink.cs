/*
 * Hooks model difference processing into the metadata serialization chain. The sink acts only when
 * the chain has an engine and the root element of its document has an isUserDefine child whose
 * text parses as true. It then loads the matching system metadata from the core metadata folder
 * using the chain's full name. Serializing replaces the chain document with the split result, and
 * deserializing replaces it with the merged result. In every other case the chain document is left
 * as it was.
 */
using System.Xml;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.MetadataEngine.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.DiffProcessor
{
    public class MetadataSerializationSink : ISerializationSink
    {
        private const string CUSTOMIZED_ATTR_NAME = "isUserDefine";
        #region 实现ISerializationSink接口

        public virtual void Serialize(ISerializationChain chain)
        {
            if (chain.Engine != null)
            {
                XmlDocument differDoc = chain.Document;
                string customProperty = "false";
                // A bare name passed to SelectSingleNode finds a direct child element of the root,
                // not an attribute.
                XmlNode node = differDoc.DocumentElement.SelectSingleNode(CUSTOMIZED_ATTR_NAME);
                if (node != null)
                {
                    customProperty = node.InnerText;
                }

                bool isCustomized;
                // bool.TryParse ignores case and surrounding whitespace, so " True " counts as
                // customized. Text such as "1" or "yes" fails to parse, and the document is then
                // left unchanged.
                if (bool.TryParse(customProperty, out isCustomized))
                {
                    if (isCustomized)
                    {
                        XmlDocument sysDoc = GetSystemMetadataDocument(chain);
                        if (sysDoc != null)
                        {
                            // SplitModel works on a copy of the system document, so the loaded
                            // system document itself is not changed.
                            chain.Document = (new ModelDiffProcessor()).SplitModel(differDoc, sysDoc);
                        }
                    }
                }
            }
        }

        public virtual void Deserialize(ISerializationChain chain)
        {
            if (chain.Engine != null)
            {
                XmlDocument differDoc = chain.Document;
                string customProperty = "false";
                XmlNode node = differDoc.DocumentElement.SelectSingleNode(CUSTOMIZED_ATTR_NAME);
                if (node != null)
                {
                    customProperty = node.InnerText;
                }
                bool isCustomized;
                if (bool.TryParse(customProperty, out isCustomized))
                {
                    if (isCustomized)
                    {
                        XmlDocument sysDoc = GetSystemMetadataDocument(chain);
                        if (sysDoc != null)
                        {
                            chain.Document = (new ModelDiffProcessor()).MergeModel(differDoc, sysDoc);
                        }
                    }
                }
            }
        }

        protected virtual XmlDocument GetSystemMetadataDocument(ISerializationChain chain)
        {
            var sysStream = BusinessClassLoader.GetMetadataStream(chain.FullName, LoadFolder.CoreMetadataFolder);
            // When no system stream exists for this full name, there is nothing to compare
            // against, and both hooks leave the document as it is.
            if (sysStream == null)
            {
                return null;
            }
            XmlDocument sysDoc = new XmlDocument();
            sysDoc.Load(sysStream);
            return sysDoc;
        }
        #endregion
    }
}
