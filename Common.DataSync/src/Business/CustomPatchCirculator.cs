/*
 * Moves custom patches between the local database and the web database through _DAL, and keeps
 * their status codes in step on both sides. Circulate copies uncirculated local patches to the web
 * and marks them 10 locally. Download takes this site's uploaded patches from the web and stores
 * them locally; for a custom data gatherer patch it also unpacks the patch zip, runs the queries
 * listed in CustomPatch.xml and pushes the binary-serialized result back to the web.
 * UpdateReceiveDataStatus_Web reports the local outcomes 30 and -10 back to the web.
 * ProcessCustomPatches pulls web outcomes into local rows, and for gatherer patches it loads the
 * gathered data into per-site Oracle analysis tables. The public methods raise _logger.IndentLevel
 * on entry and lower it in a finally block, so log lines nest per patch.
 */
using Common.Types.DataSync;
using System;
using System.Linq;
using Quartz;
using System.Transactions;
using Oracle.ManagedDataAccess.Client;
using Common.DataSync.Infrastructure;
using System.Data;
using System.IO;
using Ionic.Zip;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using VeldeBex;
using Microsoft.Practices.Unity;


namespace Common.DataSync.Business
{
    /// <summary>
    /// Status codes used across the methods: 0 unsent, 10 uploaded, 30 done and -10 failed,
    /// matching the code's own comments and the local filter in ProcessCustomPatches.
    /// </summary>
    public class CustomPatchCirculator : ICustomPatchCirculator
    {
        #region MEMBERS

