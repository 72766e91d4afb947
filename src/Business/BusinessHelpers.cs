using System;
using System.Linq;
using System.Reflection;

namespace Dravidor.Business
{
    public static class StringsBiz
    {
        public const string None = "None";
        public const string Search = "Search";
        public const string All = "All";
        public const string Multiple = "Multiple";
    }

    /// <summary>How a yes/no value is written.</summary>
    public enum BoolDisplay
    {
        None,
        YesNo
    }

    public static class AssemblyExtensions
    {
        public static string GetCompany(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company;
        }

        public static string GetProduct(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
        }
    }

    public static class GuidExtensions
    {
        public static bool IsNotEmpty(this Guid id)
        {
            return id != Guid.Empty;
        }
    }

    public static class SerializationWorkaround
    {
        /// <summary>
        /// Lets deserialisation find types in assemblies that are loaded but not found by name,
        /// such as those loaded from a file.
        /// </summary>
        public static void Init()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == e.Name);
        }
    }
}
