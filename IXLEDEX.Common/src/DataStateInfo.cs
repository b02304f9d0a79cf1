/*
 * Holds two parallel sets of store state values, one read from a file and one from the database,
 * with matching names per pair and no logic of its own.
 */
namespace IXLEDEX.Common
{
    public class DataStateInfo
    {
        /// <summary>
        /// Each FromFile property has a FromDB twin of the same type; until set, ints default to 0
        /// and strings to null.
        /// </summary>
        public int LastDXSendIDFromFile { get; set; }
        public int LastDXReceiveIDFromFile { get; set; }
        public string storeNameFromFile { get; set; }
        public string storeCUIDFromFile { get; set; }
        public string dbVersionFromFile { get; set; }
        public string CPvalueFromFile { get; set; }

        public int LastDXSendIDFromDB { get; set; }
        public int LastDXReceiveIDFromDB { get; set; }
        public string storeNameFromDB { get; set; }
        public string storeCUIDFromDB { get; set; }
        public string dbVersionFromDB { get; set; }
        public string CPvalueFromDB { get; set; }
    }
}