        /// <summary>
        /// Every database read and write of this class goes through this object, for both the
        /// _Local and the _Web calls.
        /// </summary>
        IDataSyncDataAccess _DAL;
        ILogger _logger;
        /// <summary>
        /// BasePeer.PeerCUID identifies the current site when querying the web; BasePeer.PeerName
        /// only appears in log text.
        /// </summary>
        IPeerManager _peerManager;
        int _transmitCount;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Resolves its collaborators from the VeldeBex Unity container, so those registrations
        /// must exist before the first instance is created; Resolve throws for an unregistered
        /// interface.
        /// </summary>
        public CustomPatchCirculator()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncDataAccess>();
            _logger = VeldeBex.Unity.Instance.Resolve<ILogger>();
            _peerManager = VeldeBex.Unity.Instance.Resolve<IPeerManager>();
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Pushes each locally uncirculated patch to the web database and only then marks it 10
        /// locally, so a failing web insert leaves that local row unmarked.
        /// </summary>
        public void Circulate()
        {
            try
            {
               
                // Balanced by the decrement in the outer finally, which also runs on the early
                // return below.
                _logger.IndentLevel++;

                _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Getting uncirculated patches..."), true);

                // Only the first table of the result is read; an empty table ends the run after a
                // log message.
                DataSet ds = _DAL.GetUnCirculatedPatches_Local();

                if (ds.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: No patch found to circulate."), true);
                    return;
                }

                // There is no catch inside the loop: an exception on one row leaves this method,
                // rows already handled keep status 10, and later rows are not handled in this
                // call.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    try
                    {
                        _logger.IndentLevel++;

                        int patchId;
                        int patchCirculationId;
                        string patchName;
                        string patchDescription;
                        int isMandatory;
                        string siteCUId;
                        string error;
                        DateTime? executedOn;
                        int status = 0;
                        DateTime createdOn;
                        int customDataGatherer;
        
                        ///
                        /// Get the values from the datarows
                        /// 
                        patchId = DBValueToCLRConverter.ToInt(dr["PATCHID"], 0);
                        patchCirculationId = DBValueToCLRConverter.ToInt(dr["PATCHCIRCULATIONID"], 0);
                        patchName = DBValueToCLRConverter.ToString(dr["PATCHNAME"], "");
                        patchDescription = DBValueToCLRConverter.ToString(dr["PATCHDESCRIPTION"], "");
                        isMandatory = DBValueToCLRConverter.ToInt(dr["ISMANDATORY"], 0);
                        siteCUId = DBValueToCLRConverter.ToString(dr["RECEIVERCUID"], "");
                        error = DBValueToCLRConverter.ToString(dr["ERRORTEXT"], "");
                        executedOn = DBValueToCLRConverter.ToNullableDateTime (dr["EXECUTEDON"]);
                        status = 10; //Uploaded it need to be 10 here because this is already checked in the select query section
                        // Reads the same EXECUTEDON column as executedOn but falls back to the
                        // current time, so the web row always gets a non-null creation time.
                        createdOn = DBValueToCLRConverter.ToDateTime(dr["EXECUTEDON"], DateTime.Now);
                        // Download later branches on this flag as read back from the web rows; the
                        // value 1 selects the data gathering path.
                        customDataGatherer = DBValueToCLRConverter.ToInt(dr["CUSTOMDATAGATHERER"], 0);


                        ///
                        ///Store the patch in the central storage - web
                        /// 
                        _DAL.InsertCustomPatch_Web(patchCirculationId, patchId, patchName, patchDescription, isMandatory, error, siteCUId, executedOn, status, createdOn, customDataGatherer);


                        //
                        //change the patch status in the source (work flow change - project wise the changes introduced,calling the procedure after all the inster query requried
                        _DAL.UpdateSendPatchStatus_Local(patchCirculationId,10); //'Uploaded'
                    }

                    
                    finally
                    {
                        // Restores the indent for each row even when the web insert or the status
                        // update throws.
                        _logger.IndentLevel--;
                    }
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Fetches the patches the web holds in uploaded state for this site and handles each one.
        /// It records the patch locally if new, runs the data gathering queries when the flag is 1,
        /// sends the gathered bytes (or null) to the web, and sets the local status to 30.
        /// </summary>
        public void Download()
        {
            try
            {
                _logger.IndentLevel++;

                _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Checking for uploaded patches for site {0} in web db...",_peerManager.BasePeer.PeerCUID), true);

               // The query is given this site's PeerCUID; UpdateReceiveDataStatus_Web makes the
               // same call.
               DataSet dsUploadedPatches = _DAL.GetUploadedPatches_Web(_peerManager.BasePeer.PeerCUID);

                if (dsUploadedPatches.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: No patch found in 'UPLOADED' state for {0} in web.",_peerManager.BasePeer.PeerName ), true);
                    return;
                }

                // Each row has its own try/finally for the log indent only; an exception rethrown
                // from the gathering step leaves the loop.
                foreach (DataRow dr in dsUploadedPatches.Tables[0].Rows)
                {
                    try
                    {
                        _logger.IndentLevel++;

                        int patchId;
                        int patchCirculationId;
                        string patchName;
                        string patchDescription;
                        int isMandatory;
                        string sendercuid;
                        string error;
                        DateTime? executedOn;
                        int status;
                        DateTime createdOn;
                        int customDataGatherer;
                        // Stays null for patches whose flag is not 1, and that null is what
                        // InsertGatheredDataInWeb receives for them.
                        byte[] customPatchBinaryData=null;
                        /// Get the values from the datarows
                        /// 
                        patchId = DBValueToCLRConverter.ToInt(dr["PATCHID"], 0);
                        patchCirculationId = DBValueToCLRConverter.ToInt(dr["PATCHCIRCULATIONID"], 0);
                        patchName = DBValueToCLRConverter.ToString(dr["PATCHNAME"], "");
                        patchDescription = DBValueToCLRConverter.ToString(dr["PATCHDESCRIPTION"], "");
                        isMandatory = DBValueToCLRConverter.ToInt(dr["ISMANDATORY"], 0);
                        sendercuid = DBValueToCLRConverter.ToString(dr["SENDERCUID"], "");
                        error = DBValueToCLRConverter.ToString(dr["ERRORTEXT"], "");
                        executedOn = DBValueToCLRConverter.ToNullableDateTime(dr["EXECUTEDON"]);
                        status = DBValueToCLRConverter.ToInt(dr["STATUS"], 0);
                        // The creation time of the local copy is the download time, not a value
                        // from the web row.
                        createdOn = DateTime.Now;
                        customDataGatherer = DBValueToCLRConverter.ToInt(dr["CustomDataGatherer"], 0);

                        _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Checking for patch with this id {0} in local db...", patchCirculationId), true);
                        // Only the row count of this result is used below, to tell whether the
                        // patch already exists locally.
                        DataSet dspatchInfo = _DAL.GetCustomPatchInfo_Local (patchCirculationId);

                        //
                        //skip a patch that is already present locally, unless it is a custom data gatherer patch
                        //
                        int patchStatus = dspatchInfo.Tables[0].Rows.Count > 0 ? DBValueToCLRConverter.ToInt(dr["STATUS"], 0) : 0;
                        // patchStatus is the web row's STATUS when a local row exists and 0
                        // otherwise. Example: an ordinary patch (flag 0) already stored locally
                        // with web STATUS 10 gives patchStatus 10 and is skipped. A gatherer patch
                        // in the same state is not skipped; its queries run again without a second
                        // local insert. A local row with web STATUS -10 gives -10, so the row is
                        // neither skipped here nor inserted below.
                        if (customDataGatherer == 0 && patchStatus > 0 )
                        {
                            _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: This patch is already downloaded. PatchCirculationid = {0}", patchCirculationId), true);
                            continue;
                        }

                        //
                        // If the patch has not already been downloaded, insert it into the local custompatch table
                        //
                        if (patchStatus == 0)
                        {
                            // Stores the web's STATUS with this site as receiver. Because the test
                            // is patchStatus 0, this covers both a patch missing locally and one
                            // whose web STATUS is 0.
                            _DAL.InsertCustomPatch_Local(patchCirculationId, patchId, patchName, patchDescription, isMandatory, error, sendercuid, _peerManager.BasePeer.PeerCUID, executedOn, status, createdOn, customDataGatherer);
                        }

                        // Any failure while gathering marks the patch -10 locally and is rethrown.
                        // The upload step below is then not reached and the remaining rows are not
                        // handled in this call, but the finally still deletes the serialized file.
                        try
                        {

                            //Check custom data gatherer processing flag 
                            //The following section is applicable only for intermediate store             
                            //
                            if (customDataGatherer == 1) 
                            {
                                //Read the custom data gather binary zip file
                                //
                                byte[] customGathererPatch = _DAL.GetBinaryDataForCustomDataGathererPatch(patchCirculationId);

                                //
                                //Read the file and perform all the actions mentioned in it. This file is converted to a zip file
                                //Extract the zip file in Zip folder.
                                //
                                var customFolderPath = VeldeBex.AppContext.ApplicationTempPath + @"\CustomPatch\";
                                // For patchCirculationId 42 this is CustomPatch_42.zip inside the
                                // CustomPatch folder under the application temp path.
                                var customZipFilePath = customFolderPath + "CustomPatch_" + patchCirculationId + ".zip";

                                //
                                //if the temp folder is not present, create one
                                //also, if the folder is present, empty the folder to receive the new file
                                //
                                if (!Directory.Exists(customFolderPath))
                                {
                                    _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Creating 'CustomPatch' folder {0}...", customFolderPath), true);
                                    Directory.CreateDirectory(customFolderPath);
                                }
                                else
                                {
                                    _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Cleaning up {0}...",customFolderPath), true);
                                    // The whole folder, read-only entries included, is deleted and
                                    // recreated empty, so the CustomPatch.xml read below can only
                                    // come from this patch's zip.
                                    DirectoryInfo di = new DirectoryInfo(customFolderPath);
                                    DeleteFolderRecursive (di);
                                    Directory.CreateDirectory(customFolderPath);
                                }

                                _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Writing Byte stream to {0}...", customZipFilePath), true);
                                // The bytes are written as they are; a null payload makes
                                // BinaryWriter.Write throw, which lands in the catch below and
                                // marks the patch -10.
                                WriteToZipFile(customGathererPatch, customZipFilePath);
                                _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Extracting zip file..."), true);
                                // Extracts into the same folder that holds the zip, overwriting
                                // existing files; CustomPatch.xml must end up at the folder root
                                // for the read below.
                                ExtractZipFile(customZipFilePath, customFolderPath);
                               
                                //
                                //Read the xml that has queries info
                                //
                                var customSQLXMLText = File.ReadAllText(System.IO.Path.Combine(customFolderPath, "CustomPatch.xml"));
                                // ReadXml without a schema infers the tables from the XML. The
                                // first inferred table must have SelectQuery and TargetTable
                                // columns, with one row per query to run.
                                DataSet custompatchXMLDS = new DataSet();
                                using (var reader = new System.IO.StringReader(customSQLXMLText))
                                {
                                    //The below method is useful if the schema is not defined
                                    custompatchXMLDS.ReadXml(reader);
                                }

                                // Collects one table per query; two XML rows with the same
                                // TargetTable make Tables.Add throw DuplicateNameException, which
                                // marks the patch -10.
                                DataSet customDatagathererDS = new DataSet();
                                foreach (DataRow drCustomXML in custompatchXMLDS.Tables[0].Rows)
                                {
                                    // Copy detaches the result from the DataSet that GetData
                                    // returned, because a DataTable that already belongs to one
                                    // DataSet cannot be added to another.
                                    var custDataTable = _DAL.GetData(DBValueToCLRConverter.ToString(drCustomXML["SelectQuery"], "SelectQuery")).Tables[0].Copy();
                                    // A null TargetTable yields the table name Table.
                                    custDataTable.TableName = DBValueToCLRConverter.ToString(drCustomXML["TargetTable"], "Table");
                                    // An empty result is still added as a table, so each XML row
                                    // yields exactly one table in the payload.
                                    if(custDataTable.Rows.Count ==0) _logger.Log(LogMessageType.Information, string.Format("\nCustomPatchCirculator: WARNING: NO DATA FOUND FOR ABOVE SQL. BLANK TABLE BUILT."), true);
                                    else _logger.Log(LogMessageType.Information, string.Format("\nCustomPatchCirculator: Data gathered successfully from data source."), true);
                                    
                                    customDatagathererDS.Tables.Add(custDataTable);

                                    _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Custom data source '{0}' added to data gather container (DataSet).", drCustomXML["TargetTable"]), true);
                                }


                                //
                                //Serialize the dataset to binary and convert the binary file to byte stream to insert to db
                                //
                                customDatagathererDS.RemotingFormat = SerializationFormat.Binary;
                                // With RemotingFormat set to Binary just above, BinaryFormatter
                                // writes the DataSet contents in binary rather than as embedded
                                // XML; ProcessCustomGatherPatches reverses this with
                                // BinaryFormatter.Deserialize.
                                var customDataFilePath = System.IO.Path.Combine(customFolderPath, "CustomDataGathered.bin");
                                var customDatagathererDSFs = new FileStream(customDataFilePath, FileMode.Create);
                                var custDSBinFormatter = new BinaryFormatter();
                                custDSBinFormatter.Serialize(customDatagathererDSFs, customDatagathererDS);
                                // The stream is closed before File.ReadAllBytes reads the file
                                // back, so every written byte is flushed and no open write handle
                                // blocks the read.
                                customDatagathererDSFs.Close();
                                //
                                //Convert the bin file to byte stream to insert into db
                                //
                                customPatchBinaryData = System.IO.File.ReadAllBytes(customDataFilePath);
                            }
                        }

                        catch (Exception ex)
                        {
                            // Marks the local row failed; UpdateReceiveDataStatus_Web later
                            // forwards a local -10 to the web.
                            _DAL.UpdateCustomDataGatherPatchStatusInLocal(patchCirculationId, -10);  //error in download
                            throw ex;
                        }
                        finally
                        {
                            //Delete the file since it is no longer needed
                            var gatheredBinPath = System.IO.Path.Combine(System.IO.Path.Combine(VeldeBex.AppContext.ApplicationTempPath,"CustomPatch"), "CustomDataGathered.bin");
                            // Points at the same file as customDataFilePath, so the serialized
                            // file is removed after each patch; the zip and the extracted files
                            // stay until the next gatherer patch clears the folder.
                            if (System.IO.File.Exists(gatheredBinPath)) System.IO.File.Delete(gatheredBinPath);
                        }

                        // Runs for every patch that gets this far, ordinary ones included: their
                        // null payload is sent and their local status still becomes 30. A failure
                        // here is only logged and the loop continues; if the web insert fails, the
                        // local status is not set to 30.
                        try
                        {
                            //
                            // Attempting to push the strem to webdb, irrespective of whether there is data to insert(in case of intermediate site, there will be data
                            //   (from this intermediate site), in case of gatherer, there will not be data)
                            //

                            //Save the byte stream data in webdb for transmission to gatherer
                            _DAL.InsertGatheredDataInWeb(patchCirculationId, customPatchBinaryData);

                            //Update status =30 if everything is successful
                            _DAL.UpdateCustomDataGatherPatchStatusInLocal(patchCirculationId, 30);
                        }
                        catch(Exception ex)
                        {
                            Logger.LogError(ex);
                        }
                    }

                    finally
                    {
                        _logger.IndentLevel--;
                    }
                }

            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Copies the web outcome of each ordinary patch row into the local database. The rows come
        /// from ProcessCustomPatches and must have PATCHCIRCULATIONID, ADMSITE_CODE and Status
        /// columns; a patch with no web record yet is skipped.
        /// </summary>
        public void UpdateSendDataStatus_Local(DataRow[] customPatches)
        {
            try
            {
                _logger.IndentLevel++;
                
                int patchCirculationId;
                string sendercuid;
                string errorText = string.Empty;
                int status;
                DateTime executedOn;
                int currentLocalStatus;

                foreach (DataRow dr in customPatches)
                {
                    try
                    {
                        _logger.IndentLevel++;

                        ///
                        /// Get the values from the datarows
                        /// 
                        patchCirculationId = DBValueToCLRConverter.ToInt(dr["PATCHCIRCULATIONID"], 0);
                        sendercuid = DBValueToCLRConverter.ToString(dr["ADMSITE_CODE"], "");
                        // This local status is compared with the web status below, so only a
                        // change causes a write.
                        currentLocalStatus = DBValueToCLRConverter.ToInt(dr["Status"], 0);


                        _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Checking for patch in web with this id {0}...", patchCirculationId), true);

                        DataSet dspatchInfo = _DAL.GetCirculatedPatches_Web(patchCirculationId);

                        //if it is not present in web, no need to continue
                        //
                        if (dspatchInfo.Tables[0].Rows.Count == 0)
                        {
                            _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Patch {0} is not yet uploaded in web.", patchCirculationId), true);
                            continue;
                        }

                        // Only the first web row is used. Example: local 10 and web 30 updates the
                        // local row to 30 with the web's execution time and error text. Equal
                        // statuses write nothing, so error text changed on the web under an
                        // unchanged status is not copied.
                        status =DBValueToCLRConverter.ToInt(dspatchInfo.Tables[0].Rows[0]["Status"], 0);
                        // A null web ExecutedOn becomes the current time in the local update.
                        executedOn = DBValueToCLRConverter.ToDateTime(dspatchInfo.Tables[0].Rows[0]["ExecutedOn"], DateTime.Now);
                        errorText = DBValueToCLRConverter.ToString(dspatchInfo.Tables[0].Rows[0]["ERRORTEXT"], "");

         


                        //Update the latest status in local
                        if (status != currentLocalStatus)
                        {
                            //
                            //Update the patch circulation status
                            //
                            _DAL.UpdateSendPatchInfo_Local(patchCirculationId, status, executedOn, errorText);
                            _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Send data status successfully updated in local."), true);
                        }
                    }
                    finally
                    {
                        _logger.IndentLevel--;
                    }
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Works in the opposite direction to Download. For each web patch still in uploaded state
        /// for this site, it looks up the local copy; once the local status is final (30 or -10),
        /// it writes that status, the execution time and the error text to the web.
        /// </summary>
        public void UpdateReceiveDataStatus_Web()
        { 
            try
            {
                _logger.IndentLevel++;



                _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Checking for data in 'UPLOADED' state for {0}...", _peerManager.BasePeer.PeerName), true);

                DataSet dsUploadedPatches = _DAL.GetUploadedPatches_Web(_peerManager.BasePeer.PeerCUID);
                foreach (DataRow dr in dsUploadedPatches.Tables[0].Rows)
                {
                        try
                    {
                        _logger.IndentLevel++;

                        int patchCirculationId;
                        int status;        
                        int localStatus;
                        DateTime executedOn;
                        string errorText = string.Empty;

                        ///
                        /// Get the values from the datarows
                        /// 
                        patchCirculationId = DBValueToCLRConverter.ToInt(dr["PATCHCIRCULATIONID"], 0);
                        status = DBValueToCLRConverter.ToInt(dr["Status"], 0);

                        _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Checking for data with this patch circulation id {0}...", patchCirculationId), true);

                        // A patch listed on the web but missing locally is skipped with a log
                        // line.
                        DataSet ds = _DAL.GetCustomPatchInfo_Local(patchCirculationId);

                        //
                        // Does the data exists with the appropriate status
                        //
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: No patch found with this patch circulation id {0}.",patchCirculationId), true);
                            continue;
                        }

                        // Only the first local row is used.
                        localStatus = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["Status"], 0);
                        executedOn = DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["ExecutedOn"], DateTime.Now);
                        errorText = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["ErrorText"], "");


                        //
                        // If the receive patch is succeeded or failed with an exception, update the receive patch status in webdb
                        //
                        if (localStatus == 30 || localStatus == -10)
                        {
                            // Any other local status, such as 10, sends nothing to the web for
                            // this row.
                            _DAL.UpdateReceivedPatchStatus_Web(patchCirculationId, localStatus, executedOn, errorText);
                            _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Received data status successfully updated in web."), true);
                            
                        }

                    }

                    finally
                    {
                        _logger.IndentLevel--;
                    }
    
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Loads local patches with status 10 or 0 and splits them by their CUSTOMDATAGATHERER
        /// flag. Flag 0 goes to UpdateSendDataStatus_Local, which mirrors the web status; flag 1
        /// goes to ProcessCustomGatherPatches, which also loads the gathered data.
        /// </summary>
        public void ProcessCustomPatches()
        {

            try
            {
                _logger.IndentLevel++;
                //
                //Any record with local status of 10 (Uploaded) or 0(unsent) needs to be processed
                //
                DataSet ds = _DAL.GetUploadedPatches_Local(new VeldeBex.Core.FilterCriteria("Status = 10 OR Status = 0"));
     
                // DataTable.Select filters the loaded rows in memory; a row whose flag is neither
                // 0 nor 1, or is null, lands in neither array and is not processed.
                DataRow[] drowsPatches = ds.Tables[0].Select("CUSTOMDATAGATHERER = 0");
                DataRow[] drowsCustomGathererPatches = ds.Tables[0].Select("CUSTOMDATAGATHERER = 1");

                //
                // Update the send status for the custom data gatherer site and the intermediate site
                //
                UpdateSendDataStatus_Local(drowsPatches);

                //
                //Check for gatherer patches that have been sent to central and brought back down to the intermediate site
                //
                ProcessCustomGatherPatches(drowsCustomGathererPatches);

            }

            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Writes the raw bytes to a new file, replacing any existing file of that name; closing
        /// the BinaryWriter also closes the FileStream.
        /// </summary>
        void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            FileStream fileStream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            binaryWriter.Write(bytes);
            binaryWriter.Close();
        }

      /// <summary>
      /// zipFile is combined with the part of extractLocation before its last backslash, and
      /// Path.Combine returns zipFile unchanged when it is a rooted path. Example: an
      /// extractLocation ending in \CustomPatch\ gives a targetFolder ending in \CustomPatch.
      /// </summary>
      private void ExtractZipFile(string zipFile, string extractLocation)
      {
          var targetFolder = extractLocation.Substring(0, extractLocation.LastIndexOf(@"\"));
          var targetZipFileName = System.IO.Path.Combine(targetFolder, zipFile);

          using (ZipFile zf = ZipFile.Read(targetZipFileName))
          {
              // Existing files in the target folder are overwritten without prompting.
              zf.ExtractAll(extractLocation, ExtractExistingFileAction.OverwriteSilently);
          }

      }

      /// <summary>
      /// Deletes baseDir and everything under it, children first. Attributes are reset and
      /// read-only flags cleared beforehand, because a recursive directory delete throws on
      /// read-only entries.
      /// </summary>
      private void DeleteFolderRecursive(System.IO.DirectoryInfo baseDir)
      {
          baseDir.Attributes = System.IO.FileAttributes.Normal;

          //delete all subdirs
          foreach (System.IO.DirectoryInfo childDir in baseDir.GetDirectories())
              DeleteFolderRecursive(childDir);

          //clear the read-only flag of all files
          foreach (System.IO.FileInfo file in baseDir.GetFiles())
              file.IsReadOnly = false;

          // By this point the recursion has removed every subdirectory, so this call removes the
          // cleared files and baseDir itself.
          baseDir.Delete(true);
      }

     


      /// <summary>
      /// For each gatherer patch row, reads the web outcome. Web -10 with local 10 is copied to the
      /// local row as it is. Web 30 with local 10 loads the gathered DataSet from the web into
      /// per-site Oracle tables before the local row is set to 30. Rows without a web record are
      /// skipped.
      /// </summary>
      private void ProcessCustomGatherPatches(DataRow[] drowsCustomGathererPatches)
      {
          int patchCirculationId;
          string sitecuid;
          string errorText = string.Empty;
          int status;
          DateTime executedOn;
          int currentLocalStatus;

          _logger.IndentLevel++;
          foreach (DataRow dr in drowsCustomGathererPatches)
          {
              patchCirculationId = DBValueToCLRConverter.ToInt(dr["PATCHCIRCULATIONID"], 0);
              // RECEIVERCUID names the site the gathered data belongs to; it is passed to both the
              // table creation and the bulk insert.
              sitecuid = DBValueToCLRConverter.ToString(dr["RECEIVERCUID"], "");
              currentLocalStatus =  DBValueToCLRConverter.ToInt(dr["Status"], 0);

              _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Checking for patch in web with this id {0}...", patchCirculationId), true);
              DataSet dspatchInfo = _DAL.GetCirculatedPatches_Web(patchCirculationId);
              if (dspatchInfo.Tables[0].Rows.Count == 0)
              {
                  _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Patch {0} is not yet uploaded in web.", patchCirculationId), true);
                  continue;
              }
              status = DBValueToCLRConverter.ToInt(dspatchInfo.Tables[0].Rows[0]["Status"], 0);
              executedOn = DBValueToCLRConverter.ToDateTime(dspatchInfo.Tables[0].Rows[0]["ExecutedOn"], DateTime.Now);
              errorText = DBValueToCLRConverter.ToString(dspatchInfo.Tables[0].Rows[0]["ERRORTEXT"], "");

              // Example: web -10 with local 10 copies the failure and its error text; web 30 with
              // local 10 runs the load below; web 10, or a local 0, changes nothing this round.
              if (status == -10 && currentLocalStatus == 10)
              {
                  _DAL.UpdateSendPatchInfo_Local(patchCirculationId, status, executedOn, errorText);
              }

              if (status == 30 && currentLocalStatus == 10)
              {
                  try
                  {                     
                      // A null or non-DataSet payload makes the MemoryStream constructor or the
                      // cast throw, and the catch records that as -10.
                      byte[] customGatheredIntermediateData = _DAL.GetGatheredDataFromWeb(patchCirculationId);

                      //Convert byteStream to binary and deserialize it using binary formatter
                      DataSet customGatheredIntermediateDS = new DataSet();
                      BinaryFormatter customDSBinFormatter = new BinaryFormatter();

                      MemoryStream customDSmemoryStream = new MemoryStream(customGatheredIntermediateData);
                      // Reads what Download wrote with BinaryFormatter.Serialize, including the
                      // table names taken from TargetTable.
                      customGatheredIntermediateDS = (DataSet)customDSBinFormatter.Deserialize(customDSmemoryStream);
                      customDSmemoryStream.Close();

                      //Create Oracle tables
                      _DAL.CreateOracleTable(sitecuid, customGatheredIntermediateDS);

                      //Insert data into oracle tables
                      _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Deleting older data from analysis tables and bulk inserting data to analysis tables..."), true);
                      // The local row takes the web's 30 only after this insert returns; any
                      // exception skips that update, and the catch writes -10 with the exception
                      // message instead.
                      this.BulkInsertGatheredDataToAnalysisTables(sitecuid, customGatheredIntermediateDS);
                      //
                      //Update status -SEND_DONE and ExectutedOn and errorText
                      //
                      _DAL.UpdateSendPatchInfo_Local(patchCirculationId, status, executedOn, errorText);
                      _logger.Log(LogMessageType.Information, string.Format("CustomPatchCirculator: Send data status successfully updated in local."), true);
                  }
                  catch (Exception ex)
                  {
                      _DAL.UpdateSendPatchInfo_Local(patchCirculationId, -10, executedOn, ex.Message);
                  }
                  finally
                  {
                      _logger.IndentLevel--;
                  }
              }
          }
      }

      /// <summary>
      /// Passes the whole DataSet and the site id straight to the data access layer in a single
      /// call.
      /// </summary>
      private void BulkInsertGatheredDataToAnalysisTables(string siteCUID,DataSet dstGatheredData)
      {
          _DAL.BulkInsertGatheredDataToAnalysisTable(siteCUID, dstGatheredData);
      }
      #endregion
   }
}
