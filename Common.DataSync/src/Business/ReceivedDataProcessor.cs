/*
 * Takes receive packages that are in the downloaded state in the local DXReceive table and applies
 * each one. Each package's stored bytes are written as a zip into a per-sender temp folder and
 * unpacked. Its XML events are then run through handlers resolved from the Unity container by
 * event name, all inside one transaction per package. The local receive status is updated after
 * each package, and at a parent the web status is updated too. Settlement follow-up runs only
 * after every package has been tried. It uses the parent site code list at a parent, or the
 * remove-settlement flag at a child.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Ionic.Zip;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Transactions;
using Common.Types.DataSync;
using static Common.Types.DataSync.DataSyncConstants;

namespace Common.DataSync.Business
{
    /// <summary>
    /// Works through whole packages one at a time. A failure in one package is recorded against
    /// that package's receive row, and the loop goes on to the next package instead of stopping the
    /// run.
    /// </summary>
    public class ReceivedDataProcessor : IReceivedDataProcessor
    {
        private const int DX_RECV_FILES_TO_KEEP = 100;

        private IDataSyncDataAccess _DAL;
        private IPeerManager _peerManager;
        private ILogger _logger;
        /// <summary>
        /// Set at the start of each Process call. It supplies support mode, which controls event
        /// skipping, and the session ID written with each status update.
        /// </summary>
        private ISession _currentSession;
        /// <summary>
        /// Holds the event currently being handled. It is overwritten for every XML file, so after
        /// the loop it holds the last event loaded.
        /// </summary>
        private IDataExchangeEvent _event;
        private IStatusSynchronizer _statusSynchronizer;
        private int _processedDataCount;
        /// <summary>
        /// Recreated for every package, so a skip list never carries over from one receive ID to
        /// the next. Entries are compared as trimmed strings against each event's Sequence.
        /// </summary>
        private List<string> _skippedevents;

        /// <summary>
        /// Reset to zero only once downloaded data has been found. It counts packages that reached
        /// the end of their iteration, including ones whose event processing failed and was caught.
        /// </summary>
        public int ProcessedDataCount
        {
            get { return _processedDataCount; }
            private set { _processedDataCount = value; }
        }

        /// <summary>
        /// All dependencies come from the shared container at construction, so the required
        /// registrations must exist before this class is created.
        /// </summary>
        public ReceivedDataProcessor()
        {
            _DAL                 = Unity.Instance.Resolve<IDataSyncDataAccess>();
            _peerManager         = Unity.Instance.Resolve<IPeerManager>();
            _logger              = Unity.Instance.Resolve<ILogger>();
            _statusSynchronizer  = Unity.Instance.Resolve<IStatusSynchronizer>();
        }

        /// <summary>
        /// Runs only on rows already in the downloaded state. Rows whose status is changed here to
        /// success or failed are not picked up again by a later call.
        /// </summary>
        public void Process(ISession currentSession)
        {
            int receiveId = 0;
            int webDxReceiveId = 0;
            string sourcePeerId = "";
            string filter;
            DataSet dsWebDXReceive;
            int dataCount;
            // Starts as success so the early-return path leaves a sensible value. It is set to
            // failed before the loop and then set per package.
            int status = DXStatus.PROCESS_SUCCESS;
            string errorMessage = "";
            string[] fileNames;
            List<int> revertedSiteCodes;
            bool isParent = false;
            
            try
            {
                _logger.IndentLevel++;
                _currentSession = currentSession;

                // 1. Check if there is anything to process  ////////////////////////////////////////////////////////////////////////////////
                _logger.Log(3, string.Format("ReceivedDataProcessor: Checking if any data is available for processing..."));
                // The filter holds only a numeric status constant, so no quoting is needed.
                filter = string.Format("Status = {0}", DXStatus.DX_STATUS_DOWNLOADED);
                dsWebDXReceive = _DAL.GetDXReceiveInfo(null, new FilterCriteria(filter), null);
                dataCount = dsWebDXReceive.Tables[0].Rows.Count;
                if (dataCount == 0)
                {
                    _logger.Log(3, string.Format("ReceivedDataProcessor: No data in DOWNLOADED state in local. Nothing to process."));
                    // Returning here still runs the outer finally, so the logger indent raised
                    // above is restored.
                    return;
                }

                // 4.2. Process data queued for processing in web DX receive   ////////////////////////////////////////////////////////////////////////////////
                _logger.Log(3, string.Format("ReceivedDataProcessor: DOWNLOADED data found. Files to process = {0}.", dataCount));
                ProcessedDataCount = 0;
                // Assumes failure until a package's transaction body reaches its end.
                status = DXStatus.PROCESS_FAILED;
                errorMessage = "";
                revertedSiteCodes = new List<int>();
                bool removeSettlement = false;

                // Is this a parent or franchisee
                isParent = false;
                // When no detection service is registered, the code treats this machine as a child
                // and keeps isParent false.
                if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
                {
                    IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<IParentChildDetectionService>();
                    isParent = parentChildDetectionService.IsRunningAtParent();
                }

                // Each iteration has its own try/catch, so an exception from one package is logged
                // and its status is set to failed, and the next row is still processed.
                foreach (DataRow dr in dsWebDXReceive.Tables[0].Rows)
                {
                    try
                    {
                        _logger.IndentLevel++;
                        receiveId = DBValueToCLRConverter.ToInt(dr["DXReceiveId"], 0);
                        // Read for every row, but it is used only in the parent branch that
                        // updates the web status.
                        webDxReceiveId = DBValueToCLRConverter.ToInt(dr["WebDXId"], 0);  //This will be 0 in child process. We do not need it for child.

                        _logger.Log(3, string.Format("ReceivedDataProcessor: Building DXReceiveInfo object for ReceiveID = {0}.", receiveId));
                        DXReceiveInfo dxReceiveInfo = DXReceiveInfo.GetDxReceiveInfo(receiveId);

                        // Read Skipped event list from Skipped events lst file
                        _skippedevents = new List<string>();
                        // The skip file is read only in support mode. Its name is a relative path,
                        // so it is looked up in the process's current directory. For receive ID 42
                        // the name is DXRECEIVEID_42_SKIPPED_EVENTS.LST.
                        if (_currentSession.IsSupportMode)
                        {
                            string filename = "DXRECEIVEID_" + receiveId.ToString().Trim() + "_SKIPPED_EVENTS.LST";
                            if (File.Exists(filename))
                            {
                                _logger.Log(3, string.Format("ReceivedDataProcessor: Event skip file found for ReceiveID = {0}...", receiveId));
                                try
                                {
                                    // One sequence per line. Blank lines are ignored, and
                                    // surrounding whitespace is trimmed before a line is stored.
                                    StreamReader sr = File.OpenText(filename);
                                    while (!sr.EndOfStream)
                                    {
                                        string seq = sr.ReadLine().Trim();
                                        if (!string.IsNullOrEmpty(seq))
                                            _skippedevents.Add(seq);
                                    }
                                }
                                catch (Exception exp)
                                {
                                    // If the skip file cannot be read, processing goes on. Any
                                    // sequences added before the error stay in the list.
                                    _logger.Log(3, string.Format("ReceivedDataProcessor: Following error occured while processing event skip file. No events will be skipped."));
                                    _logger.LogError(exp);
                                }
                            }
                        }

                        // 4.3. Extract data into respective folders   ////////////////////////////////////////////////////////////////////////////////
                        _logger.Log(3, string.Format("ReceivedDataProcessor: Extracting compressed data from Sender {0} to byte array...", dxReceiveInfo.Sender.PeerName));
                        byte[] recByteStream = _DAL.GetBinaryDataFromDXReceive(receiveId);

                        fileNames = null;
                        // Gives temp/DataExchange/Receive. Each sender gets its own subfolder
                        // there, and its zip sits beside that subfolder, not inside it.
                        string receiveFolderPath = Path.Combine(VeldeBex.AppContext.ApplicationTempPath, "DataExchange", "Receive");
                        string tempRecFolderForSender = Path.Combine(receiveFolderPath, dxReceiveInfo.Sender.PeerCUID);
                        // The zip is named after the sender, so a later package from the same
                        // sender overwrites it.
                        string tempfileName = dxReceiveInfo.Sender.PeerCUID + ".zip";
                        if (!Directory.Exists(tempRecFolderForSender))
                        {
                            _logger.Log(3, string.Format("ReceivedDataProcessor: Creating 'Receive' folder {0}...", tempRecFolderForSender));
                            Directory.CreateDirectory(tempRecFolderForSender);
                        }
                        else
                        {
                            _logger.Log(3, string.Format("ReceivedDataProcessor: Cleaning up {0}...", tempRecFolderForSender));
                            DirectoryInfo baseDir = new DirectoryInfo(tempRecFolderForSender);
                            // Emptying the folder first means files from an earlier package of
                            // this sender cannot be picked up as events for this one.
                            DeleteFolderRecursive(baseDir);
                            Directory.CreateDirectory(tempRecFolderForSender);
                        }

                        _logger.Log(3, string.Format("ReceivedDataProcessor: Writing Byte stream to {0}...", tempfileName));
                        // Must come before extraction. ExtractZipFile finds the zip by combining
                        // the parent of the extraction folder with this same file name.
                        WriteToZipFile(recByteStream, Path.Combine(receiveFolderPath, tempfileName));

                        _logger.Log(3, "ReceivedDataProcessor: Extracting zip file...");
                        // An InvalidDataException from the entry check is caught by the
                        // per-package catch, and the package is marked failed.
                        ExtractZipFile(tempfileName, tempRecFolderForSender);

                        // Only top-level XML files are taken, so XML in subfolders of the archive
                        // is never loaded as an event.
                        fileNames = Directory.GetFiles(tempRecFolderForSender, "*.xml");
                        // sort the filenames to pick up the events in the order they were uploaded in
                        Array.Sort(fileNames);
                        // An empty archive is only logged. The transaction below then runs with no
                        // events and marks the package as successful.
                        if (fileNames.Length == 0)
                            _logger.Log(3, string.Format("ERROR: NO XML FILES FOUND IN {0}. POSSIBLE SYSTEM PROBLEM.", tempRecFolderForSender));
                        else
                            _logger.Log(3, string.Format("{0} events found for processing from {1}", fileNames.Length, dxReceiveInfo.Sender.PeerName));

                        // JIRA - QA Defect - START
                        // This is interim solution to tackle slowness problem in staging environment which is caused due to very big SETTLEMENT table from local.
                        if (isParent)
                            _DAL.TruncateStagingTables_Local();
                        // JIRA - QA Defect - END

                        // 4.4. Process data    ////////////////////////////////////////////////////////////////////////////////
                        try
                        {
                            _logger.IndentLevel++;
                            // Every handler call for this package shares one transaction. If any
                            // event throws, Complete is never reached and the whole package's
                            // handler work rolls back together.
                            using (System.Transactions.TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
                            {
                                // Kept local to the package so that a rolled-back package cannot
                                // set removeSettlement for the run.
                                bool packageRemovesSettlement = false;
                                for (int i = 0; i < fileNames.Length; i++)
                                {
                                    string fileName = fileNames[i];
                                    _logger.Log(3, string.Format("Loading event from {0}...", fileName));
                                    _event = DataExchangeEvent.Load(fileName);
                                    _event.DXReceiveInfo = dxReceiveInfo;

                                    // For parent only
                                    if (_event.EventName == "SETTLEMENT")
                                    {
                                        // The site code is recorded before the skip check. A
                                        // SETTLEMENT event that is skipped in support mode still
                                        // adds its site code for the parent settlement update.
                                        int siteCode = _DAL.GetSiteCode(_event.Sender.PeerCUID);
                                        if (!revertedSiteCodes.Contains(siteCode))
                                            revertedSiteCodes.Add(siteCode);
                                    }

                                    // The skip check happens before the handler lookup, so a
                                    // skipped event is never handled and never sets the
                                    // remove-settlement flag.
                                    if (_currentSession.IsSupportMode)
                                    {
                                        // Check if sequence is matching with sequence in skip list. If matching,Set next and continue
                                        if (_skippedevents.Contains(_event.Sequence.ToString().Trim()))
                                        {
                                            _logger.Log(3, string.Format("SKIPPING EVENT {0}, SEQUENCE {1}...", _event.EventName, _event.Sequence));
                                            continue;
                                        }
                                    }

                                    // This flag is set after the skip check and carried to the run
                                    // only once the package transaction completes.
                                    if (_event.EventName == "STLMREMOVE")
                                        packageRemovesSettlement = true;

                                    _logger.Log(3, string.Format("Getting event handler for {0}...", _event.EventName));
                                    IDXEventHandler eventHandler = null;
                                    // Handlers are registered under the event name. An
                                    // unregistered name is logged and skipped rather than failing
                                    // the package.
                                    bool registered = Unity.Instance.IsRegistered<IDXEventHandler>(_event.EventName);
                                    if (!registered)
                                    {
                                        _logger.LogSeparator();
                                        _logger.Log(3, string.Format("HANDLER IS NOT REGISTERED FOR THE EVENT {0}.", _event.EventName));
                                        _logger.Log(3, string.Format("SKIPPING THE HANDLING OF EVENT {0}.", _event.EventName));
                                        _logger.LogSeparator();
                                    }
                                    else
                                    {
                                        eventHandler = Unity.Instance.Resolve<IDXEventHandler>(_event.EventName);
                                        _logger.Log(3, string.Format("Handling event {0}...", _event.EventName));
                                        eventHandler.Handle(_event);
                                        _logger.Log(3, string.Format("Event {0} handled successfully.", _event.EventName));
                                    }
                                }

                                // Reached only when every file in the package was loaded and, if
                                // it has a handler, handled without throwing.
                                status = DXStatus.PROCESS_SUCCESS;

                                // 4.6. Update status in local and web     ////////////////////////////////////////////////////////////////////////////////
                                _logger.Log(3, string.Format("Data received successfully from {0}. Updating status in Local DXReceive...", dxReceiveInfo.Sender.PeerName));
                                // This status update runs inside the same transaction as the
                                // handlers, so it commits or rolls back with them.
                                _DAL.UpdateReceiveStatus_Local(receiveId, status, "", currentSession.SessionID);
                                _logger.Log(3, string.Format("Status is updated successfully in Local DXReceive...", dxReceiveInfo.Sender.PeerName));

                                _logger.Log(3, string.Format("Going to commit event data processing. DXReceive...", dxReceiveInfo.Sender.PeerName));
                                // If this call is not made, disposing the scope rolls back
                                // everything done inside it.
                                ts.Complete();
                                // Copied to the run-level flag only after Complete, so only
                                // committed packages can trigger the child's settlement removal.
                                if (packageRemovesSettlement)
                                    removeSettlement = true;
                                _logger.Log(3, string.Format("Event data is successfully commited. DXReceive...", dxReceiveInfo.Sender.PeerName));
                            }
                        }
                        catch (Exception exp)
                        {
                            // This catch sits outside the using block, so the scope is already
                            // disposed and rolled back when it runs.
                            _logger.LogError(exp);
                            _logger.Log(3, string.Format("ERROR while processing data from {0}", dxReceiveInfo.Sender.PeerName));
                            _logger.Log(3, string.Format("Updating ERROR status in local..."));
                            status = DXStatus.PROCESS_FAILED;
                            errorMessage = exp.Message;
                            // Runs after the rollback, so the failed status is kept even though
                            // the package's handler work was undone. Single quotes are doubled
                            // before the message is stored.
                            _DAL.UpdateReceiveStatus_Local(receiveId, status, exp.Message.Replace("'", "''"), currentSession.SessionID);
                        }
                        finally
                        {
                            _logger.IndentLevel--;
                        }

                        // Only a parent writes status back to the web receive record, keyed by its
                        // WebDXId.
                        if (isParent)
                        {
                            try
                            {
                                _logger.Log(3, string.Format("Updating last received status {0} in web. WebDXId = {1}...", DXStatus.GetStatusName(status), webDxReceiveId));
                                // Sends the current errorMessage, which is empty on success unless
                                // an earlier package in this run set it.
                                _DAL.UpdateReceiveStatus_Web(webDxReceiveId, receiveId, status, errorMessage.Replace("'", "''"));
                                _logger.Log(3, string.Format("Status updated in Web. WebDXId = {0}.", webDxReceiveId));
                            }
                            catch (Exception exp)
                            {
                                _logger.LogError(exp);
                                _logger.Log(3, string.Format("ERROR. COULD NOT UPDATE RECEIVED STATUS IN WEB. PLEASE CONTACT SUPPORT."));
                            }
                        }
                        // Web update errors are caught above, so they do not stop this count or
                        // the processing of the remaining packages.
                        ProcessedDataCount++;
                    }
                    catch (Exception exp)
                    {
                        // Catches errors from steps before the transaction, such as building the
                        // receive info, reading the bytes or writing and extracting the zip. The
                        // package is marked failed in the local table only.
                        _logger.LogError(exp);
                        _logger.Log(3, string.Format("ReceivedDataProcessor: Processing FAILED for data received from {0}. WebDXId = {1}",
                                                                                                    sourcePeerId,
                                                                                                    webDxReceiveId));
                        status = DXStatus.PROCESS_FAILED;
                        errorMessage = exp.Message;
                        _DAL.UpdateReceiveStatus_Local(receiveId, status, exp.Message.Replace("'", "''"), currentSession.SessionID);
                    }
                    finally
                    {
                        _logger.IndentLevel--;
                    }
                }

                _logger.Log(3, string.Format("ReceivedDataProcessor: All files processed."));

                // Update Settlement status only if you are parent
                if (isParent)
                {
                    //For parent we update Settlements
                    _logger.Log(3, string.Format("Updating settlement status for all dates greater than max reverted date..."));

                    // Each site code seen in SETTLEMENT events during this run is updated once,
                    // because duplicates were not added to the list.
                    foreach (int siteCode in revertedSiteCodes)
                        _DAL.UpdateSettlementStatus(siteCode);

                    _logger.Log(3, string.Format("Settlement status for all dates greater than max reverted date is updated."));
                }
                else if (!isParent & removeSettlement)
                {   //For Child and Remove settlement
                    _logger.Log(3, string.Format("Updating settlement status for all dates greater than max open date..."));
                    // Called without a site code, unlike the parent branch.
                    _DAL.UpdateSettlementStatus();
                    // Runs only when at least one committed package contained an STLMREMOVE event.
                    _DAL.DeleteEvents("SETTLEMENT");
                    _logger.Log(3, string.Format("Settlement status for all dates greater than max open date is updated."));
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        #region Helper methods

        /// <summary>
        /// The byte array is written as it is. FileMode.Create truncates any existing file of the
        /// same name.
        /// </summary>
        private void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            FileStream sendFile = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(sendFile);
            bw.Write(bytes);
            bw.Close();
        }

        private void ExtractZipFile(string zipFile, string extractLocation)
        {
            // Takes the parent of the extraction folder, which is where Process wrote the zip.
            string tempExtractionFolder = Path.GetDirectoryName(extractLocation);

            string zipFileName = Path.Combine(tempExtractionFolder, zipFile);

            using (ZipFile zip = ZipFile.Read(zipFileName))
            {
                // A trailing separator is added so the prefix test matches only paths inside the
                // folder. For example, a base of …\ABC would otherwise also accept …\ABC2\x.xml.
                string basePath = Path.GetFullPath(extractLocation);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    basePath += Path.DirectorySeparatorChar;

                foreach (ZipEntry entry in zip)
                {
                    // GetFullPath resolves segments such as .. in the entry name before the
                    // comparison.
                    string targetPath = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
                    if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidDataException(string.Format("Zip entry '{0}' lies outside the extraction folder.", entry.FileName));
                }

                // Runs only after every entry has passed the check, so an archive with one bad
                // entry extracts nothing.
                zip.ExtractAll(extractLocation, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Read-only markers are cleared before the recursive delete, because Delete can refuse to
        /// remove read-only files.
        /// </summary>
        private void DeleteFolderRecursive(DirectoryInfo baseDir)
        {
            // Applied to this folder and, through the recursion, to each subfolder before any of
            // them is deleted.
            baseDir.Attributes = FileAttributes.Normal;
            foreach (DirectoryInfo childDir in baseDir.GetDirectories())
                DeleteFolderRecursive(childDir);

            foreach (FileInfo file in baseDir.GetFiles())
                file.IsReadOnly = false;

            // Deletes this folder and whatever is left under it. Process recreates the folder
            // right after this call.
            baseDir.Delete(true);
        }

        #endregion
    }
}
