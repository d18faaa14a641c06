namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务界面属性类型
    /// </summary>
    public enum BizPropertyType
    {
        /// <summary>
        /// 手动输入
        /// </summary>
        ManualInputProperty = 0, 

        /// <summary>
        /// 引用属性
        /// </summary>
        RefProperty = 1,         
 
    /// <summary>
    /// 枚举类型
    /// </summary>
        EnumProperty = 2,        

        /// <summary>
        /// 数据字典
        /// </summary>
        DataDictProperty = 3,    

        /// <summary>
        /// 计算属性
        /// </summary>
        CalcProperty = 4         
    };

}
