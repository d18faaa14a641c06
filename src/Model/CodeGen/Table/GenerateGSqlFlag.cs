using System;

namespace VALRELIO.Runtime.Metadata.CodeGen.Table
{
    /// <summary>
    /// 生成GSql标记
    /// </summary>
    [Flags]
    public enum GenerateGSqlFlag
    {
        Drop = 1,              //表存在就删除
        PrimaryKey = 2,        //主键
        Columns = 4,           //字段
        Index = 8,             //索引
        ForeignKey = 0x10,      //外键
        All=Drop | ForeignKey|Index|Columns|PrimaryKey  //全部
    }
}
