using Microsoft.Practices.Unity;

namespace IXLEDEX.Packet.Business
{
    /// <summary>
    /// The generic Resolve that the packet model calls on the container.
    /// </summary>
    internal static class UnityContainerResolveExtensions
    {
        public static T Resolve<T>(this IUnityContainer container, params ResolverOverride[] overrides)
        {
            return (T)container.Resolve(typeof(T), null, overrides);
        }
    }
}
