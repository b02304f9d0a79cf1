/*
 * Runs a differential SQL Server backup after a data-exchange sync completes, packs it into a zip
 * with a backup-info file and connection-string files, checks it by restoring into a separate
 * database, and copies the zip to an optional second folder. Handle resolves a logger, hands it to
 * the data-access object and calls Start, which runs StartDifferentialBackup. The constructor
 * builds every file path from the store CUID and app settings, then Refresh reads the last full
 * and differential backup sets through Load into the fields the public properties expose. A
 * differential run is skipped when no full backup is recorded; failures are stored in the database
 * through HandleBackupError and raised as one alert. VerifyBackupByRestoring needs the full and
 * differential .bak files both in Verify\Temp, reads their headers through SMO, checks the binary
 * BackupInfo file, and restores the differential set under NPOS_Verify.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Common.Types.DataSync;
using VeldeBex;
using VeldeBex.AppSettings.Business;
using Microsoft.Practices.Unity;
using System.Data.SqlClient;
using System.IO;
using IXLEDEX.Common;
using NPOS.Types.MyStore;
using System.Data.OleDb;
using System.Diagnostics;
using Ionic.Zip;
using System.Globalization;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;


namespace IXLEDEX.SQLDBManager
{
	//IDXSyncCompletedHandler handles when the Sync is complete and does Local Backup
	public class Backup : IDXSyncCompletedHandler
	{
		#region Private Constants

		/// <summary>
		/// Name of the database the verification restore writes into; also the base of the .mdf and
		/// _Log.ldf file names created under the Verify folder.
		/// </summary>
		private const string BACKUP_VERIFY_DB_NAME = "NPOS_Verify";

		/// <summary>
		/// Level passed to every WriteLog call in this class.
		/// </summary>
		private const int DEBUG_LOG_LEVEL = 3;

		#endregion	
		/// <summary>
		/// Written next to the .bak before zipping, then deleted; VerifyBackupByRestoring reads it
		/// back from the extract folder and fails verification when it is absent.
		/// </summary>
		const string BACKUPINFO_FILE_NAME = "BackupInfo.txt";
		/// <summary>
		/// Web and local connection strings are written to these two text files, added to the
		/// differential zip, then deleted from the backup folder.
		/// </summary>
		const string WEBDBCONFIG_FILE_NAME = "WebDBConfig.txt";
		const string LOCALDBCONFIG_FILE_NAME = "LocalDBConfig.txt";

		/// <summary>
		/// Key names for entries of the backup info data; BACKUPDATETIME is the one looked up in
		/// VerifyBackupByRestoring.
		/// </summary>
		private const string StoreName = "StoreName";
		private const string CUID = "CUID";
		private const string LASTDXSENDIDLOCAL = "LastDXSendIDLocal";
		private const string LASTDXSENDIDWEB = "LastDXSendIDWeb";
		private const string LASTDXRECEIVEIDLOCAL = "LastDXReceiveIDLocal";
		private const string LASTDXRECEIVEIDWEB = "LastDXReceiveIDWeb";
		private const string DBVERSION = "DBVersion";
		private const string CP = "CP";
		private const string BACKUPDATETIME = "BackupDateTime";
		
		/// <summary>
		/// Not const because the constructor appends "_" and the CUID; with CUID "S1" this becomes
		/// "POSFullBackup_S1", and ".bak" or ".zip" is added wherever a file name is built.
		/// </summary>
		private string FULLBACKUP_FILE_NAME = "POSFullBackup";
		private string DIFFBACKUP_FILE_NAME = "POSDiffBackup";
		private string _cuid = string.Empty;

		/// <summary>
		/// Stays null until Handle resolves a logger; WriteLog, LogError and every IndentLevel
		/// change check for null first, so the class runs silently without one.
		/// </summary>
		private ILogger _logger;

		/// <summary>
		/// Database access for backup commands, backup-set history and stored backup errors;
		/// created once in the constructor and reused by every run.
		/// </summary>
		private BackRestDataAccess _DAL;

		/// <summary>
		/// Primary folder defaults to &lt;application path&gt;\Backup; an empty secondary path
		/// means no copy location is configured.
		/// </summary>
		string _primaryBackupPath;
		string _secondaryBackupPath;

		string _primaryFullBackupFile;
		string _secondaryFullBackupFile;
		string _primaryDiffBackupFile;
		string _secondaryDiffBackupFile;
		string _configFilePath;
		string _versionFilePath;
		string _primaryBackupInfoFile;
		string _secondaryBackupInfoFile;

		/// <summary>
		/// Filled by Load from the database backup history; null times mean no such backup set was
		/// found.
		/// </summary>
		DateTime? _lastFullBackupStartTime;
		DateTime? _lastFullBackupEndTime;
		DateTime? _lastDifferentialBackupStartTime;
		DateTime? _lastDifferentialBackupEndTime;
		string _lastFullBackupMediaName;
		string _lastFullBackupLocation;
		string _lastDifferentialBackupMediaName;
		string _lastDifferentialBackupLocation;

		#region Private Variables
		/// <summary>
		/// SMO objects and paths below are reassigned on every VerifyBackupByRestoring call and
		/// shared with RestoreDiffBackUp.
		/// </summary>
		private Server _server; 
		private Restore _restoreFull;
		private Restore _restoreDiff;
		
		string _backupPath;

		string _restorePath;
		string _extractPath;

		DataTable _dtFullBackupHeader;
		DataTable _dtFullBackupFiles;

		DataTable _dtDiffBackupHeader;
		DataTable _dtDiffBackupFiles;
				
		RelocateFile _relocateMDFFile;
		RelocateFile _relocateLDFFile;

		string _targetMDFFilePath;
		string _targetLDFFilePath;
		
		string _targetDatabase;

		#endregion

		/// <summary>
		/// Exceptions during construction are logged and not rethrown, so the object is always
		/// created even when path setup or Refresh fails.
		/// </summary>
		public Backup()
		{
			try
			{
				// Handle assigns _logger later; until then WriteLog writes nothing.
				if (_logger != null)
				{
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Logger not null"), true);
					_logger.IndentLevel++;
				}
				else
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Log is null"), true);

				WriteLog(DEBUG_LOG_LEVEL, string.Format("Creating BackRestDataAccess"), true);

				_DAL = new BackRestDataAccess(_logger);

				WriteLog(DEBUG_LOG_LEVEL, string.Format("Building backup locations..."), true);

				// Adding the CUID keeps file names distinct per store when backup folders are
				// shared.
				_cuid = MyStoreInfo.Get().CUID;
				FULLBACKUP_FILE_NAME = FULLBACKUP_FILE_NAME + "_" + _cuid;
				DIFFBACKUP_FILE_NAME = DIFFBACKUP_FILE_NAME + "_" + _cuid;

				string AltBackupLocation = string.Empty;

				//	Primary Backup Path
				_primaryBackupPath = Path.Combine(VeldeBex.AppContext.ApplicationPath, "Backup");
			    _primaryBackupPath = Path.Combine(VeldeBex.AppContext.ApplicationPath, "Backup");

                // A non-empty "PrimaryBackupPath" setting replaces the default folder; a missing
                // key or empty value keeps <application path>\Backup.
                if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath"))
				{
					AltBackupLocation = VeldeBex.AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;
				}

				if (!String.IsNullOrEmpty(AltBackupLocation))
					_primaryBackupPath = AltBackupLocation;

				// The primary .bak names are where the data-access layer writes the backup; the
				// matching .zip names are built later from the same base names.
				_primaryFullBackupFile = Path.Combine(_primaryBackupPath, FULLBACKUP_FILE_NAME + ".bak");
				_primaryDiffBackupFile = Path.Combine(_primaryBackupPath, DIFFBACKUP_FILE_NAME + ".bak");
				_primaryBackupInfoFile = Path.Combine(_primaryBackupPath, BACKUPINFO_FILE_NAME);
				_configFilePath = Path.Combine(VeldeBex.AppContext.ApplicationPath, "VeldeBex.config");
				_versionFilePath = Path.Combine(VeldeBex.AppContext.ApplicationPath, "NPOS.version");
				
				//	Backup Copy Path
				if (String.IsNullOrEmpty(AppSettingsReader.Read("BackupCopyLocation").ToString()))
				{
					// Empty strings mark the copy location as absent; later code tests
					// _secondaryBackupPath with IsNullOrEmpty before using any secondary file.
					_secondaryBackupPath = "";
					_secondaryFullBackupFile = "";
					_secondaryDiffBackupFile = "";
				}
				else
				{
					// The secondary full and differential names are built without an extension,
					// unlike the primary ones.
					_secondaryBackupPath = AppSettingsReader.Read("BackupCopyLocation").ToString();
					_secondaryFullBackupFile = Path.Combine(_secondaryBackupPath, FULLBACKUP_FILE_NAME);
					_secondaryDiffBackupFile = Path.Combine(_secondaryBackupPath, DIFFBACKUP_FILE_NAME);
					_secondaryBackupInfoFile = Path.Combine(_secondaryBackupPath, BACKUPINFO_FILE_NAME);
				}

				//	Create directory if it doesn't exist
				if (!Directory.Exists(_primaryBackupPath)) Directory.CreateDirectory(_primaryBackupPath);
				// Both folders are created up front so the backup and the later copy have a
				// target.
				if (!String.IsNullOrEmpty(_secondaryBackupPath) && !Directory.Exists(_secondaryBackupPath)) Directory.CreateDirectory(_secondaryBackupPath);

				if (String.IsNullOrEmpty(_secondaryBackupPath)) WriteLog(DEBUG_LOG_LEVEL, string.Format("WARNING: Backup copy location not defined. Only a single copy of backup will be available."), true);

				WriteLog(DEBUG_LOG_LEVEL, string.Format("Primary backup location = {0}", _primaryBackupPath), true);
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup copy location = {0}", _secondaryBackupPath), true);

				//	get backup information
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Start reading backup information from database..."), true);
				// Loads the last backup state so the properties have values right after
				// construction.
				Refresh();
			}
			catch (Exception ex)
			{
				LogError(ex);
			}
			finally
			{
				if (_logger != null)
				{
					_logger.IndentLevel--;
				}
			}
		}

		public DateTime? LastDifferentialBackupEndTime
		{
			get { return _lastDifferentialBackupEndTime; }
		}

		public DateTime? LastDifferentialBackupStartTime
		{
			get { return _lastDifferentialBackupStartTime; }
		}

		public DateTime? LastFullBackupEndTime
		{
			get { return _lastFullBackupEndTime; }
		}

		public DateTime? LastFullBackupStartTime
		{
			get { return _lastFullBackupStartTime; }
		}

		/// <summary>
		/// Both location properties return the primary backup folder, where the zip files are
		/// written.
		/// </summary>
		public string LastDifferentialBackupLocation
		{
			get { return _primaryBackupPath; }
		}

		public string LastFullBackupLocation
		{
			get { return _primaryBackupPath; }
		}


		/// <summary>
		/// Entry point used by Handle; a run is always a differential backup.
		/// </summary>
		public void Start()
		{
			StartDifferentialBackup();
		}

		#region Differential Backup Methods

		/// <summary>
		/// Runs one differential backup cycle: checks the drive, refreshes history, backs up, zips,
		/// verifies, copies, updates the web database, refreshes again and raises an alert if any
		/// step set alertMessage.
		/// </summary>
		public void StartDifferentialBackup()
		{
			string alertMessage = string.Empty;
			DateTime diffBkupStart = DateTime.Now;
			bool continueDiffBkup = false;

			try
			{
				//Check if is backup path is on a network drive, throw error.
                System.IO.DriveInfo[] drivesArray = System.IO.DriveInfo.GetDrives();
                // Compares each drive root with the root of the primary path, such as "D:\"; a
                // match on a network drive throws, and the outer catch logs it and lets
                // WinFormUIPolicy decide whether to rethrow.
                foreach (System.IO.DriveInfo driveInfo in drivesArray)
                {
                    if (driveInfo.Name == System.IO.Path.GetPathRoot(_primaryBackupPath))
                    {
                        if (driveInfo.DriveType == System.IO.DriveType.Network)
                        {
                            throw new VeldeBex.Core.BLLException(string.Format("The alternate backup path '{0}' specified in the configuration file points to a network path. Alternate backup path can only point to local drives.", _primaryBackupPath));
                        }
                    }
                }

				if (_logger != null)
				{
					_logger.IndentLevel++;
				}

				//	get backup information
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Refreshing backup information..."), true);
				// Reloads history so the check below sees backups taken since the last run.
				Refresh();

				WriteLog(DEBUG_LOG_LEVEL, string.Format("Last full backup start time: {0}", _lastFullBackupStartTime.HasValue ? _lastFullBackupStartTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat) : "Not available"), true);
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Last full backup end time: {0}", _lastFullBackupEndTime.HasValue ? _lastFullBackupEndTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat) : "Not available"), true);
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Last differential backup start time: {0}", _lastDifferentialBackupStartTime.HasValue ? _lastDifferentialBackupStartTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat) : "Not available"), true);
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Last differential backup end time: {0}", _lastDifferentialBackupEndTime.HasValue ? _lastDifferentialBackupEndTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat) : "Not available"), true);
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Last differential backup location: {0}", _lastDifferentialBackupLocation), true);

				//	if no full backup have been done, exit
				if (!_lastFullBackupEndTime.HasValue)
				{
					// A differential backup depends on an existing full backup, so with no
					// recorded full backup the run stops here, and the finally block still
					// restores the indent.
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Full backup has not been done till now. Exiting differential backup..."), true);
					return;
				}

				WriteLog(DEBUG_LOG_LEVEL, string.Format("Starting differential backup..."), true);
				
				try
				{
					//	perform differential backup
					_DAL.PerformDifferentialbackup(_primaryDiffBackupFile);
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Differential backup completed."), true);

					//	differential backup was successful, so if there is any error stored in the database
					//	regarding NPOS backup, delete that error
					if (_DAL.IsBackupErrorExists("NPOS"))
					{
						// A stored "NPOS" error is removed only after a successful backup, so the
						// database keeps the last failure until the next success.
						_DAL.DeleteBackupError("NPOS");
						WriteLog(DEBUG_LOG_LEVEL, string.Format("NPOS backup error deleted."), true);
					}

					// Gates the zipping, verification, copy and web update steps below.
					continueDiffBkup = true;
				}
				catch (Exception ex)
				{
					//	NPOS backup failed, so skip processing of the backup file
					continueDiffBkup = false;

					// Only the first failure sets the alert text, so one run raises at most one
					// alert naming the log file.
					if (String.IsNullOrEmpty(alertMessage)) alertMessage = "Problem in automatic backup. Please see the log file: '" + (_logger != null ? _logger.LogFileName : string.Empty) + "'";
					
					WriteLog(DEBUG_LOG_LEVEL, string.Format("PROBLEM IN AUTOMATIC DIFFERENTIAL BACKUP."), true);

					//	store error information in DB
					HandleBackupError(ex, "NPOS");
				}

				//	process differential backup file
				//
				//	--	zip differential backup file and delete the uncompressed file
				if (continueDiffBkup)
				{
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Deleting DifferentialBackup zip file (if any)..."), true);
					// Any old differential zip is deleted first so the new zip replaces it rather
					// than being added to it.
					string diffBakZipFile = Path.Combine(_primaryBackupPath, DIFFBACKUP_FILE_NAME + ".zip");
					if (File.Exists(diffBakZipFile)) Utilities.DeleteFile(diffBakZipFile, true);

					WriteLog(DEBUG_LOG_LEVEL, string.Format("Deletion completed for zip file.)..."), true);

					WriteLog(DEBUG_LOG_LEVEL, string.Format("Zipping Differential backup file..."), true);

					List<string> filesToBeAdded = new List<string>();

					WriteLog(DEBUG_LOG_LEVEL, string.Format("Zip the " + DIFFBACKUP_FILE_NAME + " file."), true);

					//	create backup info file
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Creating the Backup Info  file..."), true);
					// Stamps the info file with the time this run started, not the time the backup
					// finished.
					SystemInfoGatherer.WriteDataState(_primaryBackupInfoFile, diffBkupStart);

					//	add connection files to zip
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Creating database connections file..."), true);
                    

					bool storeBackUpVerified;
					try
					{
						WriteLog(DEBUG_LOG_LEVEL, string.Format("Creating web database connection file..."), true);

						// Connection-string files are written as plain text into the primary
						// folder; if this block fails, the zip still gets the .bak and info file.
						StreamWriter wdbFile = File.CreateText(Path.Combine(_primaryBackupPath, WEBDBCONFIG_FILE_NAME));
						wdbFile.WriteLine(VeldeBex.AppContext.WebConnectionString);
						wdbFile.Close();

						WriteLog(DEBUG_LOG_LEVEL, string.Format("Creating local database connection file..."), true);

						StreamWriter ldbFile = File.CreateText(Path.Combine(_primaryBackupPath, LOCALDBCONFIG_FILE_NAME));
						ldbFile.WriteLine(VeldeBex.AppContext.ConnectionString);
						ldbFile.Close();

						WriteLog(DEBUG_LOG_LEVEL, string.Format("Adding database connection files to zip..."), true);
						// The file names added to the list are relative, so the current directory
						// must point at the primary folder before zipping.
						System.Environment.CurrentDirectory = _primaryBackupPath;
						filesToBeAdded.Add(WEBDBCONFIG_FILE_NAME);
						filesToBeAdded.Add(LOCALDBCONFIG_FILE_NAME);
				
						WriteLog(DEBUG_LOG_LEVEL, string.Format("Deleting database connections files..."), true);
						
						WriteLog(DEBUG_LOG_LEVEL, string.Format("Done."), true);
					}
					catch (Exception ex)
					{
						LogError(ex);
					}

					//
					//---zip files---
					System.Environment.CurrentDirectory = _primaryBackupPath;
					// The list ends with the .bak and info file, after the two connection files
					// when those were written successfully.
					filesToBeAdded.Add(DIFFBACKUP_FILE_NAME + ".bak");
					filesToBeAdded.Add(BACKUPINFO_FILE_NAME);

					// The zip is created in the primary folder as DIFFBACKUP_FILE_NAME + ".zip",
					// the same path held in diffBakZipFile.
					Utilities.Zip(filesToBeAdded, DIFFBACKUP_FILE_NAME + ".zip", true);
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Zip completed. Deleting the renamed file."), true);

					//
					//---Delete renamed .bak file---
					System.Environment.CurrentDirectory = VeldeBex.AppContext.ApplicationPath;
					// The zip now holds the backup and info file, so the uncompressed copies are
					// deleted.
					Utilities.DeleteFile(_primaryDiffBackupFile, true);
					Utilities.DeleteFile(_primaryBackupInfoFile, true);
					// Failures deleting the connection files are ignored, so they cannot stop
					// verification.
					try
					{
						Utilities.DeleteFile(Path.Combine(_primaryBackupPath, WEBDBCONFIG_FILE_NAME), true);
						Utilities.DeleteFile(Path.Combine(_primaryBackupPath, LOCALDBCONFIG_FILE_NAME), true);
					}
					catch (Exception)	{ }

					//--Verify Backup By Restoring--
					storeBackUpVerified = VerifyBackupByRestoring();

					// When verification fails, the secondary copy and the web-database update are
					// both skipped; the refresh and alert below still run.
					if (!storeBackUpVerified)
					{
						WriteLog(DEBUG_LOG_LEVEL, string.Format("PROBLEM IN AUTOMATIC NPOS BACKUP. SKIPPING BACKUP IN SECONDARY LOCATION."), true);
					}
					else
					{
						//	copy backup files to secondary location
						if (!String.IsNullOrEmpty(_secondaryBackupPath))
						{
							WriteLog(DEBUG_LOG_LEVEL, string.Format("BACKUP WAS SUCCESSFUL. Copy backup files to secondary backup location {0}.", _secondaryBackupPath), true);

							WriteLog(DEBUG_LOG_LEVEL, string.Format("Secondary backup location: {0}.", _secondaryBackupPath), true);

							//
							//---Delete existing Diff files (if any)---
							//
							WriteLog(DEBUG_LOG_LEVEL, string.Format("Deleting differential backup zip file from secondary location..."), true);
							// The secondary zip is deleted before copying, so a failed copy leaves
							// no old differential zip in that folder.
							string secondaryDiffBackupZipFile = Path.Combine(_secondaryBackupPath, DIFFBACKUP_FILE_NAME + ".zip");
							if (File.Exists(secondaryDiffBackupZipFile)) Utilities.DeleteFile(secondaryDiffBackupZipFile, true);
							WriteLog(DEBUG_LOG_LEVEL, string.Format("Deletion of differential backup zip file from secondary location is completed."), true);
							
							//
							//--Copy Differential bak zip file to secondary location---
							//
							if (File.Exists(diffBakZipFile))
							{
								WriteLog(DEBUG_LOG_LEVEL, string.Format("Copying differential backup zip file to secondary location..."), true);
								// CopyFile catches its own errors and sets alertMessage instead of
								// throwing, so the web update below still runs.
								CopyFile(diffBakZipFile, secondaryDiffBackupZipFile, "NPOS", ref alertMessage);
							}
						}
						else
						{
							WriteLog(DEBUG_LOG_LEVEL, string.Format("Secondary backup location is not defined."), true);

						}

						//	Only update the differential backup time if NPOS backup was successful
						try
						{
							// A failure here is logged in a dashed banner and does not stop the
							// refresh and alert that follow.
							if (continueDiffBkup)
							{
								WriteLog(DEBUG_LOG_LEVEL, string.Format("Updating backup information in web database..."), true);

								//	update backup time in DB
								_DAL.UpdateLastDiffBackupTime_Web();

								WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup information updated in web database."), true);
							}
						}
						catch (Exception ex)
						{
							WriteLog(DEBUG_LOG_LEVEL, new string('-', 40), true);
							WriteLog(DEBUG_LOG_LEVEL, "ERROR:", true);
							WriteLog(DEBUG_LOG_LEVEL, new string('-', 40), true);
							WriteLog(DEBUG_LOG_LEVEL, "AN ERROR OCCURRED WHILE UPDATING LAST DIFFERENTIAL BACKUP STATUS TO WEB...", true);
							WriteLog(DEBUG_LOG_LEVEL, string.Format(ex.Message), true);
							WriteLog(DEBUG_LOG_LEVEL, string.IsNullOrEmpty(ex.StackTrace) ? "" : ex.StackTrace, true);
						}
					}
				}
				else
				{
					// Reached when the differential backup itself threw; the error was already
					// stored by HandleBackupError.
					WriteLog(DEBUG_LOG_LEVEL, string.Format("PROBLEM IN AUTOMATIC NPOS BACKUP. " + "SKIPPING BACKUP IN SECONDARY LOCATION."), true);
				}

				//	Refreshing backup information because of any updates in backup data
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Refreshing backup information..."), true);
				// Reloads history so the public properties reflect the backup set just taken.
				Refresh();

				//	raise alert if required
				if (!String.IsNullOrEmpty(alertMessage)) global::Common.Alerts.UI.WinForm.AlertManager.InsertAlert("1004", "SYSTEM", 10, alertMessage);

				WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup complete."), true);
			}
			catch (Exception ex)
			{
				LogError(ex);

				// LogError has already recorded the exception; the policy's result decides whether
				// the caller sees it.
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
			finally
			{
				if (_logger != null)
				{
					_logger.IndentLevel--;
				}
			}
		}


		#endregion

		#region Load Backup Info

		/// <summary>
		/// Reads the newest full and differential backup sets through the data-access object and
		/// passes them to Load; exceptions are logged and rethrown, so callers decide how to react.
		/// </summary>
		public void Refresh()
		{
			try
			{
				if (_logger != null)
				{
					_logger.IndentLevel++;
				}

				//	get information about the last backup sets from the database
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Retrieving backup information from database..."), true);
				BackRestCollections.BackupSetDataTable lastFullBackup = _DAL.GetLastFullBackupSetInfo();
				BackRestCollections.BackupSetDataTable lastDifferentialBackup = _DAL.GetLastDifferentialBackupSetInfo();
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup information retrieved. Start loading..."), true);
				Load(lastFullBackup, lastDifferentialBackup);
			}
			catch (Exception ex)
			{
				LogError(ex);
				throw;
			}
			finally
			{
				if (_logger != null)
				{
					_logger.IndentLevel--;
				}
			}
		}

		#endregion

		#region IDXSyncCompletedHandler Members
		
		/// <summary>
		/// Called when the Data Exchange (DX) Sync is complete; performs a differential backup.
		/// </summary>
		public void Handle()
		{
			try
			{
				// If the container cannot resolve a logger, the exception is swallowed and _logger
				// keeps its earlier value.
				_logger = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<ILogger>(VeldeBex.Unity.Instance, new ResolverOverride[] { });
			}
			catch (Exception)
			{
				//We don't throw here since the backup should still be done without a logger
			}

			// The data-access object logs to the same logger, which may be null.
			_DAL.SetLogger(_logger);
			Start();
		}

		#endregion //IDXSyncCompletedHandler Members

		#region Private Methods - Restore

		/// <summary>
		/// Copies the first row of each backup-set table into the fields; an empty table resets
		/// that backup's fields, otherwise the media set and media family are looked up by the
		/// row's media_set_id, e.g. id 42 gives the filter "media_set_id = 42".
		/// </summary>
		private void Load(BackRestCollections.BackupSetDataTable lastFullBackup, BackRestCollections.BackupSetDataTable lastDifferentialBackup)
		{
			try
			{
				if (_logger != null)
				{
					_logger.IndentLevel++;
				}

				BackRestCollections.BackupMediaSetDataTable lastFullBackupMediaInfo = new BackRestCollections.BackupMediaSetDataTable();
				BackRestCollections.BackupMediaFamilyDataTable lastFullBackupFamilyInfo = new BackRestCollections.BackupMediaFamilyDataTable();
				
				BackRestCollections.BackupMediaSetDataTable lastDifferentialBackupMediaInfo = new BackRestCollections.BackupMediaSetDataTable();
				BackRestCollections.BackupMediaFamilyDataTable lastDifferentialBackupFamilyInfo = new BackRestCollections.BackupMediaFamilyDataTable();

				//	full backup
				if (lastFullBackup.Rows.Count == 0)
				{
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Last Full backup information NOT FOUND."), true);
					this._lastFullBackupStartTime = null;
					this._lastFullBackupEndTime = null;
					this._lastFullBackupMediaName = "";
					this._lastFullBackupLocation = "";
				}
				else
				{
					BackRestCollections.BackupSetRow lastFull = (BackRestCollections.BackupSetRow)lastFullBackup.Rows[0];

					this._lastFullBackupStartTime = lastFull.backup_start_date;
					this._lastFullBackupEndTime = lastFull.backup_finish_date;

					// Formatting calls .Value, so a row found here must carry both start and
					// finish dates.
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Last Full backup started at {0}, completed at {1}.", _lastFullBackupStartTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat), _lastFullBackupEndTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat)), true);

					//	get backup media set information
					lastFullBackupMediaInfo = _DAL.GetBackupMediaSetInfo(new FilterCriteria("media_set_id = " + lastFull.media_set_id));
					lastFullBackupFamilyInfo = _DAL.GetBackupMediaFamilyInfo(new FilterCriteria("media_set_id = " + lastFull.media_set_id));

					// DBNull values become empty strings; with no media rows, the name and
					// location keep the values from an earlier Load.
					if (lastFullBackupMediaInfo.Rows.Count > 0) this._lastFullBackupMediaName = DBValueToCLRConverter.ToString(lastFullBackupMediaInfo.Rows[0]["name"], "");
					if (lastFullBackupFamilyInfo.Rows.Count > 0) this._lastFullBackupLocation = DBValueToCLRConverter.ToString(lastFullBackupFamilyInfo.Rows[0]["physical_device_name"], "");

					WriteLog(DEBUG_LOG_LEVEL, string.Format("Last Full backup Media Name = {0}.", this._lastFullBackupMediaName), true);

					WriteLog(DEBUG_LOG_LEVEL, string.Format("Last Full backup Location = {0}.", this._lastFullBackupLocation), true);
				}

				//	differential backup
				if (lastDifferentialBackup.Rows.Count == 0)
				{
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Last differential backup information NOT FOUND."), true);
					this._lastDifferentialBackupStartTime = null;
					this._lastDifferentialBackupEndTime = null;
					this._lastDifferentialBackupMediaName = "";
					this._lastDifferentialBackupLocation = null;
				}
				else
				{
					BackRestCollections.BackupSetRow lastDiff = (BackRestCollections.BackupSetRow)lastDifferentialBackup.Rows[0];

					this._lastDifferentialBackupStartTime = lastDiff.backup_start_date;
					this._lastDifferentialBackupEndTime = lastDiff.backup_finish_date;

					WriteLog(DEBUG_LOG_LEVEL, string.Format("Last Differential backup started at {0}, completed at {1}.", _lastDifferentialBackupStartTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat), _lastDifferentialBackupEndTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat)), true);

					//	get backup media set information
					lastDifferentialBackupMediaInfo = _DAL.GetBackupMediaSetInfo(new FilterCriteria("media_set_id = " + lastDiff.media_set_id));
					lastDifferentialBackupFamilyInfo = _DAL.GetBackupMediaFamilyInfo(new FilterCriteria("media_set_id = " + lastDiff.media_set_id));

					// As for the full backup, missing media rows leave the previous name and
					// location in place.
					if (lastDifferentialBackupMediaInfo.Rows.Count > 0) this._lastDifferentialBackupMediaName = DBValueToCLRConverter.ToString(lastDifferentialBackupMediaInfo.Rows[0]["name"], "");
					if (lastDifferentialBackupFamilyInfo.Rows.Count > 0) this._lastDifferentialBackupLocation = DBValueToCLRConverter.ToString(lastDifferentialBackupFamilyInfo.Rows[0]["physical_device_name"], "");

					WriteLog(DEBUG_LOG_LEVEL, string.Format("Last Differential backup Media Name = {0}.", this._lastDifferentialBackupMediaName), true);

					WriteLog(DEBUG_LOG_LEVEL, string.Format("Last Differential backup Location = {0}.", this._lastDifferentialBackupLocation), true);
				}
			}
			catch(Exception ex)
			{
				LogError(ex);
				throw;
			}
			finally
			{
				if (_logger != null)
				{
					_logger.IndentLevel--;
				}
			}
		}

		#endregion

		#region Logging

		/// <summary>
		/// Always passes true as the logger's third argument, whatever withTimeStamp holds; nothing
		/// is written while _logger is null.
		/// </summary>
		private void WriteLog(int logLevel, string text, bool withTimeStamp)
		{
			if (_logger != null) _logger.Log(logLevel, text, true);
		}

		private void LogError(Exception ex)
		{
			if (_logger != null) _logger.LogError(ex);
		}

		#endregion

		#region Backup Error Handling

		/// <summary>
		/// Stores a database-specific backup error: a SqlException, either the given exception or
		/// its innermost base exception, supplies its Number; any other exception type stores "0".
		/// </summary>
		private void HandleBackupError(Exception ex, string database)
		{
			int errNumber = 0;
			Exception baseEx = ex.GetBaseException();

			if (ex.GetType() == typeof(SqlException) || (baseEx != null && baseEx.GetType() == typeof(SqlException)))
			{
				SqlException sqlEx = (ex as SqlException) ?? (baseEx as SqlException);
				errNumber = sqlEx.Number;
			}

			//store the exception in the log
			LogError(ex);

			//	store backup error info in DB
			_DAL.UpsertBackupError(database, errNumber.ToString(), ex.Message);
		}

		#endregion

		#region File Copy

		/// <summary>
		/// Copies one backup file to the secondary folder; a failure is logged and recorded in
		/// alertMessage rather than thrown, so the caller continues.
		/// </summary>
		private void CopyFile(string source, string target, string database, ref string alertMessage)
		{
			try
			{
				//	copy the file
				Utilities.CopyFile(source, target, true, true);

				WriteLog(DEBUG_LOG_LEVEL, string.Format("'{0}' file copied successfully.", Path.GetFileName(source)), true);
			}
			catch (Exception ex)
			{
				// Only the first failure of a run writes the alert text.
				if (String.IsNullOrEmpty(alertMessage)) alertMessage = "Problem in automatic backup. Please see the log file : '" + (_logger != null ? _logger.LogFileName : string.Empty) + "'";

				//	copy failed - log to service log
				LogError(ex);

				WriteLog(DEBUG_LOG_LEVEL, string.Format("'{0}' file not copied successfully.", Path.GetFileName(source)), true);
			}
		}


		#endregion

		#region Verify Backup By Restoring.


		//--Verify Backup By Restoring--
		public Boolean VerifyBackupByRestoring()
		{
			// Rebuilds the backup folder with the same settings rule as the constructor, then
			// works under <backup folder>\Verify and Verify\Temp; returns false at the first
			// failed step, each one logged, and true only after the restore succeeds.
			string AltBackupLocation = string.Empty;
			_backupPath = Path.Combine(VeldeBex.AppContext.ApplicationPath, "Backup");

			if(VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath"))
				AltBackupLocation = VeldeBex.AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;

			if (!String.IsNullOrEmpty(AltBackupLocation))
				_backupPath = AltBackupLocation;

			_restorePath = Path.Combine(_backupPath, "Verify");
			_extractPath = Path.Combine(_backupPath, "Verify" + @"\" + "Temp");

			// Restored files go into the Verify folder under NPOS_Verify names, not over the live
			// database files.
			_targetMDFFilePath = Path.Combine(_restorePath, BACKUP_VERIFY_DB_NAME + ".mdf");
			_targetLDFFilePath = Path.Combine(_restorePath, BACKUP_VERIFY_DB_NAME + "_Log" + ".ldf");

			// CreateDirectory also creates the Verify parent folder when it is missing.
			if (!Directory.Exists(_extractPath)) Directory.CreateDirectory(_extractPath);
			String fullBackupZipLocation = Path.Combine(_backupPath, FULLBACKUP_FILE_NAME + ".zip");
			String diffBackupZipLocation = Path.Combine(_backupPath, DIFFBACKUP_FILE_NAME + ".zip");
			// Both archives are opened and given the same password; only the differential one is
			// extracted below, and both are disposed once extraction succeeds.
			ZipFile zipFullFile = new ZipFile(fullBackupZipLocation);
			zipFullFile.Password = "<backup-zip-password>";
			ZipFile zipDifferentiaFile = new ZipFile(diffBackupZipLocation);
			zipDifferentiaFile.Password = "<backup-zip-password>";
			//
			//---Extract files---
			//
			try
			{
				// Overwriting silently replaces files left by a previous verification.
				zipDifferentiaFile.ExtractAll(_extractPath, ExtractExistingFileAction.OverwriteSilently);
			}
			catch (Exception ex)
			{
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup could not be verified. An error occured while extracting the backup.\n\nError: {0}", ex.Message), true);
				return false;
			}
			zipFullFile.Dispose();
			zipDifferentiaFile.Dispose();
			zipFullFile = null;
			zipDifferentiaFile = null;


			String fullBakFile = Path.Combine(_extractPath, FULLBACKUP_FILE_NAME + ".bak");
			String diffBakFile = Path.Combine(_extractPath, DIFFBACKUP_FILE_NAME + ".bak");
			String backupInfoFile = Path.Combine(_extractPath, BACKUPINFO_FILE_NAME);


			// The full .bak is not extracted by this method, so it has to be in Temp already for
			// verification to continue.
			if (!File.Exists(fullBakFile) || !File.Exists(diffBakFile))
			{
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup could not be verified. Required backup files were not found in the {0} folder after uncompressing.", _extractPath), true);
				return false;
			}

			// A StatementTimeout of 0 lets SMO statements run with no time limit, since reading
			// headers and restoring can take long.
			ServerConnection serverConnection = new ServerConnection(new SqlConnection(VeldeBex.AppContext.ConnectionString));
			serverConnection.StatementTimeout = 0;

			_server = new Server(serverConnection);
			_restoreFull = new Restore();

			_restoreFull.Devices.AddDevice(fullBakFile, DeviceType.File);

			_restoreDiff = new Restore();

			_restoreDiff.Devices.AddDevice(diffBakFile, DeviceType.File);
			//
			//---Read file backup header---
			//
			try
			{
				// Reading headers and file lists through the server confirms SQL Server can parse
				// both backup files; the full backup's file list supplies the logical names used
				// below.
				this._dtFullBackupHeader = _restoreFull.ReadBackupHeader(_server);
				this._dtFullBackupFiles = _restoreFull.ReadFileList(_server);

				this._dtDiffBackupHeader = _restoreDiff.ReadBackupHeader(_server);
				this._dtDiffBackupFiles = _restoreDiff.ReadFileList(_server);
			}
			catch (Exception ex)
			{
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup could not be verified. An error occured while reading the backup information.\n\nError: {0}", ex.GetBaseException().Message), true);
				return false;
			}

			//
			//---Read backup info---
			//
			if (File.Exists(backupInfoFile))
			{
				try
				{
					// BACKUPDATETIME must parse as yyyyMMdd_HHmmss; a missing key throws
					// KeyNotFoundException and a bad format throws FormatException, and both fail
					// verification.
					Dictionary<string, string> backupInfo = this.Read(backupInfoFile);
					DateTime dt = DateTime.ParseExact(backupInfo[BACKUPDATETIME], "yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
				}
				catch (Exception ex)
				{
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup could not be verified. Error occured while loading backup information.\n\nError:\n{0}", ex.Message), true);
					return false;
				}

			}
			else
			{
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup could not be verified. BackupInfo file was not found in the extraction folder after uncompressing."), true);
				return false;
			}

			//
			//---Relocate backup header file---
			//
			this._relocateMDFFile = new RelocateFile();
			// Type "D" rows name the data file and "L" rows the log file; if several rows share a
			// type, the last one wins.
			this._relocateLDFFile = new RelocateFile();
			String LogicalName = "";
			foreach (DataRow dr in _dtFullBackupFiles.Rows)
			{
				LogicalName = dr["LogicalName"].ToString();

				if (dr["Type"].ToString() == "D")
				{
					this._relocateMDFFile.LogicalFileName = LogicalName;
				}
				if (dr["Type"].ToString() == "L")
				{
					this._relocateLDFFile.LogicalFileName = LogicalName;
				}
			}
			// Relocation points both logical files at the Verify paths, so the restore creates a
			// separate NPOS_Verify database.
			this._targetDatabase = BACKUP_VERIFY_DB_NAME;
			this._relocateMDFFile.PhysicalFileName = this._targetMDFFilePath;
			this._relocateLDFFile.PhysicalFileName = this._targetLDFFilePath;
			//
			//---Restore in different database---
			//
			try
			{
				try
				{
					DateTime tStart = System.DateTime.Now;

					// Any exception from the restore means the backup is treated as unverified.
					RestoreDiffBackUp();

					DateTime tEnd = System.DateTime.Now;
					TimeSpan tDiff = tEnd - tStart;
				}
				catch (Exception ex)
				{
					WriteLog(DEBUG_LOG_LEVEL, string.Format("Backup could not be verified. An error occured while trying to restore the backup.\n\nError: {0}", ex.Message + "\n\n" + ex.GetBaseException().Message), true);
					return false;
				}
			}
			finally
			{
			}
						
			// Reached only when extraction, header reads, the info check and the restore all
			// succeeded.
			return true;//Backup successfully verified.

		}

		/// <summary>
		/// Restores the differential backup into NPOS_Verify with its files relocated;
		/// ReplaceDatabase overwrites an existing NPOS_Verify, and NoRecovery leaves the database
		/// in restoring state after the restore finishes.
		/// </summary>
		private void RestoreDiffBackUp()
		{
			try
			{
				// Clearing first keeps each call to exactly the two relocations set in
				// VerifyBackupByRestoring.
				this._restoreDiff.RelocateFiles.Clear();
				this._restoreDiff.RelocateFiles.Add(this._relocateMDFFile);
				this._restoreDiff.RelocateFiles.Add(this._relocateLDFFile);
				this._restoreDiff.Database = this._targetDatabase;
				this._restoreDiff.Action = RestoreActionType.Database;

				this._restoreDiff.ReplaceDatabase = true;
				this._restoreDiff.NoRecovery = true;
				// SMO raises progress notifications every 10 percent; no handler is attached here.
				this._restoreDiff.PercentCompleteNotification = 10;
				WriteLog(DEBUG_LOG_LEVEL, string.Format("Restoring DIFF backup..."), true);
				this._restoreDiff.SqlRestore(this._server);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
			}
		}

		/// <summary>
		/// Reads the binary info format: an Int32 count, then count pairs of length-prefixed
		/// strings, so a count of 2 reads four strings; a count of 0 returns an empty dictionary,
		/// and a repeated key keeps its last value.
		/// </summary>
		private Dictionary<string, string> Read(string file)
		{
			var data = new Dictionary<string, string>();
			using (var stream = File.OpenRead(file))
			using (var reader = new BinaryReader(stream))
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					string key = reader.ReadString();
					string value = reader.ReadString();
					data[key] = value;
				}
			}
			return data;
		}

		#endregion


	}//
}
