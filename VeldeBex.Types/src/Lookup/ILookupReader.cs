/*
 * Lookup source contract: form width and height, a display name, and data, fetched with or without
 * selection.
 */
using System.Linq;

using System.Data;

namespace VeldeBex.Types.Lookup
{
    public interface ILookupReader
    {
        int LookupFormWidth { get; }
        int LookupFormHeight { get; }
        string DisplayName { get; }

        DataSet GetData();

        DataSet GetData(bool withSelection);
    }

}
