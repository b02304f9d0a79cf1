/*
 * Enumerates three session states: Open, Closed and a catch-all Any.
 */
namespace IXLEDEX.Settlement.Business
{
    enum SessionStates
    {
        Open,
        Closed,
        Any
    }
}
