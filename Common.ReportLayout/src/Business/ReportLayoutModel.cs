/*
 * Holds one report layout as a business object whose real content is a zip package of report
 * files. Get_Data reads the layout row and the package bytes through the data-access layer, and
 * Load copies both into fields. When bytes are present, SetReportLayoutProperties writes them to a
 * temp folder, checks and extracts the entries, reads ReportMetaData.xml, checks for the files the
 * printing mode needs, and loads Preview.jpg. Save_Data writes only the row columns. The package
 * bytes are stored afterwards by the AfterSave handler, which removes a newly inserted row if that
 * second write fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Common.Types.ReportLayout;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using Common.ReportLayout.Validators;
using System.Drawing;
using VeldeBex.Security;
using VeldeBex;
using VeldeBex.Globalization;
using System.IO.Compression;
using System.Reflection;
using AppContext = VeldeBex.AppContext;

namespace Common.ReportLayout.Business
{
    [Serializable]
    public class ReportLayoutModel : RootBusinessObjectBase, IReportLayout
    {
     

        int _id;
        string _layoutName = "";
        string _reportType = "";
        string _category = "";
        string _layoutOwner = "";
        byte[] _layoutData = null;        
        string _printingMode = "";
        string _dllName = "";
        string _className = "";
        string _printingVersion = "";
        int _extinct;
        /// <summary>
        /// Read from the DataVersion column in Load and handed back unchanged to _DAL.Save; it has
        /// no public property.
        /// </summary>
        long _timestamp;

        int _creatorId = 0;
        string _creatorName = "";
        DateTime _createdOn = DateTime.Now;
        int _modifierId = 0;
        string _modifierName = "";
        Image _preview = null;
        DateTime _modifiedOn = DateTime.Now;
        Nullable<int> _pageBreakAt;
        /// <summary>
        /// Records IsNew as it was just before Save_Data ran, so the AfterSave handler can tell an
        /// insert from an update.
        /// </summary>
        bool _savedAsNew;

        ReportLayoutManagerCollection.ReportLayoutDataTable _reportLayout = null;
        /// <summary>
        /// Every data method goes through this instance, so Initialize must run before any load,
        /// save or uniqueness check.
        /// </summary>
        IReportLayoutDataAccess _DAL;

        private const string ModuleShortCode = "ReportLayout";

        /// <summary>
        /// Besides resolving the data layer, this hooks the handler that stores the package bytes
        /// after each save.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IReportLayoutDataAccess>();            
            _reportLayout = new ReportLayoutManagerCollection.ReportLayoutDataTable();
            AfterSave += new EventHandler(ReportLayoutModel_AfterSave);
        }

        public int Id
        {
            // The property keys do not always match the property names: "LayoutId" here and
            // "DLLName" for DllName.
            get { return GetProperty<int>("LayoutId", _id, 0); }
            private set { SetProperty("LayoutId", ref _id, value); }
        }

        /// <summary>
        /// An empty name fails the 1–50 length rule, and the uniqueness rule is tagged
        /// "LayoutName".
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        [LayoutNameUnique(MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_UniqueName", Tag = "LayoutName")]        
        public string LayoutName
        {
            get { return GetProperty<string>("LayoutName", _layoutName, ""); }
            set { SetProperty("LayoutName", ref _layoutName, value); }
        }

        public string ReportType
        {
            get { return GetProperty<string>("ReportType", _reportType, ""); }
            set { SetProperty("ReportType", ref _reportType, value); }
        }

        public string Category
        {
            get { return GetProperty<string>("Category", _category, ""); }
            private set { SetProperty("Category", ref _category, value); }
        }

        public string PrintingMode
        {
            get { return GetProperty<string>("PrintingMode", _printingMode, ""); }
            private set { SetProperty("PrintingMode", ref _printingMode, value); }
        }

        public string LayoutOwner
        {
            get { return GetProperty<string>("LayoutOwner", _layoutOwner, ""); }
            private set { SetProperty("LayoutOwner", ref _layoutOwner, value); }
        }

        /// <summary>
        /// Only the end of SetReportLayoutProperties sets this through the property; Load writes
        /// the field directly.
        /// </summary>
        public byte[] LayoutData
        {
            get { return GetProperty<byte[]>("LayoutData", _layoutData, null); }
            private set { SetProperty("LayoutData", ref _layoutData, value); }
        }

        public int Extinct
        {
            get { return GetProperty<int>("Extinct", _extinct, 0); }
            set { SetProperty("Extinct", ref _extinct, value); }
        }

        /// <summary>
        /// Holds an in-memory copy of Preview.jpg made by SetReportPreview, not the file itself.
        /// </summary>
        public Image Preview
        {
            get { return GetProperty<Image>("Preview", _preview, null); }
            private set { SetProperty("Preview", ref _preview, value); }
        }

        public string DllName
        {
            get { return GetProperty<string>("DLLName", _dllName, ""); }
            private set { SetProperty("DLLName", ref _dllName, value); }
        }
        public string ClassName
        {
            get { return GetProperty<string>("ClassName", _className, ""); }
            private set { SetProperty("ClassName", ref _className, value); }
        }

        public string PrintingVersion
        {
            get { return GetProperty<string>("PrintingVersion", _printingVersion, ""); }
            private set { SetProperty("PrintingVersion", ref _printingVersion, value); }
        }

        /// <summary>
        /// Stays null unless the package is text mode version 2.0 and its metadata has a
        /// TextReportPageBreakAt column.
        /// </summary>
        public Nullable<int> PageBreakAt
        {
            get { return GetProperty<Nullable<int>>("PageBreakAt", _pageBreakAt, null); }
            private set { SetProperty("PageBreakAt", ref _pageBreakAt, value); }
        }

        public bool IsLayoutNameUnique(string layoutName, int layoutId)
        {
            bool output = true;
            DataSet dset;
            // A null name is treated as empty, and single quotes are doubled before the name goes
            // into the filter text, so O'Neil becomes O''Neil.
            string escapedName = (layoutName ?? "").Replace("'", "''");
            // When the application is case-sensitive, both sides are upper-cased, so "Sales" and
            // "SALES" count as the same name; otherwise plain equality is used.
            if (AppContext.AppIsCaseSensitive)
                dset = _DAL.GetLayoutList(null, new FilterCriteria("Upper(LAYOUTNAME) = Upper('" + escapedName + "')"), null);
            else
                dset = _DAL.GetLayoutList(null, new FilterCriteria("LAYOUTNAME = '" + escapedName + "'"), null);

            // No rows means unique and more than one means taken. One row is unique only if it is
            // the layout being edited: editing layout 7 and getting back LAYOUTID 7 gives true,
            // while a new layout with id 0 gets false.
            if (dset.Tables[0].Rows.Count == 0) output = true;
            else if (dset.Tables[0].Rows.Count > 1) output = false;
            else if (dset.Tables[0].Rows.Count == 1)
                if (layoutId != (DBValueToCLRConverter.ToInt(dset.Tables[0].Rows[0]["LAYOUTID"], 0)))
                    output = false; // When we are updating a Record, it may happen that same Row will be returned by the LayoutList Query.
                                    // If so then return True to signifiy that it is Not Duplicate Entry
                else
                    output = true;
            else
                output = false;
            return output;
        }

        public void CheckValidFile(string folderPath)
        {
            // "G" needs a .rpt file. "T" needs a .dll for version 1.0 and a .rpt for 2.0. Any
            // other mode or version passes without a check, and only the top folder is searched.
            if (PrintingMode == "G")
            {
                if (Directory.GetFiles(folderPath, "*.rpt", SearchOption.TopDirectoryOnly).Length == 0)
                {
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("No report file (*.rpt) was found in the zip.")));
                }
            }
            else if (PrintingMode == "T")
            {
                if (PrintingVersion == "1.0")
                {
                    if (Directory.GetFiles(folderPath, "*.dll", SearchOption.TopDirectoryOnly).Length == 0)
                    {
                        throw new BLLException(string.Format(AppContext.ResourceManager.GetString("No assembly file (*.dll) was found in the zip.")));
                    }
                }
                if (PrintingVersion == "2.0")
                {
                    if (Directory.GetFiles(folderPath, "*.rpt", SearchOption.TopDirectoryOnly).Length == 0)
                    {
                        throw new BLLException(string.Format(AppContext.ResourceManager.GetString("No report file (*.rpt) was found in the zip.")));
                    }
                }
            }
        }

        public void SetReportLayoutProperties(byte[] layoutData)
        {
            // Create App Temp Folder If it doesnt exists           
            string personalTemp = Path.Combine(AppContext.ApplicationTempPath, ModuleShortCode);
            if (!Directory.Exists(personalTemp))
            {
                Directory.CreateDirectory(personalTemp);
            }
            // This folder is deleted and recreated on every call, so files left from an earlier
            // package cannot satisfy the checks below.
            string extractFolder = Path.Combine(personalTemp, "Temp");
            string zipFileName = "ReportLayoutManager.zip";

            // Check If the Temp folder already Exists, Delete it so that proper data can be extracted
            if (Directory.Exists(extractFolder))
                Directory.Delete(extractFolder, true);
            // Create the Temp fold       
            _ = Directory.CreateDirectory(extractFolder);

            // Write Zip File
            WriteToZipFile(layoutData, Path.Combine(personalTemp, zipFileName));
            // Extract Zip File            
            try
            {
                // ExtractZipFile gets only the file name and finds the zip in the parent of
                // extractFolder, which is personalTemp where it was just written.
                ExtractZipFile(zipFileName, extractFolder);
            }
            catch (Exception ex)
            {
                // Any extraction failure, including an entry outside the folder, is rethrown as a
                // plain Exception, and only the original message is carried over.
                Exception exx = new Exception("File is Corrupted." + Environment.NewLine + Environment.NewLine +
               "Reason: " + Environment.NewLine + ex.Message);
                throw exx;
            }

            // A package without ReportMetaData.xml in its top folder is rejected before any
            // property is changed.
            if (Directory.GetFiles(extractFolder, "ReportMetaData.xml", SearchOption.TopDirectoryOnly).Length == 0)
            {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Metadata is missing in the zip.")));
            }
            // Extract Metadata from the xml file
            string xmlFilePath = Path.Combine(extractFolder, "ReportMetaData.xml");
            // Metadata must be read first, because CheckValidFile decides what to look for from
            // the PrintingMode and PrintingVersion set here. If CheckValidFile then throws, those
            // metadata properties are already changed but LayoutData is not.
            MetadataFromXML(xmlFilePath);
            // Check for necessary Files and throw exception if not found
            CheckValidFile(extractFolder);
            //Extract the Preview Image
            string previewFilePath = Path.Combine(extractFolder, "Preview.jpg");
            // A missing Preview.jpg is not an error; Preview keeps its previous value.
            SetReportPreview(previewFilePath);
            // Set LayoutData
            LayoutData = layoutData;
        }


        #region Creator

        public int CreatorId
        {
            get { return GetProperty<int>("CreatorId", _creatorId, 0); }
            set { SetProperty("CreatorId", ref _creatorId, value); }
        }

        public string CreatorName
        {
            get { return GetProperty<string>("CreatorName", _creatorName, ""); }
            set { SetProperty("CreatorName", ref _creatorName, value); }
        }

        public DateTime CreatedOn
        {
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, DateTime.Now); }
            set { SetProperty("CreatedOn", ref _createdOn, value); }
        }


        public int ModifierId
        {
            get { return GetProperty<int>("ModifierId", _modifierId, 0); }
            set { SetProperty("ModifierId", ref _modifierId, value); }
        }

        public string ModifierName
        {
            get { return GetProperty<string>("ModifierName", _modifierName, ""); }
            set { SetProperty("ModifierName", ref _modifierName, value); }
        }

        public DateTime ModifiedOn
        {
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now); }
            set { SetProperty("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion
        #region Authorization Rules

        protected override void AddMemberAuthorizationRulesForType()
        {
            
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
            //Adds the member rules for each instance. To add at type level use the overriden method AddMemberAuthorizationRulesForType().
        }

        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

            // All three lists come from the same GetAllRoles call, so every role returned can get,
            // create and edit.
            List<string> rolesCanGet = moduleRightsReader.GetAllRoles();
            List<string> rolesCanCreate = moduleRightsReader.GetAllRoles();
            List<string> rolesCanEdit = moduleRightsReader.GetAllRoles();
            List<string> rolesCanDelete = moduleRightsReader.GetAllRoles();
            
            AuthorizationRules.AllowGet(typeof(ReportLayoutModel), rolesCanGet.ToArray());
            AuthorizationRules.AllowCreate(typeof(ReportLayoutModel), rolesCanCreate.ToArray());
            AuthorizationRules.AllowEdit(typeof(ReportLayoutModel), rolesCanEdit.ToArray());
        }

        #endregion

        protected override void New_Data()
        {
            // The filter "1 = 2" matches no row, so layoutId stays 0 and the empty row added in
            // Get_Data is what Load reads.
            Get_Data(new FilterCriteria("1 = 2"));
        }
               
        protected override void Get_Data(FilterCriteria criteria)
        {
            int layoutId = 0;
            // Only the first matching row is used, even if the criteria match several.
            DataSet reportLayouts = _DAL.GetLayout(null, criteria, null);
            if (reportLayouts.Tables[0].Rows.Count > 0)
                layoutId = DBValueToCLRConverter.ToInt(reportLayouts.Tables[0].Rows[0]["LayoutId"], 0);
            byte[] layoutData = _DAL.GetLayoutData(layoutId);

            // For a new object a blank row is appended, so Load can read Rows[0] and takes its
            // defaults from DB nulls.
            if (IsNew)
            {
                DataRow drAddInfo = reportLayouts.Tables[0].NewRow();
                reportLayouts.Tables[0].Rows.Add(drAddInfo);
            }
            Load(reportLayouts, layoutData);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetLayoutList(columns, criteria, sortOrder);
        }

        protected override void Save_Data() 
        {            
            int newLayoutId = 0;
            // Captured before the save, since the AfterSave handler reads this flag instead of
            // IsNew.
            _savedAsNew = this.IsNew;
            // The package bytes are not part of this call; they are written separately by
            // ReportLayoutModel_AfterSave.
            newLayoutId = _DAL.Save(Id, Category, LayoutName, PrintingMode, DllName, ClassName, LayoutOwner, 
                PrintingVersion, Extinct, PageBreakAt ,CreatorId, CreatedOn, ModifierId, ModifiedOn, _timestamp);

            if (this.IsNew)
            {
                // The field is set directly, together with a change notice for "Id", so an
                // inserted layout takes the key returned by the data layer.
                _id = newLayoutId;
                OnPropertyChanged("Id");
            }
        }

        protected override void Delete_Data(FilterCriteria criteria)
        {
            // Layouts cannot be deleted through this object; the only DeleteLayout call is the
            // rollback in the AfterSave handler.
            throw new NotImplementedException("Delete is not available for this module.");
        }

        private void Load(DataSet reportLayouts, byte[] layoutData)
        {
            DataRow dr = reportLayouts.Tables[0].Rows[0];

            _id             = DBValueToCLRConverter.ToInt(dr["LayoutId"], 0);
            _layoutName     = DBValueToCLRConverter.ToString(dr["LayoutName"], "");
            _category       = DBValueToCLRConverter.ToString(dr["Category"], "");
            _layoutOwner    = DBValueToCLRConverter.ToString(dr["LayoutOwner"], "");
            _dllName        = DBValueToCLRConverter.ToString(dr["TextReportDLLName"], "");
            _className      = DBValueToCLRConverter.ToString(dr["TextReportClassName"], "");
            // A null PrintingVersion column defaults to "1.0", the same default MetadataFromXML
            // uses.
            _printingVersion= DBValueToCLRConverter.ToString(dr["PrintingVersion"], "1.0");
            _extinct        = DBValueToCLRConverter.ToInt(dr["Extinct"], 0);
            _printingMode   = DBValueToCLRConverter.ToString(dr["PrintingMode"], "");
            _timestamp      = DBValueToCLRConverter.ToInt64(dr["DataVersion"], 0L);
            _layoutData     = layoutData;
            // For a new object the creator and modifier fields keep their initial values, such as
            // DateTime.Now, and the audit columns are not read.
            if (!IsNew) 
            {
                _creatorId  = DBValueToCLRConverter.ToInt(dr["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(dr["CreatedBy"], "");
                _createdOn  = DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], AppContext.CurrentDate);
            }

            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(dr["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(dr["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], AppContext.CurrentDate);
            }


            // When a package is present it is re-extracted, and its metadata then overrides the
            // Category, LayoutOwner, PrintingMode and related columns just loaded from the row. A
            // broken package makes the whole load throw.
            if (_layoutData != null)
                SetReportLayoutProperties(_layoutData);
        }

        public byte[] ExportAllocatedLayouts(string path, DataRow drowAllocatedLayouts)
        {
            return _DAL.ExportAllocatedLayouts(path, drowAllocatedLayouts);
        }

        public DataSet GetAllocatedReportLayouts()
        {
            return _DAL.GetAllocatedReportLayouts();
        }

        public DataSet GetLayout(int layoutId)
        {
            return _DAL.GetLayout(null, new FilterCriteria("LayoutId = " + layoutId), null);
        }

        /// <summary>
        /// If the layout data of a new layout fails to save, the row just written is deleted and Id
        /// is reset to 0. The record is then not left without its package, and the failure shows
        /// only as Id being 0, not as an exception. For an existing layout the exception is passed on.
        /// </summary>
        private void ReportLayoutModel_AfterSave(object sender, EventArgs e)
        {

            // An Id of 0 means no row was saved, so there is nothing to attach bytes to.
            if (Id > 0)
            {
                try
                {
                    _DAL.SaveLayoutData(Id, LayoutData);
                }
                catch (Exception)
                {
                    // For an update the failure propagates. For an insert the new row is removed,
                    // so no layout exists without its package.
                    if (!_savedAsNew)
                        throw;
                    _DAL.DeleteLayout(Id);
                    _id = 0;
                    OnPropertyChanged("Id");
                }
            }
        }

        private void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            // FileMode.Create replaces any zip left from an earlier call.
            FileStream fs = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(bytes);
            bw.Close();
        }

        private void ExtractZipFile(string zipFile, string extractLocation)
        {
            // The zip is looked up in the parent of the extraction folder, where
            // SetReportLayoutProperties writes it; the argument is only the file name.
            var i = extractLocation.LastIndexOf(Path.DirectorySeparatorChar);
            // For example, "C:\Tmp\ReportLayout\Temp" becomes "C:\Tmp\ReportLayout".
            var t = extractLocation.Substring(0, i);
            string zipFileName = Path.Combine(t, zipFile);

            // The trailing separator makes the prefix test in IsInsideFolder exact, so a sibling
            // such as "...\Temp2\x" does not pass as inside "...\Temp".
            string baseFolder = Path.GetFullPath(extractLocation);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;

            using (global::Ionic.Zip.ZipFile zip1 = global::Ionic.Zip.ZipFile.Read(zipFileName))
            {
                // Every entry is checked before any is written, so one bad entry leaves nothing
                // extracted.
                foreach (global::Ionic.Zip.ZipEntry entry in zip1)
                {
                    if (!IsInsideFolder(baseFolder, entry.FileName))
                        throw new InvalidDataException("Zip entry '" + entry.FileName + "' lies outside the extraction folder.");
                }
                foreach (global::Ionic.Zip.ZipEntry entry in zip1)
                {
                    // Existing files are overwritten without prompting. The folder was just
                    // recreated, so this only matters for duplicate entries in the zip.
                    entry.Extract(extractLocation, global::Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                }
            }
        }

        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            // The entry is resolved to a full path, so "..\x.rpt" under "C:\T\Temp\" becomes
            // "C:\T\x.rpt" and fails the prefix test. The second test accepts an entry that
            // resolves to the folder itself without its trailing separator.
            string fullPath = Path.GetFullPath(Path.Combine(baseFolder, entryName));
            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase)
                || string.Equals(fullPath + Path.DirectorySeparatorChar, baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        private void MetadataFromXML(string xmlFilePath)
        {
            DataSet dset  = new DataSet();
            if (File.Exists(xmlFilePath))
            {
                // Only the first row of the first table is read; a missing file or an empty table
                // leaves every property unchanged.
                dset.ReadXml(xmlFilePath);
                if (dset.Tables[0].Rows.Count > 0)
                {
                    Category = DBValueToCLRConverter.ToString(dset.Tables[0].Rows[0]["Category"], "");
                    LayoutOwner = DBValueToCLRConverter.ToString(dset.Tables[0].Rows[0]["Owner"], "");
                    PrintingMode = DBValueToCLRConverter.ToString(dset.Tables[0].Rows[0]["PrintingMode"], "");

                    // Older metadata without a PrintingVersion column is treated as version "1.0".
                    if (dset.Tables[0].Columns.Contains("PrintingVersion"))
                        PrintingVersion = DBValueToCLRConverter.ToString(dset.Tables[0].Rows[0]["PrintingVersion"], "1.0");
                    else
                        PrintingVersion = "1.0";

                    // DllName and ClassName are set only for text mode 1.0, and PageBreakAt only
                    // for 2.0. Other combinations keep earlier values.
                    if (PrintingMode == "T" && PrintingVersion == "1.0")
                    {
                        DllName = DBValueToCLRConverter.ToString(dset.Tables[0].Rows[0]["TextReportDllName"], "");
                        ClassName = DBValueToCLRConverter.ToString(dset.Tables[0].Rows[0]["TextReportClassName"], "");                        
                    }

                    if (PrintingMode == "T" && PrintingVersion == "2.0")
                    {
                        // A null TextReportPageBreakAt value converts to 0, not null.
                        if (dset.Tables[0].Columns.Contains("TextReportPageBreakAt"))
                            PageBreakAt = DBValueToCLRConverter.ToInt(dset.Tables[0].Rows[0]["TextReportPageBreakAt"], 0);
                    }
                }
            }
        }

        private void SetReportPreview(string imageFile)
        {
            if (File.Exists(imageFile))
            {
                // The image is copied into a new Bitmap and the loaded one disposed, which
                // releases the lock Image.FromFile holds on the file, so the temp folder can be
                // deleted on the next load.
                Image img = Image.FromFile(imageFile);
                Image nimage = new Bitmap(img);
                img.Dispose();
                Preview = nimage;
            }            
            else
            {
            }
        }

        /// <summary>
        /// Reports whether the assembly file at dllName defines a class with exactly className as
        /// its simple name.
        /// </summary>
        public bool IsClassFilePresent(string dllName, string className)
        {
            Assembly currentAssembly = null;
            bool retFlag = false;
            try
            {
                currentAssembly = Assembly.LoadFile(dllName);
            }
            catch (Exception)
            {
                // A load failure is rethrown as a plain Exception naming the file, without the
                // original exception.
                throw new Exception("\n\nError - couldn't obtain assemblies from " + dllName);
            }

            // Get all the type info. objects defined in currentAssembly.
            Type[] typeArray = currentAssembly.GetTypes();

            foreach (Type myType in typeArray)
            {
                // A class whose name matches the requested class name was found.
                if (myType.IsClass)
                {
                    // The comparison is on Type.Name, case-sensitive and without namespace, so
                    // "Invoice" matches a type Reports.Invoice. The first match returns at once.
                    if (myType.Name == className)
                    {
                        retFlag = true;
                        return retFlag;
                    }
                }
            }
            return retFlag;
        }
    }
}
