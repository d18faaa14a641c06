// Stand-in for the third-party NVelocity template engine, which no registry serves.
namespace NVelocity.App
{
    /// <summary>
    /// The process-wide engine: the static form of VelocityEngine (see there for the properties it honours).
    /// </summary>
    public static class Velocity
    {
        private static readonly VelocityEngine engine = new VelocityEngine();

        public static void SetProperty(string key, object value)
        {
            engine.SetProperty(key, value);
        }

        public static void AddProperty(string key, object value)
        {
            engine.AddProperty(key, value);
        }

        public static void Init()
        {
            engine.Init();
        }

        public static Template GetTemplate(string name, string encoding)
        {
            return engine.GetTemplate(name, encoding);
        }
    }
}
