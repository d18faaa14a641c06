// Stand-in for VALRELIO.Runtime.Common.RuntimeResolver of the VALRELIO platform runtime, which no registry serves.
// Finds types in host assemblies by name or by attribute.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace VALRELIO.Runtime.Common
{
    public static class RuntimeResolver
    {
        public delegate void IfDefinedAttributeThenDoAction<TAttr>(Type type, TAttr attribute) where TAttr : Attribute;

        /// <summary>
        /// Types that can be created: public, concrete classes.
        /// </summary>
        public static readonly Func<Type, bool> Predicate = t => t.IsClass && !t.IsAbstract && t.IsPublic;

        public static Func<Type, bool> IsAssignableTo(Func<Type, bool> predicate, Type target)
        {
            return t => predicate(t) && target.IsAssignableFrom(t);
        }

        /// <summary>
        /// The first type of the named assembly that matches, or null when the assembly cannot be loaded.
        /// </summary>
        public static Type ResolveRuntimeType(string assemblyName, Func<Type, bool> predicate)
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.Load(assemblyName);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            return assembly.GetTypes().FirstOrDefault(predicate);
        }

        /// <summary>
        /// Calls the action for each type of the assembly that declares the attribute itself.
        /// </summary>
        public static void ResolveRuntimeTypes<TAttr>(Assembly assembly, IfDefinedAttributeThenDoAction<TAttr> action) where TAttr : Attribute
        {
            foreach (Type type in assembly.GetTypes())
            {
                TAttr attribute = (TAttr)Attribute.GetCustomAttribute(type, typeof(TAttr), false);
                if (attribute != null)
                {
                    action(type, attribute);
                }
            }
        }
    }
}
