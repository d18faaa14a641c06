/*
 * Gives a class, enum, interface or struct the element name it uses in XML. Only one is allowed
 * per type, and it is not inherited, so a subclass needs its own.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Engine.Serialization
{
    /// <summary>
    /// 类型在XML中的别名（元素名）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Struct, Inherited = false, AllowMultiple = false)]
    public sealed class XStreamAliasAttribute : Attribute
    {
        private readonly string alias;

        public XStreamAliasAttribute(string alias)
        {
            this.alias = alias;
        }

        public string Alias
        {
            get { return this.alias; }
        }
    }
}
