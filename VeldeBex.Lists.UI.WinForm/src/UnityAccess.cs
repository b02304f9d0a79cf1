using Microsoft.Practices.Unity;

namespace VeldeBex.UI.WinForm
{
    /// <summary>
    /// The application's Unity container as the list UI reaches it (the same container as VeldeBex.Unity).
    /// </summary>
    public static class Unity
    {
        public static IUnityContainer Instance
        {
            get { return VeldeBex.Unity.Instance; }
        }
    }
}
