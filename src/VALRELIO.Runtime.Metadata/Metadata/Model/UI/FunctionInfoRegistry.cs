/*
 * Builds the list of display formatting functions the metadata editor offers: numeric, money and
 * date formatters, each with one string parameter and a default value, plus a custom entry with no
 * parameters. The RegistedFn getter fills one shared static list on its first read by calling the
 * four Init methods in a fixed order, and later reads return that same list. RegistFnName supplies
 * the names used for the entries and for SysFunNames, which lists only the three built-in
 * formatters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 元数据编辑器注册的函数信息
    /// </summary>
    public class FunctionInfoRegistry
    {

        /// <summary>
        /// 函数名称枚举
        /// </summary>
        public static class RegistFnName
        {
            /// <summary>
            /// 数值显示格式化函数
            /// </summary>
            public const string numberRenderer = "numberRenderer";

            /// <summary>
            /// 货币显示格式化函数
            /// </summary>
            public const string cnMoney = "cnMoney";

            /// <summary>
            /// 日期时间显示格式化函数
            /// </summary>
            public const string dateRenderer = "dateRenderer";

            /// <summary>
            /// 自定义显示格式化函数
            /// </summary>
            public const string custom = "custom";

            /// <summary>
            /// 系统函数名称列表（不包含自定义）
            /// </summary>
            public static List<string> SysFunNames = new List<string>()
            {
                numberRenderer,
                cnMoney,
                dateRenderer
            };

        }

        /// <summary>
        /// Shared by all callers and stays null until RegistedFn is first read.
        /// </summary>
        private static List<FunctionInfo> registedFn;
        /// <summary>
        /// 函数定义列表
        /// </summary>
        public static List<FunctionInfo> RegistedFn
        {
            get
            {
                // The list is filled only once, in the order numeric, money, date, custom, so the
                // position of an entry depends on this call order.
                if (registedFn == null)
                {
                    registedFn = new List<FunctionInfo>();

                    InitNumeric(registedFn);
                    InitMoney(registedFn);
                    InitDate(registedFn);

                    InitCustom(registedFn);
                }
                return registedFn;
            }
        }


        //数值格式化函数定义
        private static void InitNumeric(List<FunctionInfo> _registedFun)
        {
            FunctionInfo info = new FunctionInfo();
            info.Name = RegistFnName.numberRenderer;
            // GetMf stores the alias under the culture that is current when RegistedFn is first
            // read, so the text is registered for that culture alone.
            info.Alias = GetMf("数值");

            ParameterInfo param = new ParameterInfo();
            param.Name = "NumberFormat";
            param.Type = ParameterType.String;
            param.Value = "0";
            info.Params.Add(param);
            _registedFun.Add(info);

        }

        //货币格式化函数定义
        private static void InitMoney(List<FunctionInfo> _registedFun)
        {
            FunctionInfo info = new FunctionInfo();
            info.Name = RegistFnName.cnMoney;
            info.Alias = GetMf("货币");

            ParameterInfo param = new ParameterInfo();
            param.Name = "MoneyFormat";
            param.Type = ParameterType.String;
            param.Value = "cnMoney";
            info.Params.Add(param);
            _registedFun.Add(info);

        }

        //日期格式化函数定义
        private static void InitDate(List<FunctionInfo> _registedFun)
        {
            FunctionInfo info = new FunctionInfo();
            info.Name = RegistFnName.dateRenderer;
            info.Alias = GetMf("日期时间");
            ParameterInfo param = new ParameterInfo();
            param.Name = "DateFormat";
            param.Type = ParameterType.String;
            param.Value = "";
            info.Params.Add(param);
            _registedFun.Add(info);
        }

        //自定义格式化函数定义
        private static void InitCustom(List<FunctionInfo> _registedFun)
        {
            // The custom entry adds no ParameterInfo, so its Params stays as FunctionInfo creates
            // it.
            FunctionInfo info = new FunctionInfo();
            info.Name = RegistFnName.custom;
            info.Alias = GetMf("自定义");
            _registedFun.Add(info);
        }

        /// <summary>
        /// Puts one text into a new MultilingualField keyed by CultureInfo.CurrentCulture. A later
        /// culture change does not move entries that were already built.
        /// </summary>
        private static MultilingualField GetMf(string value)
        {
            MultilingualField mf = new MultilingualField();
            mf.SetValue(CultureInfo.CurrentCulture, value);
            return mf;
        }

    }
}
