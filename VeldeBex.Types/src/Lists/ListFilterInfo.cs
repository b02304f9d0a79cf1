/*
 * Carries a list's short code, its filter criteria text and a matching record count.
 */
using VeldeBex.Core;

namespace VeldeBex.Types.Lists
{
    public class ListFilterInfo
    {
        // public Info Properties
        public string ListShortCode { get; set; }
        public string FilterCriteria { get; set; }
        public int RecordCount { get; set; }

    }
}
