/*
 * Answers the parent-detection question with a constant: IsRunningAtParent returns false on every
 * call, without any lookup or state.
 */
using VeldeBex.Security;
using VeldeBex;

using Microsoft.Practices.Unity;
using NPOS.Types.Terminal;

namespace IXLEDEX.Security.Business
{
    public class ParentChildDetector : IParentChildDetectionService
    {
        public ParentChildDetector()
        {
        }

        public bool IsRunningAtParent()
        {
            return false;
        }
    }
}
