/*
 * Holds the id, times, run mode and state of one data-sync session and runs its two lifecycle
 * steps. InitializeSession hands the session to an optional registered creation handler.
 * CloseSession stamps the end time, marks the session closed and persists both through the data
 * access layer.
 */
using Common.Types.DataSync;
using VeldeBex;
using System;
using Microsoft.Practices.Unity;
using static VeldeBex.Unity;

namespace Common.DataSync.Business
{
    public class Session : ISession
    {
        private int _sessionId;
        private DateTime _startTime;
        private DateTime? _endTime;
        private RunMode _runMode;
        private SessionState _sessionState;
        private bool _isSupportMode;

        /// <summary>
        /// New sessions start in SessionState.None with support mode off. Within this class, only
        /// CloseSession changes the state or end time afterwards.
        /// </summary>
        public Session(int sessionId, DateTime startTime, DateTime? endTime, RunMode runMode)
        {
            _sessionId = sessionId;
            _startTime = startTime;
            _endTime = endTime;
            _runMode = runMode;
            _sessionState = SessionState.None;
            _isSupportMode = false;
        }
        public int SessionID
        {
            get
            {
                return _sessionId;
            }
            private set
            {
                _sessionId = value;
            }
        }
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            private set
            {
                _startTime = value;
            }
        }
        public DateTime? EndTime
        {
            get
            {
                return _endTime;
            }
            private set
            {
                _endTime = value;
            }
        }
        public RunMode RunMode
        {
            get
            {
                return _runMode;
            }
            private set
            {
                _runMode = value;
            }
        }
        public SessionState SessionState
        {
            get
            {
                return _sessionState;
            }
            private set
            {
                _sessionState = value;
            }
        }
        /// <summary>
        /// Unlike the other properties, this one has a public setter, so callers can switch support
        /// mode on after construction.
        /// </summary>
        public bool IsSupportMode
        {
            get
            {
                return _isSupportMode;
            }
            set
            {
                _isSupportMode = value;
            }
        }
        public void InitializeSession()
        {
            // The logger and data access are resolved from the container on each call rather than
            // held in fields.
            ILogger logger = Instance.Resolve<ILogger>();

            try
            {
                logger.IndentLevel++;

                logger.Log($"Checking and invoking SESSION CREATION event handlers for session {this._sessionId}...");

                // The handler is optional: without a registration, initialization only logs; with
                // one, the handler receives this session.
                if (Instance.IsRegistered<IDXSessionCreatedHandler>())
                {
                    logger.Log($"SESSION CREATION event handler found. Getting event handler for session {this._sessionId}...");
                    IDXSessionCreatedHandler dxSessionCreatedHandler = Instance.Resolve<IDXSessionCreatedHandler>();
                    logger.Log($"Invoking SESSION CREATION handler...");
                    dxSessionCreatedHandler.Handle(this);
                    logger.Log($"SESSION initialization done.");
                }
                else
                {
                    logger.Log($"No SESSION CREATION event handler registered.");
                }
            }
            finally
            {
                logger.IndentLevel--;
            }
        }

        public void CloseSession()
        {
            ILogger logger = Instance.Resolve<ILogger>();

            try
            {
                logger.IndentLevel++;

                IDataSyncDataAccess _DAL = Instance.Resolve<IDataSyncDataAccess>();

                logger.Log($"SessionManager: Closing session {this._sessionId}...");
                // Uses local time from DateTime.Now. The end time and Closed state are set in
                // memory before the database call, so they stay set even if the data layer's
                // CloseSession throws.
                this.EndTime = DateTime.Now;
                this.SessionState = SessionState.Closed;
                _DAL.CloseSession(this._sessionId, this.EndTime.Value);

                logger.Log($"SessionManager: Session {this._sessionId} closed. Closed time : {this.EndTime}.");
            }
            finally
            {
                logger.IndentLevel--;
            }
        }
    }
}
