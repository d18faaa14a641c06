/*
 * Builds or edits a business activity record through the MetadataBuilder operations. The builder
 * holds one IBizActivityInfo for its whole life: the parameterless constructor makes a new one
 * with Enabled set to true, and the other adopts an existing record. Every setter writes straight
 * into that record. GetBizActivity hands out the same record, so changes made after it is returned
 * still reach it.
 */
using System;
using System.Globalization;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    public class ActivityBuilder : MetadataBuilder
    {
        #region fields

        private readonly IBizActivityInfo _activity;

        #endregion

        #region ctor

        internal ActivityBuilder()
        {
            _activity = new BizActivityInfo();

            _activity.Enabled = true;
        }

        /// <summary>
        /// The given activity is used as is; its Enabled flag keeps whatever value it already had.
        /// </summary>
        internal ActivityBuilder(IBizActivityInfo activity)
        {
            _activity = activity;
        }

        #endregion

        public bool Enabled
        {
            get { return _activity.Enabled; }
            set { _activity.Enabled = value; }
        }

        /// <summary>
        /// 设置名称
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="alias"> </param>
        public override void SetAlias(CultureInfo culture, string alias)
        {
            _activity.Alias.SetValue(culture, alias);
        }

        /// <summary>
        /// 设置描述
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="desc"> </param>
        public override void SetDescription(CultureInfo culture, string desc)
        {
            _activity.Description.SetValue(culture, desc);
        }

        /// <summary>
        /// 获取扩展属性字典
        /// </summary>
        public override IExtendDataList ExtData
        {
            get { return _activity.ExtData; }
        }

        #region Invoker

        internal IBizActivityInfo GetBizActivity()
        {
            return _activity;
        }

        /// <summary>
        /// 添加参数值
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramType"></param>
        public void SetParaValue(string paramName, string paramValue, ParameterType paramType = ParameterType.String)
        {
            // Parameters are keyed by name, and an existing entry only has its Value replaced
            // while keeping its original Type. For example, SetParaValue("n", "1") followed by
            // SetParaValue("n", "2", t) leaves n with Value "2" and Type String, whatever t is.
            if (_activity.Params.ContainsKey(paramName))
            {
                _activity.Params[paramName].Value = paramValue;
            }
            else
            {
                // Only a new name creates a parameter, and only then is paramType applied.
                var p = new ParameterInfo()
                {
                    Name = paramName,
                    Type = paramType,
                    Value = paramValue
                };
                _activity.Params.Add(p);
            }          
        }
        #endregion

    }
}
