/*
 * Coordinates version and license data between this site's local database and the website database
 * through the data-sync data access layer. Version getters and update methods delegate to that
 * layer, and UpdateSelfVersion clears the local updated flag only after the web write succeeds.
 * License methods pass encrypted allocation data through a shared temp folder: the local
 * allocation blob is decoded as ASCII and decrypted to XML. That XML is written to TMP.xml after
 * the folder is wiped, then loaded into a DataSet whose first table holds one row per site code
 * with issued and acknowledged counts. Because every license method deletes and recreates the same
 * folder and file, two of them running at once would remove each other's files. The four
 * out-message methods report failures as text instead of throwing, while the two count methods
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VeldeBex;
using Common.Types.DataSync;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace Common.DataSync.Business
{
 
    public class VersionManager : IVersionManager
    {
        /// <summary>
        /// Set once in the constructor and shared by every method; all database reads and writes in
        /// this class go through it.
        /// </summary>
        private IDataSyncDataAccess _DAL;
        private IPeerManager _peerManager;
        private ILogger _logger;

        public VersionManager()
        {
            // All three dependencies come from the global Unity container, so the interfaces must
            // be registered before a VersionManager is created; a missing registration fails here,
            // not at first use.
            _DAL = Unity.Instance.Resolve<IDataSyncDataAccess>();
            _peerManager = Unity.Instance.Resolve<IPeerManager>();
            _logger = Unity.Instance.Resolve<ILogger>();
        }

        //Methods
        public string GetParentVersion_Local()
        {
            // The eight getters below each delegate straight to the data layer without caching, so
            // every call queries again.
            return _DAL.GetParentVersion_Local();
        }

        public string GetParentCP_Local()
        {
            return _DAL.GetParentCP_Local();
        }

        public string GetParentVersion_Web()
        {
            return _DAL.GetParentVersion_Web();
        }

        public string GetParentCP_Web()
        {
            return _DAL.GetParentCP_Web();
        }

        public string GetSelfVersion_Local()
        {
            return _DAL.GetSelfVersion_Local();
        }

        public string GetSelfCP_Local()
        {
            return _DAL.GetSelfCP_Local();
        }

        public string GetSelfVersion_Web(string siteCUID)
        {
            return _DAL.GetSelfVersion_Web(siteCUID);
        }

        public string GetSelfCP_Web(string siteCUID)
        {
            return _DAL.GetSelfCP_Web(siteCUID);
        }

        //this has to be done in a tx to prevent ETA version being updated without self version being updated
        //source of that logic needs to be updated for the next release version
        public void UpdateSelfVersion(string siteCUID,string selfCP_Local,string selfVersion_Local)
        {
            // Starts false, so any exception from the web write leaves the local flag untouched.
            bool blnSelfVersionUpdated = false;

            try
            {
                // Writes self CP and version to the web row for siteCUID in one call; any
                // exception is swallowed, so the caller is never told the write failed and the
                // updated flag is simply not cleared.
                _DAL.UpdateSelfCPAndVersion_Web(siteCUID, selfCP_Local, selfVersion_Local);
                blnSelfVersionUpdated = true;
            }
            catch (Exception)
            {
                blnSelfVersionUpdated = false;
            }

            if (blnSelfVersionUpdated)
            {
                // Turning the flag off only after a successful web write means it is never cleared
                // while the web still holds the old self version.
                _DAL.SetVersionUpdatedFlagOff();
            }

        }

        public void UpdateLatestChildVersionsFromWeb()
        {
            _DAL.UpdateChildVersions();
        }

        public void UpdateLatestParentVersionFromWeb()
        {
            _DAL.UpdateParentVersions();
        }

        public void UpdateEnforcedVersionFromWeb(string siteCUID)
        {
            _DAL.UpdateEnforcedVersionFromWeb(siteCUID);
        }

        public bool IsVersionUpdated()
        {
            return _DAL.IsVersionUpdated();
        }

        public void UpdateIssuedLicense_Web(out string returnMsg)
        {
            FileStream fs = null;

            returnMsg = string.Empty;
            try
            {
                string strSiteCUID = string.Empty;
                int iTI_Issued = 0;
                string strLicenseData = string.Empty;
                byte[] log_cont = null;

                // Shared scratch folder; every license method deletes and recreates this same
                // path, so nothing in it survives between calls.
                string strTempDir = VeldeBex.AppContext.ApplicationTempPath + "\\TMP";

                //updates license data of site parent in web from the local from self site
                DataSet ds_allData = _DAL.GetLicenseData_Local();
                // Only the first row's SW_LicenseData is used; with no rows the value stays empty,
                // and that empty string is still sent to the web parent on the next line, before
                // any allocation checks run.
                if (ds_allData.Tables[0].Rows.Count > 0)
                    strLicenseData = DBValueToCLRConverter.ToString(ds_allData.Tables[0].Rows[0]["SW_LicenseData"],"");

                _DAL.UpdateLICSData_Siteparent_Web(strLicenseData);



                // The allocation blob is treated as ASCII-encoded cipher text; an empty array
                // decodes to an empty string and returns the first message.
                log_cont = _DAL.GetLicenseAllocation_Local();
                string dataTemp = System.Text.Encoding.ASCII.GetString(log_cont);

                if (string.IsNullOrEmpty(dataTemp))
                {
                    returnMsg = "License allocation data not found";
                    return;
                }

                // Decrypt yields the XML allocation document with embedded schema; an empty result
                // stops before the temp folder is touched.
                string data = LicenseManager.Types.Utilities.Decrypt(dataTemp, "");
                if (string.IsNullOrEmpty(data))
                {
                    returnMsg = "Decrypted license data not found";
                    return;
                }

               // Wiping and recreating the folder makes sure TMP.xml is written fresh, not mixed
               // with leftovers from an earlier call.
               if (System.IO.Directory.Exists(strTempDir))
                {
                    DirectoryInfo baseDir = new DirectoryInfo(strTempDir);
                    DeleteFolderRecursive(baseDir);
                }

                System.IO.Directory.CreateDirectory(strTempDir);

                //writing licen data from local to a file to read it to a dataset so that we can read the site TI count data and update in web
                GetXMLFromString(data, strTempDir + "\\TMP.xml");
                DataSet dsTemp = new DataSet();

                // ReadSchema applies the schema stored in the file so the column layout comes back
                // as written; the stream is closed before the per-site loop so the file is not
                // held open.
                fs = new FileStream(strTempDir + "\\TMP.xml", FileMode.Open);
                dsTemp.ReadXml(fs, XmlReadMode.ReadSchema);
                fs.Close();

                // Only the first table is read; it holds one row per site code.
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    returnMsg = "No data found";
                    return;

                }

                foreach (DataRow dr in dsTemp.Tables[0].Rows)
                {
                    // Missing or null SITECODE and TILISSUED values become 0 through the converter
                    // defaults.
                    int iSTORECODE = DBValueToCLRConverter.ToInt(dr["SITECODE"], 0);
                    int iTILISSUED = DBValueToCLRConverter.ToInt(dr["TILISSUED"], 0);
                    string strSiteInitialLocal = string.Empty;
                    // The site initial comes from the local site row for this code; if there is
                    // none it stays empty and is still encrypted and sent.
                    DataSet ds_sitedata = _DAL.GetSite_Local(iSTORECODE);
                    if (ds_sitedata.Tables[0].Rows.Count > 0)
                        strSiteInitialLocal = DBValueToCLRConverter.ToString(ds_sitedata.Tables[0].Rows[0]["PSITE_INITIAL"], "");

                    // For example, initial AB with 4 issued gives the plaintext AB#4 before
                    // encryption.
                    string strEncData = LicenseManager.Types.Utilities.Encrypt(strSiteInitialLocal+ "#" + iTILISSUED + "",""); //Encrypt - site initial and the count

                    _DAL.UpdateLicenseAllocation_Web(iSTORECODE,strEncData); //This will update the site allocation and issue count to the respective site.
                }
            }
            catch (Exception ex)
            {
                // Any failure becomes the returned message; sites already sent to the web before
                // the failure keep their new values.
                returnMsg = ex.Message;
                return;
            }
            finally
            {
            }
        }

        public void DownLoadLICSACKData(out string returnMsg)
        {
            returnMsg = string.Empty;
            string strSiteCUID = string.Empty;
            int iAPOS_LIC_ACKNOWLEDGELENGTH = 0;

            DateTime ServerDate = VeldeBex.AppContext.CurrentDate;

            try
            {
                // An empty allocation array ends the run with a message before any temp folder
                // work.
                byte[] logtemp = _DAL.GetLicenseAllocation_Local();

                if (logtemp.Length == 0)
                {
                    returnMsg = "No allocation found.";
                    return;
                }

                string strUploadTempDir = VeldeBex.AppContext.ApplicationTempPath + "\\TMP";
                string strTempDir = VeldeBex.AppContext.ApplicationTempPath + "\\TMP";

                string dataTemp = System.Text.Encoding.ASCII.GetString(logtemp);
               
                if (string.IsNullOrEmpty(dataTemp))
                {
                    returnMsg = "No license data found.";
                    return;
                }

                string dxLICENSE_NO = dataTemp;
                // The decrypted payload is the same XML allocation document the other license
                // methods load.
                string data = LicenseManager.Types.Utilities.Decrypt(dxLICENSE_NO, "");


                if (System.IO.Directory.Exists(strTempDir))
                {
                    DirectoryInfo baseDir = new DirectoryInfo(strTempDir);
                    DeleteFolderRecursive(baseDir);
                }

                System.IO.Directory.CreateDirectory(strTempDir);

               GetXMLFromString(data, strTempDir + "\\TMP.xml");
                DataSet dsTemp = new DataSet();
                // The inner try closes the file even when the XML does not parse; a parse error
                // returns its message and leaves local data unchanged.
                FileStream fs = new FileStream(strTempDir + "\\TMP.xml", FileMode.Open);
                try
                {
                    dsTemp.ReadXml(fs, XmlReadMode.ReadSchema);
                }
                catch (Exception ex)
                {
                    returnMsg = ex.Message;
                    return;
                }
                finally
                {
                    fs.Close();
                }

                // Reads every web site row, unfiltered, and folds each site's acknowledged count
                // back into the local allocation table.
                DataSet ds_site_web = _DAL.GetSiteInfo_Web(null, null, null);
                foreach (DataRow dr in ds_site_web.Tables[0].Rows)
                {
                    int iSTORECODE = DBValueToCLRConverter.ToInt(dr["StoreId"], 0);
                    string strTIEnc = DBValueToCLRConverter.ToString(dr["TA"], "");
                    string strSiteCUIDWeb = DBValueToCLRConverter.ToString(dr["CUID"], "");
               
                    DataSet ds_site_local = _DAL.GetSite_Local(iSTORECODE);
                    // A web site with no local row stops the whole run at once; none of the
                    // earlier rows' changes are saved, because the table is stored only after the
                    // loop.
                    if (ds_site_local.Tables[0].Rows.Count == 0)
                    {
                        returnMsg = "No site found in local. Can not update license data.";
                        return;
                    }

                    string strSiteInitialLocal = DBValueToCLRConverter.ToString(ds_site_local.Tables[0].Rows[0]["PSITE_INITIAL"], "");

                    // Sites whose TA value is empty are skipped and keep their current
                    // TILACKNOWLEDGED.
                    if (string.IsNullOrEmpty(strTIEnc))
                       continue;

                    string strSiteInitial = string.Empty;
                    int iTI_ACK = 0;

                    try
                    {
                        // Decrypted TA text is count#initial, so 5#AB gives iTI_ACK 5 and initial
                        // AB; fewer than two parts throws into the catch. A failure only records a
                        // message and moves on, so the last failing site's message is the one
                        // kept.
                        string ss = LicenseManager.Types.Utilities.Decrypt(strTIEnc,"");
                        string[] content = ss.Split(new char[1] { '#' });
                        strSiteInitial = DBValueToCLRConverter.ToString(content[1], "");
                        iTI_ACK = DBValueToCLRConverter.ToInt(content[0], 0);
                    }
                    catch (Exception ex)
                    {
                        returnMsg = string.Format("Decryption/Parsing failed for site '{0}'.Reason: {1}", strSiteCUIDWeb, ex.Message);
                        continue;
                    }
            
                    // Case-insensitive match against the local PSITE_INITIAL; a mismatch skips the
                    // site and leaves its acknowledged count as it was.
                    if (strSiteInitialLocal.ToUpper() != strSiteInitial.ToUpper())
                    {
                        continue;
                    }

                    // Finds the allocation row by SITECODE; if none matches, the array is empty,
                    // indexing it throws, and the outer catch ends the run without saving.
                    DataRow[] foundRows = dsTemp.Tables[0].Select("SITECODE = '" + iSTORECODE + "'");
                    foundRows[0]["TILACKNOWLEDGED"] = iTI_ACK;

                }

                string FILEPATH = "UPDATEDTMP.xml";
                // Written with its schema so a later ReadSchema load gets the same table layout.
                dsTemp.WriteXml(strTempDir + "\\" + FILEPATH, XmlWriteMode.WriteSchema);//Writing the complete system file
                string xmlContents = System.IO.File.ReadAllText(strTempDir + "\\" + FILEPATH);
                // Newlines are stripped before encryption, and the result is ASCII-encoded,
                // mirroring the ASCII decode step at the top of the method.
                string enRes = LicenseManager.Types.Utilities.Encrypt(xmlContents.Replace(Environment.NewLine, ""), ""); //Systemfile

                byte[] log_cont = System.Text.Encoding.ASCII.GetBytes(enRes);

                DirectoryInfo baseDir1 = new DirectoryInfo(strTempDir);
                // The temp folder is removed before the database write, so no TMP files remain
                // even if the save fails.
                DeleteFolderRecursive(baseDir1);

                _DAL.UpdateLicsData(log_cont);

            }

            catch (Exception ex)
            {
                // Appends to any earlier per-site decryption message rather than replacing it.
                returnMsg = returnMsg + Environment.NewLine + ex.Message;
                return;
            }
        }


        public void UpdateAcknowledgedLicense_Web(out string outMessage)
        {
            outMessage = string.Empty;
            try
            {
                // Only the first local site row is read; its TI value holds the encrypted
                // CUID#count pair.
                DataSet ds = _DAL.GetSiteInfo_Local();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    outMessage = "No site found in local. Can not update license data.";
                    return;
                }

                string strLiceInfoLocal = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["TI"], "");
                int iStorecode = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["StoreId"], 0);
                string strSiteCUID = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CUID"], "");

                if (string.IsNullOrEmpty(strLiceInfoLocal))
                {
                    outMessage = "No license data found in local. Can not update license data.";
                    return;
                }

                //decrypt the data from local and get the site CUID, TI in the site
                string decResult = LicenseManager.Types.Utilities.Decrypt(strLiceInfoLocal, "");
                // content[0] is the CUID and content[1] the count, so C7#3 gives CUID C7 and count
                // 3; without a '#', content[1] throws into the catch.
                string[] content = decResult.Split(new char[1] { '#' });

                string strSiteCUIDLocal = DBValueToCLRConverter.ToString(content[0],"");
                int iTI_ACK = DBValueToCLRConverter.ToInt(content[1],0);

                string encLiceInfo = string.Empty;
                // Case-insensitive comparison of the row's CUID with the one inside the encrypted
                // value; on a mismatch nothing is sent to the web.
                if (strSiteCUID.ToUpper() != strSiteCUIDLocal.ToUpper())
                {
                    outMessage = "UPDATEACKWEB: Mismatch in license information.";
                    return;
                }

                //encrypt the data with the web site CUID and received TI
                //write it back to the web
                encLiceInfo = LicenseManager.Types.Utilities.Encrypt(iTI_ACK+"#"+strSiteCUID,"");
                // The pair is re-encrypted in reverse order as count#CUID, so C7#3 locally becomes
                // 3#C7 on the web row for this StoreId.
                _DAL.UpdateLICSACKData_Site_Web(iStorecode, encLiceInfo);
            }
            catch (Exception ex)
            {
                outMessage = ex.Message;
                return;
            }
        }

        public void UpdateIssuedLicense_Local(out string outMsg)
        {
            outMsg = string.Empty;
            try
            {
                //web
                DataSet ds = _DAL.GetSiteParentInfo_Web();
                // Only the first web parent row is used.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    outMsg = "No site parent found in web. Can not update license data.";
                    return;
                }

                string strLiceInfoWeb = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["LD"], "");
                if (string.IsNullOrEmpty(strLiceInfoWeb))
                {
                    outMsg = "No license data found";
                    return;
                }

                //local
                DataSet ds_local = _DAL.GetSiteParentInfo_Local();
                // With no local parent row this indexer throws and the catch returns its message.
                string strParentCUIDLocal = DBValueToCLRConverter.ToString(ds_local.Tables[0].Rows[0]["CUID"], "");


                string decResult = LicenseManager.Types.Utilities.Decrypt(strLiceInfoWeb, "");
                string strParentCUIDWeb = string.Empty;

                // The decrypted text is a ';'-separated list of label=value pairs; only the first
                // pair is checked.
                string[] arResult = decResult.Split(new char[] { ';' });

                string[] c;

                    if (arResult[0].Length > 0)
                    {
                        // A first pair with no '=' leaves c with one element, so c[1] throws into
                        // the catch.
                        c = arResult[0].Trim().Split(new char[] { '=' }); //ParentCUID=9000003;

                        string strVarLabel = c[0];
                        string strValue = c[1];

                        // The label is matched case-insensitively; any other label leaves
                        // strParentCUIDWeb empty, which fails the comparison below unless the
                        // local CUID is empty too.
                        if (strVarLabel.Trim().ToUpper() == "PARENTCUID")
                        {
                            strParentCUIDWeb = strValue.Trim().ToUpper();
                        }
                    }


                // The web value was upper-cased but the local one was not, so this is a
                // case-sensitive match against the local CUID as stored.
                if (strParentCUIDWeb != strParentCUIDLocal)
                {
                    outMsg = string.Format("UPDATEILOCAL:Mismatch in license information in web. C1>{0}<C1 C2>{1}<C2", strParentCUIDWeb, strParentCUIDLocal);
                    return;
                }

                // The web LD string is stored locally as received, still encrypted.
                _DAL.UpdateSiteParent_Local(strLiceInfoWeb);
                // Only the first local site row is read.
                DataSet ds_parent_local = _DAL.GetSiteInfo_Local();
                string strSiteCUID = DBValueToCLRConverter.ToString(ds_parent_local.Tables[0].Rows[0]["CUID"], "");
                int iStorecode = DBValueToCLRConverter.ToInt(ds_parent_local.Tables[0].Rows[0]["StoreId"], 0);

                //this part has to be only for site initialization, not for checking and send ack
                DataSet ds_site_web = _DAL.GetSiteInfo_Web(null, new FilterCriteria("StoreId = " + iStorecode + ""), null);
                // With no matching web site row the method ends after the parent update, with an
                // empty message.
                if (ds_site_web.Tables[0].Rows.Count > 0)
                {
                    string strLiceInfoSite_Web = DBValueToCLRConverter.ToString(ds_site_web.Tables[0].Rows[0]["TI"], "");

                    // An empty TI on the web site also ends with an empty message, after the
                    // parent update has already been stored.
                    if (string.IsNullOrEmpty(strLiceInfoSite_Web))
                        return;

                    // Web TI decrypts to CUID#count; only the CUID part is compared,
                    // case-insensitively, with the local site CUID.
                    string decResultSite_Web = LicenseManager.Types.Utilities.Decrypt(strLiceInfoSite_Web, "");
                    string[] arResultSite_Web = decResultSite_Web.Split(new char[] { '#' });
                    string strSiteCUIDWeb = DBValueToCLRConverter.ToString(arResultSite_Web[0], "");
                    int iTI = DBValueToCLRConverter.ToInt(arResultSite_Web[1], 0);

                    string strEncRes = string.Empty;

                    if (strSiteCUID.ToUpper() != strSiteCUIDWeb.ToUpper())
                    {
                        outMsg = string.Format("Mismatch in license information in web.");

                        return;
                    }

                    // Stores the web TI string unchanged, still encrypted.
                    _DAL.UpdateSiteLICS_Local(strLiceInfoSite_Web);//will update the local site license with the web site license                                                             
                }
            }
            catch (Exception ex)
            {

                // A failure after UpdateSiteParent_Local leaves that earlier write in place; only
                // the message reports it.
                outMsg = ex.Message;
                return;
            }
        }

        public Dictionary<string, int> GetTILCounts() //Called by the Web
        {
            int iAPP_TILICENSE = 0, iAPP_SITELICENSE = 0;
            string strSwappedSiteCUID = string.Empty, strActualInstallSiteCUID = string.Empty;

            byte[] log_cont = null;

            string strTempDir = VeldeBex.AppContext.ApplicationTempPath + "\\TMP";
            FileStream fs = null;
            Dictionary<string, int> dicWEBCount = new Dictionary<string, int>();

            try
            {
                // Reads SW_LicenseData from the first row; empty data throws right away, and the
                // catch below wraps that in a second BLLException.
                DataSet dsData = _DAL.GetLicenseData_Local();
                if (dsData.Tables[0].Rows.Count > 0)
                    strSwappedSiteCUID = DBValueToCLRConverter.ToString(dsData.Tables[0].Rows[0]["SW_LicenseData"], "");


                if (string.IsNullOrEmpty(strSwappedSiteCUID))
                    throw new BLLException("No license information found. Synchronization cannot proceed.");

                string dataTest = LicenseManager.Types.Utilities.Decrypt(strSwappedSiteCUID, "");

                string SEARCH = dataTest;


                string stringToCheck = SEARCH;

                // The balancing group named final captures the text between an opening and a
                // closing '#'. Matching resumes after the closing '#', so #a#b#c# yields a and c,
                // not b.
                Regex rgx = new Regex(@"(?<open>\#).*?(?<final-open>\#)");

                List<string> matches = rgx.Matches(stringToCheck).Cast<Match>().Select(m => m.Groups["final"].Value).ToList();

                foreach (string match in matches)
                {
                    // Each captured entry is '|'-separated, with the code in part 0 and the count
                    // in part 2, so X|Y|7 gives code X and count 7; a non-numeric count throws.
                    // When a code repeats, the last entry wins.
                    string[] content = match.Split(new char[1] { '|' });
                    string TICODE = content[0];
                    int count = Convert.ToInt32(content[2]);

                    if (TICODE == "00050")
                    {
                        iAPP_TILICENSE = count;
                    }
                    if (TICODE == "00040")
                    {
                        iAPP_SITELICENSE = count;
                    }
                }

                // Both keys are added with 0 when their code never appears.
                dicWEBCount.Add("ATIL", iAPP_TILICENSE);
                dicWEBCount.Add("ASITE", iAPP_SITELICENSE);


                log_cont =  _DAL.GetLicenseAllocation_Local();

                string dataTemp = System.Text.Encoding.ASCII.GetString(log_cont);

                // Here an empty allocation throws, while GetSiteCounts goes on to Decrypt.
                if (string.IsNullOrEmpty(dataTemp))
                    throw new BLLException("No POS license allocation found. Synchronization cannot proceed.");

                string data = LicenseManager.Types.Utilities.Decrypt(dataTemp, "");

                if (System.IO.Directory.Exists(strTempDir))
                {
                    DirectoryInfo baseDir = new DirectoryInfo(strTempDir);
                    DeleteFolderRecursive(baseDir);
                }

                System.IO.Directory.CreateDirectory(strTempDir);

                GetXMLFromString(data, strTempDir + "\\TMP.xml");
                DataSet dsTemp = new DataSet();
                fs = new FileStream(strTempDir + "\\TMP.xml", FileMode.Open);
                dsTemp.ReadXml(fs, XmlReadMode.ReadSchema);
                fs.Close();

                int iStoreCountWithLI = 0;
                int iTICount = 0;

                foreach (DataRow dr in dsTemp.Tables[0].Rows)
                {
                    //COntains COUNT of all 0050 of all sites and all 0040 of all sites
                    int iTI_ACK = Convert.ToInt32(dr["TILACKNOWLEDGED"]);
                    // Convert.ToInt32 throws on DBNull, so a row missing either count fails the
                    // whole call through the catch.
                    int iTI_I = Convert.ToInt32(dr["TILISSUED"]);

                    // Each site counts its larger value: issued 3 and acknowledged 5 add 5 and
                    // count the site once, while a row with both at 0 adds nothing.
                    int iMax = (iTI_I > iTI_ACK) ? iTI_I : iTI_ACK;

                    if (iMax > 0)
                    {
                        iStoreCountWithLI++;
                        iTICount = iTICount + iMax;
                    }
                }

                dicWEBCount.Add("ITIL", iTICount); //This dictionary will contain the ITIL count and ISITE count
                dicWEBCount.Add("ISITE", iStoreCountWithLI);

                return dicWEBCount;
            }

            catch (Exception ex)
            {
                // Every failure, including the BLLExceptions thrown above, is rewrapped with this
                // generic text, and only the inner message is carried over.
                throw new BLLException("Either License information or POS license allocation not found. Synchronization cannot proceed." + Environment.NewLine + "Details:" + ex.Message);
            }
            finally
            {

            }
        }



        public Dictionary<string, int> GetSiteCounts()
        {
            int iAPP_TILICENSE = 0, iAPP_SITELICENSE = 0;
            string strSwappedSiteCUID = string.Empty, strActualInstallSiteCUID = string.Empty;

            byte[] log_cont = null;

            string strTempDir = VeldeBex.AppContext.ApplicationTempPath + "\\TMP";
            FileStream fs = null;
            Dictionary<string, int> dicWEBCount = new Dictionary<string, int>();

            try
            {
                DataSet dsData = _DAL.GetLicenseData_Local();
                if (dsData.Tables[0].Rows.Count > 0)
                    strSwappedSiteCUID = DBValueToCLRConverter.ToString(dsData.Tables[0].Rows[0]["SW_LicenseData"], "");


                // Unlike GetTILCounts, missing license data returns null instead of throwing, so
                // callers must handle a null dictionary.
                if (string.IsNullOrEmpty(strSwappedSiteCUID))
                    return null;

                string dataTest = LicenseManager.Types.Utilities.Decrypt(strSwappedSiteCUID, "");

                string SEARCH = dataTest;


                string stringToCheck = SEARCH;           

                Regex rgx = new Regex(@"(?<open>\#).*?(?<final-open>\#)");

                List<string> matches = rgx.Matches(stringToCheck).Cast<Match>().Select(m => m.Groups["final"].Value).ToList();

                foreach (string match in matches)
                {
                    string[] content = match.Split(new char[1] { '|' });
                    string TICODE = content[0];
                    int count = Convert.ToInt32(content[2]);

                    // Only entries with this code matter here; ASITE is 0 when the code is absent.
                    if (TICODE == "00040")
                    {
                        iAPP_SITELICENSE = count;
                    }
                }

                dicWEBCount.Add("ASITE", iAPP_SITELICENSE); //ASITE - (self assigned site count) from smgr


                log_cont = _DAL.GetLicenseAllocation_Local();

                // No empty check here; an empty allocation goes straight to Decrypt and XML
                // parsing, and any resulting error is rethrown.
                string dataTemp = System.Text.Encoding.ASCII.GetString(log_cont);               

                string data = LicenseManager.Types.Utilities.Decrypt(dataTemp, "");

                if (System.IO.Directory.Exists(strTempDir))
                {
                    DirectoryInfo baseDir = new DirectoryInfo(strTempDir);
                    DeleteFolderRecursive(baseDir);
                }

                System.IO.Directory.CreateDirectory(strTempDir);

                GetXMLFromString(data, strTempDir + "\\TMP.xml");
                DataSet dsTemp = new DataSet();
                fs = new FileStream(strTempDir + "\\TMP.xml", FileMode.Open);
                dsTemp.ReadXml(fs, XmlReadMode.ReadSchema);
                fs.Close();

                // Counts rows where either count is positive, so issued 0 and acknowledged 2
                // counts once; nulls become 0 through the converter instead of throwing as in
                // GetTILCounts.
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsTemp.Tables[0].Rows)
                    {
                        //COntains COUNT of all 0050 of all sites and all 0040 of all sites
                       
                        int iTI_I = DBValueToCLRConverter.ToInt(dr["TILISSUED"], 0);
                        int iTI_ACK = DBValueToCLRConverter.ToInt(dr["TILACKNOWLEDGED"], 0);  

                        if ((iTI_I > 0) || (iTI_ACK > 0))
                            iAPP_TILICENSE++;
                    }
                }

                dicWEBCount.Add("ISITE", iAPP_TILICENSE); //ISITE -(issued site license count) allocation table

                //This dictionary will contain the ITIL count and ISITE count
                //ASITE + ISITE <= APP_SITELICENSE  (from License info file) .Done on Download license functionality REFER to a License definition... 

                return dicWEBCount;
            }


            catch (Exception ex)
            {
                // Rethrows with the original stack, unlike the wrapping in GetTILCounts.
                throw;
            }
            finally
            {

            }
        }

        private void DeleteFolderRecursive(System.IO.DirectoryInfo baseDir)
        {

            // Clears attributes on the folder itself; files only have their read-only flag cleared
            // below.
            baseDir.Attributes = FileAttributes.Normal;//We can iterate thro sud folders and subfolders also. but only read-only files will hv problem in deleting

            // Each recursive call ends by deleting its own subfolder, so when Delete(true) runs
            // here only this folder's direct files remain, all made writable.
            foreach (System.IO.DirectoryInfo childDir in baseDir.GetDirectories())
                DeleteFolderRecursive(childDir);
            foreach (System.IO.FileInfo fileInfo in baseDir.GetFiles())
                fileInfo.IsReadOnly = false;

            baseDir.Delete(true);
        }

        /// <summary>
        /// Parses the decrypted text as XML, which throws on malformed input, and writes it
        /// indented to filePath, replacing any existing file.
        /// </summary>
        private void GetXMLFromString(string data, string filePath)
        {

            var xmlDoc = new System.Xml.XmlDocument();

            xmlDoc.LoadXml(data);

            var settings = new System.Xml.XmlWriterSettings();

            settings.Indent = true;

            var writer = System.Xml.XmlWriter.Create(filePath, settings);
            xmlDoc.Save(writer);
            // Closing the writer flushes and releases the file so the FileStream that callers open
            // next can read it.
            writer.Close();
        }
    }
}
