using Microsoft.Practices.Unity;

namespace IXLEDEX.DepRefBill.Business
{
    /// <summary>
    /// Resolve by type argument for the classes of this namespace that name no Unity namespace.
    /// </summary>
    internal static class UnityContainerExtensions
    {
        public static T Resolve<T>(this IUnityContainer container)
        {
            return (T)container.Resolve(typeof(T), null);
        }
    }
}
