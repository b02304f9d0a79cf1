/*
 * Immutable record of one sync peer: the constructor stores identifier, name, version, CP and time
 * zone strings, and each read-only property returns its stored value unchanged.
 */
namespace Common.DataSync.Business
{
    using Common.Types.DataSync;

    public class Peer : IPeer
    {
        private string _peerCUID;
        private string _peerName;
        private string _peerVersion;
        private string _peerCP;
        private string _timeZone;

        /// <summary>
        /// Arguments are all positional strings in the order CUID, name, version, CP, time zone, so
        /// a swapped pair such as version and CP still compiles and only shows up as wrong values.
        /// </summary>
        public Peer(string peerCUID, string peerName, string peerVersion, string peerCP, string peerTimeZone)
        {
            _peerCUID = peerCUID;
            _peerName = peerName;
            _peerCP = peerCP;
            _peerVersion = peerVersion;
            _timeZone = peerTimeZone;
        }

        #region Interface Properties

        public string PeerCUID
        {
            get { return _peerCUID; }
        }

        public string PeerName
        {
            get { return _peerName; }
        }

        public string Version
        {
            get { return _peerVersion; }
        }

        public string CP
        {
            get { return _peerCP; }
        }

        public string TimeZone
        {
            get { return _timeZone; }
        }

        #endregion
    }
}
