// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation.Reflection), which no registry serves.
namespace VALRELIO.Runtime.Validation.Reflection
{
    /// <summary>
    /// A member of an <see cref="AbstractType"/>.
    /// </summary>
    public abstract class AbstractMember
    {
        private readonly AbstractType declaringType;

        protected AbstractMember(AbstractType declaringType)
        {
            this.declaringType = declaringType;
        }

        public abstract string Name { get; }

        public abstract bool IsValid { get; }

        protected abstract object InnerNative { get; }

        public object Native
        {
            get { return this.InnerNative; }
        }
    }
}
