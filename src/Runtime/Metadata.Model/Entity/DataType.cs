/*
 * Describes the type of a metadata value as a basic type category, an optional full type name and
 * a collection flag. The property setters raise change notifications through the inherited
 * notifier only while NotifyEnabled is true; the constructors, Assign and the copy constructor
 * write the fields directly and raise none. BasicRuntimeTypeName and BasicRuntimeType translate
 * the category into a CLR type name or Type, falling back to FullTypeName or null for categories
 * without a fixed CLR type. Equality compares all three fields, and the == operator adds null
 * handling on top of Equals.
 */
using System;

using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// data type definition.
    /// </summary>
    public class DataType : ValueChangeNotifier, ICloneable
    {
        private BasicDataType basicType;
        /// <summary>
        /// Holds the name of a concrete type; ToString and BasicRuntimeTypeName read it only for
        /// categories outside their fixed mappings, such as Entity or Query, and it stays null
        /// unless a constructor or the setter supplies it.
        /// </summary>
        private string fullTypeName;
        private bool isCollection;

        /// <summary>
        /// default constructor.
        /// </summary>
        public DataType()
        {
            // basicType keeps the enum's default value and fullTypeName stays null, so two default
            // instances compare equal.
            this.isCollection = false;
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="basicType">the basic type.</param>
        public DataType(BasicDataType basicType)
        {
            this.basicType = basicType;
            this.isCollection = false;
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="basicType">the basic type.</param>
        /// <param name="isCollection">whether this dataType represents a collection type.</param>
        public DataType(BasicDataType basicType, bool isCollection)
        {
            this.basicType = basicType;
            this.isCollection = isCollection;
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="basicType">the basic type.</param>
        /// <param name="fullTypeName">the name of the specific type.</param>
        public DataType(BasicDataType basicType, string fullTypeName)
        {
            this.basicType = basicType;
            this.fullTypeName = fullTypeName;
            this.isCollection = false;
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="basicType">the basic type.</param>
        /// <param name="fullTypeName">the name of the specific type.</param>
        /// <param name="isCollection">whether this dataType represents a collection type.</param>
        public DataType(BasicDataType basicType, string fullTypeName, bool isCollection)
        {
            this.basicType = basicType;
            this.fullTypeName = fullTypeName;
            this.isCollection =isCollection;
        }

        /// <summary>
        /// value of basic type.
        /// </summary>
        public BasicDataType BasicType
        {
            get { return basicType; }
            set
            {
                // The old value is read before the field is overwritten so that OnPropertyChanged
                // receives both the previous and the new value; with notifications disabled the
                // field is set silently.
                if (NotifyEnabled)
                {
                    BasicDataType old = this.BasicType;
                    this.basicType = value;
                    OnPropertyChanged("BasicType", old, value);
                }
                else
                    this.basicType = value;
            }
        }

        /// <summary>
        /// name of specific type.
        /// <seealso cref="BasicDataType"/>,<seealso cref="BasicDataType.VALRELIOEnum"/>,
        /// <seealso cref="BasicDataType.Entity"/>, <seealso cref="BasicDataType.Poco"/>, 
        /// <seealso cref="BasicDataType.RuntimeClass"/>, <seealso cref="BasicDataType.Query"/>
        /// </summary>
        [DataTypeFullTypeNameValidator]
        [PropertyDataTypeFullTypeNameExistValidator]
        public string FullTypeName
        {
            get { return fullTypeName; }
            set
            {
                if (NotifyEnabled)
                {
                    String old = FullTypeName;
                    fullTypeName = value;
                    OnPropertyChanged("FullTypeName", old, value);
                }
                else
                    fullTypeName = value;
            }
        }

        /// <summary>
        /// whether this dataType represents a collection.
        /// </summary>
        public bool IsCollection
        {
            get { return isCollection; }
            set
            {
                if (NotifyEnabled)
                {
                    bool old = this.isCollection;
                    this.isCollection = value;
                    OnPropertyChanged("IsCollection", old, value);
                }
                else
                    this.isCollection = value;
            }
        }

        /// <summary>
        /// Maps the category to a CLR full type name, for example Integer gives "System.Int32",
        /// Binary and BinaryBlob both give "System.Byte[]", and String and StringClob both give
        /// "System.String".
        /// </summary>
        public String BasicRuntimeTypeName
        {
            get
            {
                switch (this.BasicType)
                {
                    case BasicDataType.Integer:
                        {
                            return typeof(Int32).FullName;
                        }
                    case BasicDataType.Long:
                        {
                            return typeof(Int64).FullName;
                        }
                    case BasicDataType.Double:
                        {
                            return typeof(Double).FullName;
                        }
                    case BasicDataType.DateTime:
                        {
                            return typeof(DateTime).FullName;
                        }
                    case BasicDataType.Char:
                        {
                            return typeof(System.Char).FullName;
                        }
                    case BasicDataType.Boolean:
                        {
                            return typeof(Boolean).FullName;
                        }
                    case BasicDataType.String:
                    case BasicDataType.StringClob:
                        {
                            return typeof(String).FullName;
                        }
                    case BasicDataType.Decimal:
                        {
                            return typeof(System.Decimal).FullName;
                        }

                    case BasicDataType.Binary:
                    case BasicDataType.BinaryBlob:
                        {
                            return typeof(System.Byte[]).FullName;
                        }
                    case BasicDataType.DataDict:
                        {
                            // DataDict has a fixed runtime class name given as a string rather
                            // than through typeof.
                            return "VALRELIO.Runtime.DataObject.DataDict";
                        }
                    default:
                        // Any other category, such as Entity or Poco, has no built-in mapping and
                        // returns FullTypeName, which may be null.
                        return FullTypeName;
                }

            }
        }

        /// <summary>
        /// Follows the same mapping as BasicRuntimeTypeName but returns Type objects, covering only
        /// the built-in scalar and binary categories.
        /// </summary>
        public Type BasicRuntimeType
        {
            get
            {
                switch (this.BasicType)
                {
                    case BasicDataType.Integer:
                        {
                            return typeof(Int32);
                        }
                    case BasicDataType.Long:
                        {
                            return typeof(Int64);
                        }
                    case BasicDataType.Double:
                        {
                            return typeof(Double);
                        }
                    case BasicDataType.DateTime:
                        {
                            return typeof(DateTime);
                        }
                    case BasicDataType.Char:
                        {
                            return typeof(System.Char);
                        }
                    case BasicDataType.Boolean:
                        {
                            return typeof(Boolean);
                        }
                    case BasicDataType.String:
                    case BasicDataType.StringClob:
                        {
                            return typeof(String);
                        }
                    case BasicDataType.Decimal:
                        {
                            return typeof(System.Decimal);
                        }

                    case BasicDataType.Binary:
                    case BasicDataType.BinaryBlob:
                        {
                            return typeof(Byte[]);
                        }
                    // DataDict and every named-type category land here and yield null, so callers
                    // must handle a null Type even when BasicRuntimeTypeName returns a name.
                    default:
                        return null;
                }

            }
        }

        /// <summary>
        /// For named-type categories the text is FullTypeName, possibly null; for the rest it is
        /// the enum member name, so BasicDataType.Integer prints as "Integer".
        /// </summary>
        public override string ToString()
        {
            switch (BasicType)
            {
                case BasicDataType.Entity:
                case BasicDataType.Poco:
                case BasicDataType.RuntimeClass:
                case BasicDataType.VALRELIOEnum:
                case BasicDataType.Query:
                    return FullTypeName;
                default:
                    return BasicType.ToString();
            }
        }

        #region ICloneable 成员

        /// <summary>
        /// Explicit interface implementation, so callers holding a DataType get the strongly typed
        /// Clone instead of object.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        //called by the clone method.
        private DataType(DataType dataType)
        {
            // Copies the three fields directly, so constructing the copy raises no change
            // notification.
            this.basicType = dataType.basicType;
            this.isCollection = dataType.isCollection;
            this.fullTypeName = dataType.fullTypeName;
        }

        public DataType Clone()
        {
            return new DataType(this);
        }

        /// <summary>
        /// Overwrites this instance's three fields from the argument without going through the
        /// property setters, so no OnPropertyChanged is raised even when NotifyEnabled is true; a
        /// null argument throws NullReferenceException on the first field read.
        /// </summary>
        public void Assign(DataType dataType)
        {
            this.basicType = dataType.basicType;
            this.isCollection = dataType.isCollection;
            this.fullTypeName = dataType.fullTypeName;
        }

        public override bool Equals(object obj)
        {
            // A null obj or an object of another type fails the is test and returns false.
            if (false == obj is DataType)
            {
                return false;
            }
            else
            {
                DataType other = obj as DataType;
                // String.Equals is the static overload, so two null FullTypeName values compare
                // equal and the comparison is ordinal and case-sensitive.
                if (this.BasicType == other.BasicType
                    && this.IsCollection == other.IsCollection
                    && String.Equals(this.FullTypeName, other.FullTypeName))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        public static bool operator ==(DataType dt1, DataType dt2)
        {
            bool dt1IsNull = Object.ReferenceEquals(dt1, null);
            bool dt2IsNull = Object.ReferenceEquals(dt2, null);
            
            // Identical references, including both operands being null, are equal without calling
            // Equals.
            bool isSameReference = Object.ReferenceEquals(dt1, dt2);
            if (isSameReference)
            {
                return true;
            }

            // Reaching here with dt1 null means dt2 is a different, non-null reference, so the
            // result is false.
            if (dt1IsNull)
            {
                if (dt2IsNull)
                    return true;
                else
                    return false;
            }

            // dt1 is non-null here, so Equals handles a null dt2 by returning false.
            return dt1.Equals(dt2);
        }

        public static bool operator !=(DataType dt1, DataType dt2)
        {
            // Defined as the negation of ==, so both operators share the same null and field
            // rules.
            return !(dt1 == dt2);
        }
    }

   
}
