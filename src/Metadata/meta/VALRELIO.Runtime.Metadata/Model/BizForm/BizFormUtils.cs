/*
 * Helpers that derive URLs and business data types for forms. GetUrl finds the form page that a UI
 * activity targets. It keeps the activity parameters whose values differ from the page's input
 * parameters and merges them into the page URL through JoinUrlParameter and GetUrlParas.
 * GetBizPropertyType classifies a property and writes the result into its S_BizPropertySrc
 * extended data. DataTypeToBizDataType maps a basic data type to a business data type, refined by
 * S_BizPropertyType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public static class BizFormUtils
    {
        public static bool HasValidateDataContext(this IPageInfo pageInfo)
        {
            // True only when the first data context entry has a non-blank full type name; later
            // entries are not checked.
            return pageInfo.DataContext != null
                && pageInfo.DataContext.Count > 0
                && pageInfo.DataContext[0].DataType != null
                && !string.IsNullOrWhiteSpace(pageInfo.DataContext[0].DataType.FullTypeName);
        }
        /// <summary>
        /// 获取活动页面的URL
        /// </summary>
        /// <param name="activeInfo">活动元素</param>
        /// <returns></returns>
        public static string GetUrl(this BizActivityInfo activeInfo)
        {
            // Non-UI activities, activities outside a BizFormInfo, forms without an engine, and
            // pages without a URL all yield an empty string rather than null.
            if (activeInfo.ActivityType != BizActivityType.UIActivity)
            {
                return string.Empty;
            }
            BizFormInfo bizFormInfo = activeInfo.GetParent<BizFormInfo>();
            if (bizFormInfo == null || bizFormInfo.Engine == null)
            {
                return string.Empty;
            }
            IMetadataEngine engine = bizFormInfo.Engine;
            IBizPageBaseInfo pageinfo = null;
            foreach (var page in bizFormInfo.Pages)
            {
                // Matches on the page FullName, and the first match wins.
                if (page.FullName == activeInfo.MetadataObjectName)
                {
                    pageinfo = page;
                    break;
                }
            }
            if (pageinfo == null || string.IsNullOrWhiteSpace(pageinfo.Url))
            {
                return string.Empty;
            }
            MetadataList<ParameterInfo> paras = activeInfo.Params;
            var url = pageinfo.Url;
            Dictionary<string, string> newParas = new Dictionary<string, string>();
            foreach (ParameterInfo paraInfo in paras)
            {
                // Parameters equal to the page's own input value are skipped. For example, page
                // input size=10 with activity size=10 and id=5 leaves only id=5 to merge. Two
                // activity parameters with the same name make Add throw ArgumentException.
                if (pageinfo.Params.InputParams.Contains(paraInfo.Name)
                    && pageinfo.Params.InputParams[paraInfo.Name].Value == paraInfo.Value)
                {
                    continue;
                }
                newParas.Add(paraInfo.Name, paraInfo.Value);
            }
            return BizFormUtils.JoinUrlParameter(url, newParas);
        }
        /// <summary>
        /// 拼接URL查询
        /// </summary>
        /// <param name="url"></param>
        /// <param name="newParas">把新的参数加入到URL中，如果参数中如果已经存在参数，则替换原来的参数，如果不存在则，把新参数加入</param>
        /// <returns></returns>
        private static string JoinUrlParameter(string url, IDictionary<string, string> newParas)
        {
            // With nothing to merge, the URL is returned as it was, without being reparsed.
            if (newParas.Count == 0)
            {
                return url;
            }
            Dictionary<string, string> currentParas = GetUrlParas(url);
            foreach (var key in newParas.Keys)
            {
                if (currentParas.ContainsKey(key))
                {
                    currentParas[key] = newParas[key];
                }
                else
                {
                    currentParas.Add(key, newParas[key]);
                }
            }
            // The text up to and including the first ? is kept, then the merged pairs are joined
            // with &. For example, "a.aspx?x=1&y=2" merged with y=3 and z=4 yields x=1, y=3 and
            // z=4 after the ?. Values are written as given, with no URL encoding, and pieces that
            // GetUrlParas dropped are lost.
            int index = url.IndexOf("?");
            StringBuilder sb = new StringBuilder();
            if (index > -1)
            {

                sb.Append(url.Substring(0, index + 1));
            }
            else
            {
                sb.Append(url);
                sb.Append("?");
            }

            List<string> paras = new List<string>();
            foreach (var key in currentParas.Keys)
            {
                paras.Add(string.Format("{0}={1}", key, currentParas[key]));
            }
            sb.Append(string.Join("&", paras.ToArray()));
            return sb.ToString();
        }
        /// <summary>
        /// 获取页面的参数
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetUrlParas(string url)
        {
            Dictionary<string, string> paras = new Dictionary<string, string>();
            // Only the text after the first ? is parsed. Pieces without exactly one =, such as
            // "flag" or "a=b=c", are dropped, and for a repeated key the first value wins.
            int index = url.IndexOf("?");
            if (index == -1)
            {
                return paras;
            }
            string paraString = url.Substring(index + 1);
            string[] p = paraString.Split("&".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in p)
            {
                string[] kv = item.Split(new char[] { '=' });
                if (kv.Length == 2)
                {
                    string key = kv[0];
                    string value = kv[1];
                    if (!paras.ContainsKey(key))
                    {
                        paras.Add(key, value);
                    }
                }
            }
            return paras;
        }


        public static BizPropertyType GetBizPropertyType(Model.Entity.IPropertyInfo targetProperty)
        {
            // An existing S_BizPropertySrc value wins; an unrecognized value falls back to
            // ManualInputProperty without being rewritten.
            if (targetProperty.ExtData.HasExtendData("S_BizPropertySrc"))
            {
                switch (targetProperty.ExtData.GetValue("S_BizPropertySrc"))
                {
                    case "EnumProperty": return BizPropertyType.EnumProperty;
                    case "DataDictProperty": return BizPropertyType.DataDictProperty;
                    case "RefProperty": return BizPropertyType.RefProperty;
                    case "CalcProperty": return BizPropertyType.CalcProperty;
                    case "ManualInputProperty": return BizPropertyType.ManualInputProperty;
                }
                return BizPropertyType.ManualInputProperty;
            }
            else
            {
                // Otherwise the kind is decided in this order: enum, data dictionary, ref config,
                // formula, manual input. Each choice is written back so later calls take the first
                // branch.
                switch (targetProperty.DataType.BasicType)
                {
                    case BasicDataType.VALRELIOEnum:
                        targetProperty.ExtData.SetValue("S_BizPropertySrc", "EnumProperty");
                        return BizPropertyType.EnumProperty;
                    case BasicDataType.DataDict:
                        targetProperty.ExtData.SetValue("S_BizPropertySrc", "DataDictProperty");
                        return BizPropertyType.DataDictProperty;
                }
                //从元模型扩展属性中判断是否属于参照属性
                if (targetProperty.ExtData.HasExtendData("RefPropertyConfig"))
                {
                    targetProperty.ExtData.SetValue("S_BizPropertySrc", "RefProperty");
                    return BizPropertyType.RefProperty;
                }
                //从公式计算中去判断是否为计算属性
                if (targetProperty is IPersistentPropertyInfo && !string.IsNullOrEmpty(((IPersistentPropertyInfo)targetProperty).FormulaValue))
                {
                    targetProperty.ExtData.SetValue("S_BizPropertySrc", "CalcProperty");
                    return BizPropertyType.CalcProperty;
                }

                targetProperty.ExtData.SetValue("S_BizPropertySrc", "ManualInputProperty");
                return BizPropertyType.ManualInputProperty;
            }
        }

        /// <summary>
        /// 把GTP数据类型装换为业务控件数据类型
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static BizDataType DataTypeToBizDataType(DataType dataType, Model.Entity.IPropertyInfo targetProperty)
        {
            // DateTime, Double, Integer and String are refined by S_BizPropertyType. For example,
            // Double with BizPrice gives Price, with BizAmount gives Amount, and otherwise gives
            // Decimal.
            switch (dataType.BasicType)
            {
                case BasicDataType.Boolean:
                    return BizDataType.Bool;
                case BasicDataType.Char:
                    return BizDataType.Text;
                case BasicDataType.DateTime:
                    if (targetProperty.ExtData.HasExtendData("S_BizPropertyType", "BizDateTime"))
                    {
                        return BizDataType.Time;
                    }
                    return BizDataType.Date;
                case BasicDataType.Decimal:
                    return BizDataType.Decimal;
                case BasicDataType.Double:
                    if (targetProperty.ExtData.HasExtendData("S_BizPropertyType", "BizPrice"))
                    {
                        return BizDataType.Price;
                    }
                    else if (targetProperty.ExtData.HasExtendData("S_BizPropertyType", "BizAmount"))
                    {
                        return BizDataType.Amount;
                    }
                    return BizDataType.Decimal;
                case BasicDataType.Integer:
                    if (targetProperty.ExtData.HasExtendData("S_BizPropertyType", "BizQuantity"))
                    {
                        return BizDataType.Quantity;
                    }
                    return BizDataType.Integer;
                case BasicDataType.String:
                    if (targetProperty.ExtData.HasExtendData("S_BizPropertyType", "BizPhoto"))
                    {
                        return BizDataType.Photo;
                    }
                    return BizDataType.Text;
                case BasicDataType.BinaryBlob:
                    return BizDataType.BinaryBlob;
                // Long shares Integer, and StringClob maps to Remark.
                case BasicDataType.Long:
                    return BizDataType.Integer;
                case BasicDataType.StringClob:
                    return BizDataType.Remark;
                // Binary and reference-like types fall back to Text; any basic type not listed
                // throws.
                case BasicDataType.Binary:
                case BasicDataType.VALRELIOEnum:
                case BasicDataType.Entity:
                case BasicDataType.Query:
                case BasicDataType.Poco:
                case BasicDataType.DataDict:
                case BasicDataType.RuntimeClass:
                    return BizDataType.Text;
                default:
                    throw new Exception("不支持的数据类型:" + dataType.ToString());
            }
        }
    }
}
