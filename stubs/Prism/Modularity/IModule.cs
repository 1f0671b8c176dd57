// Stand-in for Prism's module contract, written from its callers.
namespace Prism.Modularity
{
    using Prism.Ioc;

    /// <summary>
    /// A part of the program that the shell loads.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Registers the module's types with the container.
        /// </summary>
        void RegisterTypes(IContainerRegistry containerRegistry);

        /// <summary>
        /// Puts the module's views into their regions, once the types are registered.
        /// </summary>
        void OnInitialized(IContainerProvider containerProvider);
    }
}
