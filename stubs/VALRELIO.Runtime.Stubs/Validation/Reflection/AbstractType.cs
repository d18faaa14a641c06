// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation.Reflection), which no registry serves.
namespace VALRELIO.Runtime.Validation.Reflection
{
    /// <summary>
    /// A type that the validation framework can describe: a CLR type or, through an adapter, another type system.
    /// </summary>
    public abstract class AbstractType
    {
        private readonly AbstractType baseType;

        protected AbstractType(AbstractType baseType)
        {
            this.baseType = baseType;
        }

        public abstract string Name { get; }

        public virtual string FullName
        {
            get { return this.Name; }
        }

        public abstract bool IsValid { get; }

        protected abstract object InnerNative { get; }

        public object Native
        {
            get { return this.InnerNative; }
        }

        /// <summary>
        /// The property of that name, as the type describes it.
        /// </summary>
        public IProperty GetProperty(string propertyName)
        {
            return this.InnerGetProperty(propertyName);
        }

        protected abstract IProperty InnerGetProperty(string propertyName);

        protected abstract IField InnerGetField(string fieldName);

        public abstract IProperty[] GetProperties();

        public abstract bool IsInstanceOf(object o);
    }
}
