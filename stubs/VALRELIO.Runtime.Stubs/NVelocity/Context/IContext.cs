// Stand-in for the third-party NVelocity template engine, which no registry serves.
namespace NVelocity.Context
{
    /// <summary>
    /// The named values a template is merged with ($name).
    /// </summary>
    public interface IContext
    {
        /// <summary>Sets the value of the key (a null value removes the key); returns the previous value.</summary>
        object Put(string key, object value);

        /// <summary>The value of the key, or null.</summary>
        object Get(string key);

        bool ContainsKey(object key);

        /// <summary>Removes the key; returns its value.</summary>
        object Remove(object key);

        object[] Keys { get; }

        int Count { get; }
    }
}
