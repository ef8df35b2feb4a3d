using System;
using System.ComponentModel.Design;

using ValreVex.Core.UI.Design;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines the global service provider class.
    /// </summary>
    public class GlobalServiceProvider : IServiceProvider
    {
        /// <summary>
        /// The service provider instance.
        /// </summary>
        private static GlobalServiceProvider s_serviceProvider = new GlobalServiceProvider();

        /// <summary>
        /// The type resolution service instance.
        /// </summary>
        private static TypeResolutionService s_typeResolutionService = new TypeResolutionService();

        /// <summary>
        /// Gets the global service provider instance.
        /// </summary>
        /// <value>The global service provider instance.</value>
        public static IServiceProvider ServiceProvider
        {
            get
            {
                // This is one process-wide instance; both statics are created when the class is
                // first used.
                return s_serviceProvider;
            }
        }

        /// <summary>
        /// Gets the global type resolution service instance.
        /// </summary>
        /// <value>The global type resolution service instance.</value>
        public static TypeResolutionService TypeResolutionService
        {
            get
            {
                return s_typeResolutionService;
            }
        }

        /// <summary>
        /// Returns the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>A service object of type <paramref name="serviceType"/>.-or-null if there is no service object of type <paramref name="serviceType"/>.</returns>
        public object GetService(Type serviceType)
        {
            // Only ITypeResolutionService is offered, always as the same shared instance. Every
            // other type yields null, including IServiceProvider itself.
            if (serviceType == typeof(ITypeResolutionService))
            {
                return TypeResolutionService;
            }

            return null;
        }
    }
}
