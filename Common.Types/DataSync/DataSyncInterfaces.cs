using System;
using System.Collections.Generic;
using System.Data;
using Common.Types.DataSync.DataExchangeCollections;

namespace Common.Types.DataSync
{
    /// <summary>
    /// A site taking part in the data exchange.
    /// </summary>
    public interface IPeer
    {
        string PeerCUID { get; }
        string PeerName { get; }
        string CP { get; }
    }

    /// <summary>
    /// Knows the local site (the base peer) and the sites it exchanges data with.
    /// </summary>
    public interface IPeerManager
    {
        IPeer BasePeer { get; }
        List<IPeer> GetPeers();
        IPeer GetPeer(string peerCUID);
        bool IsLastReceivedDataProcessed(string sourcePeerId);
    }

    /// <summary>
    /// One run of the data exchange.
    /// </summary>
    public interface ISession
    {
        int SessionID { get; }
        DateTime StartTime { get; }
        RunMode RunMode { get; }
        bool IsSupportMode { get; set; }
    }

    /// <summary>
    /// Marks the session manager registration of the data exchange.
    /// </summary>
    public interface ISessionManager
    {
    }

    /// <summary>
    /// An event published to, or received from, another site.
    /// </summary>
    public interface IDataExchangeEvent
    {
        IPeer Sender { get; }
        IPeer Receiver { get; }
        string EventName { get; }
        int Sequence { get; }
        int EventId { get; }
        DataSet Data { get; }
        DXReceiveInfo DXReceiveInfo { get; set; }
        DXSendInfo DXSendInfo { get; set; }
        void Write(string folder);
    }

    /// <summary>
    /// The log of the data exchange.
    /// </summary>
    public interface ILogger
    {
        string LogFileName { get; }
        int IndentLevel { get; set; }
        void Log(int logLevel, string text, bool withTimeStamp);
        void Log(int logLevel, string text, bool withTimeStamp = true, bool silentLog = false);
        void LogSeparator();
        void LogError(Exception ex);
    }

    /// <summary>
    /// Handles a received event of the type it is registered under.
    /// </summary>
    public interface IDXEventHandler
    {
        void Handle(IDataExchangeEvent dxEvent);
    }

    /// <summary>
    /// Runs after an event has been published.
    /// </summary>
    public interface IDXEventPublishedHandler
    {
        void Handle(IDataExchangeEvent publishedEvent);
    }

    /// <summary>
    /// Runs when a session has been created.
    /// </summary>
    public interface IDXSessionCreatedHandler
    {
        void Handle(ISession session);
    }

    /// <summary>
    /// Runs when the data exchange has completed.
    /// </summary>
    public interface IDXSyncCompletedHandler
    {
        void Handle();
    }

    /// <summary>Publishes queued events to the local exchange tables.</summary>
    public interface IQueuedPublisher
    {
    }

    /// <summary>Synchronises the exchange status between the local and the web database.</summary>
    public interface IStatusSynchronizer
    {
    }

    /// <summary>Retrieves the events not yet published to a site.</summary>
    public interface IUnpublishedEvents
    {
    }

    /// <summary>Uploads the published data to the web database.</summary>
    public interface ITransmitter
    {
    }

    /// <summary>Processes the data received from other sites.</summary>
    public interface IReceivedDataProcessor
    {
    }

    /// <summary>Downloads the data sent by other sites.</summary>
    public interface IReceiver
    {
    }

    /// <summary>Keeps the versions and change points of the sites.</summary>
    public interface IVersionManager
    {
    }

    /// <summary>Version and change point of the local site.</summary>
    public interface ICPOSVersionManager
    {
    }

    /// <summary>Manages the web database of the data exchange.</summary>
    public interface IWebDBManager
    {
    }

    /// <summary>Circulates custom patches between the sites.</summary>
    public interface ICustomPatchCirculator
    {
    }

    /// <summary>Applies web events to the web database.</summary>
    public interface IWebEventUpdater
    {
    }

    /// <summary>Retrieves the events raised on the web.</summary>
    public interface IWebEventRetriever
    {
    }
}
