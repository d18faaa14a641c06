/*
 * Reads and writes per-metadata publish settings that a business form keeps as XML in its
 * S_PublishSettings extended data. The constructor parses that XML, and falls back to an empty
 * root element when the value is missing or fails to parse. GetConifg returns a cached dictionary
 * per metadata name, seeded from that name's element attributes. WriteToBizForm copies every
 * cached dictionary back into attributes and stores the whole document again, so edits to the
 * returned dictionaries persist only after it runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public class BizFormPublishConifg
    {
        public const string IsPublish = "IsPublish";
        public const string IsCreateMenu = "IsCreateMenu";
        public const string BizFormConfig = "BizForm";

        private XmlDocument doc { get; set; }
        private Dictionary<string, Dictionary<string, string>> dictConfig;
        private IBizFormInfo _BizForm { get; set; }
        public BizFormPublishConifg(IBizFormInfo bizForm)
        {
            dictConfig = new Dictionary<string, Dictionary<string, string>>();
            _BizForm = bizForm;
            doc = new XmlDocument();
            // A null XmlResolver stops the parser from resolving external entities or DTDs.
            doc.XmlResolver = null;
            try
            {
                string value = bizForm.ExtData.GetValue("S_PublishSettings");
                if (!String.IsNullOrWhiteSpace(value))
                {
                    // Parse errors are swallowed, leaving the document empty, and the root check
                    // below then installs an empty root.
                    doc.LoadXml(value);
                }
            }
            catch { }
            XmlElement root = doc.SelectSingleNode("root") as XmlElement;
            if (root == null)
            {
                doc.InnerXml = "<root></root>";
            }
        }

        /// <summary>
        /// 获取指定的元数据的发布配置
        /// </summary>
        /// <param name="metadataName"></param>
        /// <returns></returns>
        public IDictionary<string, string> GetConifg(string metadataName)
        {
            Dictionary<string, string> config = null;
            // The first call for a name builds and caches the dictionary; later calls return that
            // same instance, including any edits made to it.
            if (!dictConfig.ContainsKey(metadataName))
            {
                config = new Dictionary<string, string>();
                dictConfig.Add(metadataName, config);
            }
            else
            {
                config = dictConfig[metadataName];
                return config;
            }
            // metadataName is used directly as an XPath step here and as an element name on write,
            // so it must be a valid XML name.
            XmlElement element = doc.SelectSingleNode("/root/" + metadataName) as XmlElement;
            if (element == null)  return config;
            foreach (XmlAttribute att in element.Attributes)
            {
                config.Add(att.Name, att.Value);
            }
            return config;
        }

        /// <summary>
        /// 把发布的配置重新写入到业务构件中
        /// </summary>
        public void WriteToBizForm()
        {
            XmlElement root = doc.SelectSingleNode("/root") as XmlElement;
            foreach (string metadataName in dictConfig.Keys)
            {
                XmlElement element = doc.SelectSingleNode("/root/" + metadataName) as XmlElement;
                if (element == null)
                {
                    element = doc.CreateElement(metadataName);
                    root.AppendChild(element);
                }
                foreach (string key in dictConfig[metadataName].Keys)
                {
                    // SetAttribute overwrites existing values; attributes missing from the
                    // dictionary stay on the element.
                    element.SetAttribute(key, dictConfig[metadataName][key]);
                }
            }
            StringBuilder sb = new StringBuilder();
            using (XmlTextWriter xmlWriter = new XmlTextWriter(new StringWriter(sb)))
            {
                doc.Save(xmlWriter);
            }
            _BizForm.ExtData.SetValue("S_PublishSettings", sb.ToString());
        }
    }
}
