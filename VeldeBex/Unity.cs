using Microsoft.Practices.Unity;

namespace VeldeBex
{
    /// <summary>
    /// The program's one Unity container.
    /// </summary>
    public static class Unity
    {
        private static readonly IUnityContainer _instance = new UnityContainer();

        public static IUnityContainer Instance
        {
            get { return _instance; }
        }
    }
}
