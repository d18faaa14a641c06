// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation.Reflection), which no registry serves.
namespace VALRELIO.Runtime.Validation.Reflection
{
    /// <summary>
    /// A property of an <see cref="AbstractType"/>.
    /// </summary>
    public interface IProperty
    {
        string Name { get; }

        bool IsValid { get; }

        object Native { get; }
    }
}
