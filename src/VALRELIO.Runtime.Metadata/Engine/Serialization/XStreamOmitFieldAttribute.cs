using System;

namespace VALRELIO.Runtime.Metadata.Engine.Serialization
{
    /// <summary>
    /// 序列化时忽略的字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class XStreamOmitFieldAttribute : Attribute
    {
    }
}
