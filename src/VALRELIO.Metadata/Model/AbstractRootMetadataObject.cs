/*
 * Base for top-level metadata objects that belong to a metadata engine and are identified by
 * Namespace plus Name. The engine reference is not serialized, and it drives two switches. With no
 * engine, the object counts as being in design mode and raises no change notifications; with an
 * engine, both follow the engine's own settings. FullName joins or splits Namespace and Name, and
 * equality and hashing are based on it. GetCacheValueIf lets subclasses cache computed values at
 * run time while always recomputing in design mode.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model
{
    public abstract class AbstractRootMetadataObject : AbstractMetadataObject, IRootMetadataObject
    {
        /// <summary>
        /// Because this field is omitted from serialization, a freshly deserialized object has no
        /// engine until Engine is set. Until then DesignMode is true and NotifyEnabled is false.
        /// </summary>
        [XStreamOmitField()]
        private IMetadataEngine engine;
        private String namespace_Field;
        private String sysVersion;

        protected AbstractRootMetadataObject()
        {
        }

        /// <summary>
        /// 当前元数据对象是否为设计态对象
        /// 
        /// 规则：当前对象的元数据引擎为空或者其Designmode属性为TRUE，则将返回TRUE，否则返回FALSE
        /// </summary>
        public bool DesignMode
        {
            get
            {
                return engine==null || engine.DesignMode ;
            }
        }

        public IMetadataEngine Engine
        {
            get
            {
                return engine;
            }
            set
            {
                if (NotifyEnabled)
                {
                    IMetadataEngine oldValue = this.Engine;
                    this.engine = value;
                    OnPropertyChanged("Engine", oldValue, value);
                }
                else
                {
                    this.engine = value;
                }
            }
        }

        public override string ObjectPath
        {
            get
            {
                // A root object is the top of its own tree, so its path is always "/".
                return "/";
            }
        }

        public override Boolean NotifyEnabled
        {
            get
            {
                // A pause reported by IsPauseEvent overrides the engine. Otherwise notifications
                // need an attached engine whose NotifyEnabled is true.
                if (IsPauseEvent)
                {
                    return false;
                }
                return this.Engine != null && this.Engine.NotifyEnabled;
            }
        }

        /// <summary>
        /// 获取或设置元数据对象所属的命名空间
        /// 命名空间的作用可以与Java或.net的Package/Namespace概念类似，用来在一定程度解决可能的命名冲突。
        /// </summary>
        /// <value></value>
        [NotNullOrEmptyValidator]
        public string Namespace
        {
            get
            {
                return namespace_Field;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String oldValue = this.Namespace;
                    this.namespace_Field = value;
                    OnPropertyChanged("Namespace", oldValue, value);
                }
                else
                {
                    this.namespace_Field = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置元数据对象所属的子系统版本。
        /// SysVersion属性主要是为了方便开发人员跟踪子系统的升级
        /// </summary>
        /// <value></value>
        [NotNullOrEmptyValidator]
        public string SysVersion
        {
            get
            {
                return sysVersion;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String oldValue = this.SysVersion;
                    this.sysVersion = value;
                    OnPropertyChanged("SysVersion", oldValue, value);
                }
                else
                {
                    this.sysVersion = value;
                }
            }
        }

        /// <summary>
        /// 元数据对象的完整名（带命名空间的元数据对象的名字）
        ///   NS1.O1,按照类似java.net.ClassName的规则，结合了元数据的Namespace和Name两个属性
        /// 
        /// 该属性属于冗余数据
        /// </summary>
        public String FullName
        {
            get
            {
                // Example: Namespace "NS1" with Name "O1" gives "NS1.O1", while a null or empty
                // namespace gives just "O1".
                String ns = this.Namespace;
                String name = this.Name;
                if (ns == null || ns.Length == 0)
                {
                    return name;
                }

                return ns + "." + name;
            }
            set
            {
                // Null clears both parts. Otherwise the split is at the last dot, so "A.B.C" sets
                // Namespace to "A.B" and Name to "C", and a value with no dot changes nothing.
                // Namespace is written before Name, and the Name write can still be refused by its
                // owner list.
                if (value == null)
                {
                    this.Namespace = null;
                    this.Name = null;
                }
                else
                {
                    int index = value.LastIndexOf('.');
                    if (index >= 0)
                    {
                        this.Namespace = value.Substring(0, index);
                        this.Name = value.Substring(index + 1);
                    }
                }
            }
        }

        internal T GetCacheValueIf<T>(ref T cached, Func<T> callback)
        {
            // In design mode the callback runs on every call, and cached is neither read nor
            // written.
            if (this.DesignMode)
            {
                return callback();
            }

            // At run time the result is cached in the caller's field, using double-checked locking
            // on the callback's Method object. A callback that returns null leaves cached null, so
            // the callback runs again on the next call.
            if (cached != null)
            {
                return cached;
            }

            lock (callback.Method)
            {
                if (cached == null)
                {
                    cached = callback();
                }
            }
            return cached;
        }

        public override int GetHashCode()
        {
            // Hash and equality both follow FullName, so changing Namespace or Name changes the
            // hash. An object with an empty full name falls back to the base hash.
            String fullName = this.FullName;
            if (String.IsNullOrEmpty(fullName))
            {
                return base.GetHashCode();
            }
            return fullName.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            // Any IRootMetadataObject with the same FullName counts as equal, whatever its
            // concrete type.
            if (!(obj is IRootMetadataObject))
            {
                return false;
            }
            String fullName2 = ((IRootMetadataObject)obj).FullName;
            return this.FullName == fullName2;
        }

        public override string ToString()
        {
            return this.FullName;
        }

        /// <summary>
        /// Each concrete root type reports its kind here.
        /// </summary>
        public abstract RootObjectType ObjectType
        {
            get;
        }
    }
}
