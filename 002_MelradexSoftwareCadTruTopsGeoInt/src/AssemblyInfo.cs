namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;

    /// <summary>
    /// Contains the assembly informations.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal static class AssemblyInfo
    {
        /// <summary>
        /// Gets the AssemblyCompanyAttribute value.
        /// </summary>
        public static string Company
        {
            get
            {
                return GetExecutingAssemblyAttribute<AssemblyCompanyAttribute>(a => a.Company);
            }
        }

        /// <summary>
        /// Gets the AssemblyProductAttribute value.
        /// </summary>
        public static string Product
        {
            get
            {
                return GetExecutingAssemblyAttribute<AssemblyProductAttribute>(a => a.Product);
            }
        }

        /// <summary>
        /// Gets the AssemblyCopyrightAttribute value.
        /// </summary>
        public static string Copyright
        {
            get
            {
                return GetExecutingAssemblyAttribute<AssemblyCopyrightAttribute>(a => a.Copyright);
            }
        }

        /// <summary>
        /// Gets the AssemblyTrademarkAttribute value.
        /// </summary>
        public static string Trademark
        {
            get
            {
                return GetExecutingAssemblyAttribute<AssemblyTrademarkAttribute>(a => a.Trademark);
            }
        }

        /// <summary>
        /// Gets the AssemblyTitleAttribute value.
        /// </summary>
        public static string Title
        {
            get
            {
                return GetExecutingAssemblyAttribute<AssemblyTitleAttribute>(a => a.Title);
            }
        }

        /// <summary>
        /// Gets the AssemblyDescriptionAttribute value.
        /// </summary>
        public static string Description
        {
            get
            {
                return GetExecutingAssemblyAttribute<AssemblyDescriptionAttribute>(a => a.Description);
            }
        }

        /// <summary>
        /// Gets the AssemblyConfigurationAttribute value.
        /// </summary>
        public static string Configuration
        {
            get
            {
                return GetExecutingAssemblyAttribute<AssemblyConfigurationAttribute>(a => a.Configuration);
            }
        }

        /// <summary>
        /// Gets the AssemblyFileVersionAttribute value.
        /// </summary>
        public static string FileVersion
        {
            get
            {
                return GetExecutingAssemblyAttribute<AssemblyFileVersionAttribute>(a => a.Version);
            }
        }

        /// <summary>
        /// Gets the value of an executing assembly's attribute.  
        /// </summary>
        /// <typeparam name="T">The attribute type to retrieve.</typeparam>
        /// <param name="value">The value to retrieve from the attribute.</param>
        /// <returns>
        /// The value of the attribute.
        /// </returns>
        private static string GetExecutingAssemblyAttribute<T>(Func<T, string> value) where T : Attribute
        {
            T attribute = (T)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(T));
            return value.Invoke(attribute);
        }
    }
}
