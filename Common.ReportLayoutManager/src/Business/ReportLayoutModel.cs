/*
 * Holds one report layout: its database row plus the zip bytes that hold the report itself.
 * Get_Data loads the row and the bytes through the data access object, and Load passes the bytes
 * to SetReportLayoutProperties. That method unpacks the bytes into a temp folder, then fills the
 * metadata properties from ReportMetaData.xml, checks for the report or assembly file and reads
 * Preview.jpg. Saving has two steps: Save_Data writes the row and takes the new id, then the
 * AfterSave handler stores the bytes. Initialize must run first, because it resolves the data
 * access object that every data method uses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Common.Types.ReportLayout;
using Common.ReportLayoutManager.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex.Globalization;
using Microsoft.Practices.Unity;
using System.IO;
using System.Drawing;
using Ionic.Zip;

namespace Common.ReportLayoutManager.Business
{
    public class ReportLayoutModel : RootBusinessObjectBase, IReportLayout
    {
        #region Propriety declarations
        /// <summary>
        /// Names the subfolder under AppContext.ApplicationTempPath where layout zips are written
        /// and unpacked.
        /// </summary>
        private const string ModuleShortCode = "ReportLayout";

        private int _id;
        private string _layoutName;
        private string _category;
        private string _layoutOwner;
        private byte[] _layoutData;
        private string _printingMode;
        private string _dllName;
        private string _className;
        private string _printingVersion;
        private int _extinct;
        /// <summary>
        /// Holds the DataVersion column of the loaded row; Save_Data passes it back as dataVersion,
        /// which the update procedure receives.
        /// </summary>
        private long _timestamp;
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private Image _preview;
        private DateTime _modifiedOn;
        private ReportLayoutManagerCollection.ReportLayoutDataTable _reportLayout;
        /// <summary>
        /// Resolved once in Initialize; all reads and writes of rows and layout bytes go through
        /// it.
        /// </summary>
        private IReportLayoutDataAccess _DAL;
        #endregion

        #region Overrides
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IReportLayoutDataAccess>();
            _reportLayout = new ReportLayoutManagerCollection.ReportLayoutDataTable();

            // Hooks the handler that stores the layout bytes once the row save has produced an id.
            base.AfterSave += ReportLayoutModel_AfterSave;
        }
        #endregion

        #region Properties
        public int Id
        {
            // The property key is "LayoutId", but Save_Data and the AfterSave handler raise the
            // change as "Id" after writing _id directly.
            get { return GetProperty<int>("LayoutId",_id, 0); }
            private set
            {
                SetProperty<int>("LayoutId", ref _id, value);
            }
        }

        /// <summary>
        /// The uniqueness attribute calls back into IsLayoutNameUnique with this object's Id, so
        /// the object's own row does not count as a clash.
        /// </summary>
        [LayoutNameUnique(MessageTemplateResourceType = typeof(VeldeBex.Globalization.Contents),
            MessageTemplateResourceName = "Generic_UniqueName", Tag = "LayoutName")]
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(VeldeBex.Globalization.Contents),
            MessageTemplateResourceName = "Generic_RequiredStringLength")]
        public string LayoutName
        {
            get { return GetProperty<string>("LayoutName",_layoutName, ""); }
            set { SetProperty<string>("LayoutName", ref _layoutName, value); }
        }

        public string Category
        {
            get { return GetProperty<string>("Category",_category, ""); }
            private set { SetProperty<string>("Category", ref _category, value); }
        }

        public string PrintingMode
        {
            get { return GetProperty<string>("PrintingMode",_printingMode, ""); }
            private set { SetProperty<string>("PrintingMode", ref _printingMode, value); }
        }

        public string LayoutOwner
        {
            get { return GetProperty<string>("LayoutOwner", _layoutOwner, ""); }
            private set { SetProperty<string>("LayoutOwner", ref _layoutOwner, value); }
        }

        /// <summary>
        /// Only SetReportLayoutProperties sets this through the property, and only as its last
        /// step, after every check has passed; Load writes the field directly.
        /// </summary>
        public byte[] LayoutData
        {
            get { return GetProperty<byte[]>("LayoutData",_layoutData, null); }
            private set { SetProperty<byte[]>("LayoutData", ref _layoutData, value); }
        }

        public int Extinct
        {
            get { return GetProperty<int>("Extinct", _extinct, 0); }
            set { SetProperty<int>("Extinct", ref _extinct, value); }
        }

        public Image Preview
        {
            get { return GetProperty<Image>("Preview",_preview, null); }
            private set { SetProperty<Image>("Preview", ref _preview, value); }
        }

        public string DllName
        {
            get { return GetProperty<string>("DLLName",_dllName, ""); }
            private set { SetProperty<string>("DLLName", ref _dllName, value); }
        }

        public string ClassName
        {
            get { return GetProperty<string>("ClassName", _className, ""); }
            private set { SetProperty<string>("ClassName", ref _className, value); }
        }

        public string PrintingVersion
        {
            get { return GetProperty<string>("PrintingVersion", _printingVersion, ""); }
            private set { SetProperty<string>("PrintingVersion", ref _printingVersion, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Looks up V_REPORTLAYOUT by name, doubling single quotes so that a name like Bob's list
        /// reaches the filter as 'Bob''s list'. The method returns true when no row matches, or
        /// when exactly one row matches and its LAYOUTID equals layoutId. Two or more matches, or
        /// one match with another id, give false. For example, a new layout (id 0) named like an
        /// existing layout with id 7 gives false, while layout 7 keeping its own name gives true.
        /// </summary>
        public bool IsLayoutNameUnique(string layoutName, int layoutId)
        {
            DataSet ds;
            string escapedName = (layoutName ?? string.Empty).Replace("'", "''");

            // With AppIsCaseSensitive set, both sides are upper-cased, so "Sales" and "SALES"
            // count as the same name; otherwise the names are compared exactly as written.
            if (AppContext.AppIsCaseSensitive)
                ds = _DAL.GetLayoutList(null,
                        new FilterCriteria("Upper(LAYOUTNAME) = Upper('" + escapedName + "')"),
                        null);
            else
                ds = _DAL.GetLayoutList(null,
                            new FilterCriteria("LAYOUTNAME = '" + escapedName + "'"),
                            null);

            if (ds.Tables[0].Rows.Count == 0)
                return true;
            else
            {
                if (ds.Tables[0].Rows.Count > 1)
                    return false;
                else
                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        if (layoutId == DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["LAYOUTID"], 0))
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
            }
        }

        /// <summary>
        /// Mode "G" needs at least one .rpt file in the top level of the folder. Every other mode,
        /// an empty one included, needs at least one .dll file. When the file is missing, a
        /// BLLException is thrown with the localized message.
        /// </summary>
        public void CheckValidFile(string folderPath)
        {
            if (PrintingMode == "G")//Graphic
            {
                if (Directory.GetFiles(folderPath, "*.rpt", SearchOption.TopDirectoryOnly).Length <= 0)
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("No report file (*.rpt) was found in the zip."), new object[0]));
            }
            else //Textual 
            {
                if (Directory.GetFiles(folderPath, "*.dll", SearchOption.TopDirectoryOnly).Length <= 0)
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("No assembly file (*.dll) was found in the zip."), new object[0]));
            }
        }

        /// <summary>
        /// Writes the bytes to ReportLayoutManager.zip in {temp}\ReportLayout and unpacks the zip
        /// into the Temp subfolder. The metadata must be read before CheckValidFile, because it
        /// sets the PrintingMode that CheckValidFile branches on. If any step throws, LayoutData
        /// keeps its old value, but the metadata properties may already have been overwritten.
        /// </summary>
        public void SetReportLayoutProperties(byte[] layoutData)
        {
            string applicationFolder = Path.Combine(AppContext.ApplicationTempPath, ModuleShortCode);
            if (!Directory.Exists(applicationFolder))
                Directory.CreateDirectory(applicationFolder);
            string assemblyFolder = Path.Combine(applicationFolder, "Temp");
            string zipFile = "ReportLayoutManager.zip";

            // Emptying Temp first means that files left by an earlier layout cannot satisfy the
            // metadata, file or preview checks below.
            if (Directory.Exists(assemblyFolder))
                Directory.Delete(assemblyFolder, true);
            Directory.CreateDirectory(assemblyFolder);

            //Write the layout dada in to a zip file
            WriteToZipFile(layoutData, Path.Combine(applicationFolder, zipFile));

            //Extract the layout zip file
            try
            {
                // Only the file name is passed here; ExtractZipFile rebuilds the full path from
                // the parent of assemblyFolder, which is applicationFolder, where the zip was just
                // written.
                ExtractZipFile(zipFile, assemblyFolder);
            }
            catch (Exception e)
            {
                // Every extraction error becomes a plain Exception whose text ends with the
                // message of the original error.
                Exception ex = new Exception
                    ("File is Corrupted."
                    + Environment.NewLine + Environment.NewLine
                    + "Reason: " + Environment.NewLine + e.Message);
                throw ex;
            }

            //Check if Metadata file is existing
            if (Directory.GetFiles(assemblyFolder, "ReportMetaData.xml", SearchOption.TopDirectoryOnly).Length <= 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Metadata is missing in the zip."), new object[0]));

            //Extract the metadata
            string metaData = Path.Combine(assemblyFolder, "ReportMetaData.xml");
            // Sets Category, LayoutOwner, PrintingMode, PrintingVersion and, for mode "T", DllName
            // and ClassName.
            MetadataFromXML(metaData);

            //Check for assembly file or report file
            CheckValidFile(assemblyFolder);

            //Resolve Preview Image
            string previewImagePath = Path.Combine(assemblyFolder, "Preview.jpg");
            // The preview is optional; when Preview.jpg is absent, Preview keeps its current
            // value.
            SetReportPreview(previewImagePath);

            //save layoutData
            LayoutData = layoutData;
        }

        /// <summary>
        /// The creator and modifier fields are read from the row in Load only for existing objects;
        /// the date getters pass DateTime.Now as their default argument.
        /// </summary>
        public int CreatorId
        {
            get { return GetProperty<int>("CreatorId", _creatorId, 0); }
            set { SetProperty<int>("CreatorId", ref _creatorId, value); }
        }

        public string CreatorName
        {
            get { return GetProperty<string>("CreatorName", _creatorName, ""); }
            set { SetProperty<string>("CreatorName", ref _creatorName, value); }
        }

        public DateTime CreatedOn
        {
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, DateTime.Now); }
            set { SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
        }

        public int ModifierId
        {
            get { return GetProperty<int>("ModifierId", _modifierId, 0); }
            set { SetProperty<int>("ModifierId", ref _modifierId, value); }
        }

        public string ModifierName
        {
            get { return GetProperty<string>("ModifierName", _modifierName, ""); }
            set { SetProperty<string>("ModifierName", ref _modifierName, value); }
        }

        public DateTime ModifiedOn
        {
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now); }
            set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
        }
        #endregion

        #region Authorization rules

        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader reader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Subclasses can use this to add new bModuleAuthorization rules
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Grants get, create and edit rights to every role the rights reader returns; no
            // delete rule is added, and Delete_Data always throws.
            IModuleRightsReader reader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> roles1 = reader.GetAllRoles();
            List<string> roles2 = reader.GetAllRoles();
            List<string> roles3 = reader.GetAllRoles();
            List<string> roles4 = reader.GetAllRoles();

            AuthorizationRules.AllowGet(typeof(ReportLayoutModel), roles1.ToArray());
            AuthorizationRules.AllowCreate(typeof(ReportLayoutModel), roles2.ToArray());
            AuthorizationRules.AllowEdit(typeof(ReportLayoutModel), roles3.ToArray());
        }
        #endregion

        #region Factory Methods

        protected override void New_Data()
        {
            // The filter "1 = 2" never matches, so Get_Data finds no rows and keeps layoutId at 0,
            // and GetLayoutData then returns null without a query. If IsNew is set, Get_Data adds
            // a blank row, and Load reads its fallbacks, such as PrintingVersion "1.0".
            Get_Data(new FilterCriteria("1 = 2"));
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Only the first returned row is used: its LayoutId selects the layout bytes, and Load
        /// reads the same row.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            int layoutId = 0;
            DataSet reportlayouts = _DAL.GetLayout(null, criteria, null);

            //to retrieve layout data we need layoutId
            if (reportlayouts.Tables[0].Rows.Count > 0)
                layoutId = DBValueToCLRConverter.ToInt(reportlayouts.Tables[0].Rows[0]["LayoutId"], 0);

            byte[] layoutData = _DAL.GetLayoutData(layoutId);

            if (IsNew)
            {
                // The blank row has DBNull in every column, so Load falls back to its defaults for
                // each of them.
                DataRow emptyRow = reportlayouts.Tables[0].NewRow();
                reportlayouts.Tables[0].Rows.Add(emptyRow);
            }
            Load(reportlayouts,layoutData);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetLayoutList(columns, criteria, sortOrder);
        }

        /// <summary>
        /// The data access object updates the row when Id &gt; 0 and inserts it otherwise; on
        /// insert it returns the new id. The layout bytes are not written here but by the AfterSave
        /// handler.
        /// </summary>
        protected override void Save_Data()
        {
            int i = 0;
            i = _DAL.Save(Id, Category, LayoutName, PrintingMode, DllName, ClassName, LayoutOwner, PrintingVersion, Extinct,
                            CreatorId, CreatedOn, ModifierId, ModifiedOn, _timestamp);

            if (IsNew)
            {
                // The private setter is bypassed, so the change is raised as "Id" by hand.
                _id = i;
                OnPropertyChanged("Id");
            }
        }

        protected override void Delete_Data(FilterCriteria criteria)
        {
            throw new System.NotImplementedException("Delete is not available for this module.");
        }
        
        /// <summary>
        /// Reads row 0 with a fallback for every column. The audit columns are read only when the
        /// object is not new. When bytes are present, SetReportLayoutProperties runs and overwrites
        /// Category, LayoutOwner, PrintingMode, DllName, ClassName and PrintingVersion from the
        /// zip's metadata file, so the file's values replace those from the database.
        /// </summary>
        void Load(DataSet reportLayouts, byte[] layoutData)
        {
            DataRow reportLayout = reportLayouts.Tables[0].Rows[0];
            _id = DBValueToCLRConverter.ToInt(reportLayout["LayoutId"], 0);
            _layoutName = DBValueToCLRConverter.ToString(reportLayout["LayoutName"], "");
            _category = DBValueToCLRConverter.ToString(reportLayout["Category"], "");
            _layoutOwner = DBValueToCLRConverter.ToString(reportLayout["LayoutOwner"], "");
            _dllName = DBValueToCLRConverter.ToString(reportLayout["TextReportDLLName"], "");
            _className = DBValueToCLRConverter.ToString(reportLayout["TextReportClassName"], "");
            _printingVersion = DBValueToCLRConverter.ToString(reportLayout["PrintingVersion"], "1.0");
            _extinct = DBValueToCLRConverter.ToInt(reportLayout["Extinct"], 0);
            _printingMode = DBValueToCLRConverter.ToString(reportLayout["PrintingMode"], "");
            _timestamp = DBValueToCLRConverter.ToInt64(reportLayout["DataVersion"], 0L);
            _layoutData = layoutData;

            if (!IsNew)
            {
                _creatorId = DBValueToCLRConverter.ToInt(reportLayout["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(reportLayout["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(reportLayout["CreatedOn"], AppContext.CurrentDate);
            }
            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(reportLayout["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(reportLayout["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(reportLayout["LastModifiedOn"], AppContext.CurrentDate);
            }

            if (_layoutData != null)
                SetReportLayoutProperties(_layoutData);
        }

        /// <summary>
        /// Runs after the base save. When the bytes cannot be stored, it deletes the layout row and
        /// sets Id back to 0; the exception is not passed on.
        /// </summary>
        private void ReportLayoutModel_AfterSave(object sender, EventArgs e)
        {
            //if failed to update report data, delete the report
            if (Id <= 0)
                return;

            try
            {
                _DAL.SaveLayoutData(Id, LayoutData);
            }
            catch (Exception)
            {
                // SaveLayoutData has already tried to delete this row in its own catch block
                // before rethrowing, so this delete can find the row gone.
                _DAL.DeleteLayout(Id);
                _id = 0;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// FileMode.Create replaces any zip left by an earlier call.
        /// </summary>
        private void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            var stream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            var writer = new BinaryWriter(stream);

            writer.Write(bytes);
            writer.Close();
        }

        private void ExtractZipFile(string zipFile, string extractLocation)
        {
            // For example, C:\tmp\ReportLayout\Temp gives C:\tmp\ReportLayout, so the zip is read
            // from C:\tmp\ReportLayout\ReportLayoutManager.zip. A path with no backslash makes
            // LastIndexOf return -1, and Substring then throws.
            string newFolder = extractLocation.Substring(0, extractLocation.LastIndexOf("\\"));
            string filePath = Path.Combine(newFolder, zipFile);
            using (ZipFile zip = ZipFile.Read(filePath))
                zip.ExtractAll(extractLocation, ExtractExistingFileAction.OverwriteSilently);
        }

        /// <summary>
        /// DTDs are prohibited and no resolver is set, so a document type declaration raises an
        /// error instead of being processed. ReadXml infers the tables, and only the first row of
        /// the first table is used. Category, Owner and PrintingMode are read by column name.
        /// DllName and ClassName change only for mode "T". PrintingVersion becomes "1.0" when its
        /// column is absent or null.
        /// </summary>
        private void MetadataFromXML(string xmlFilePath)
        {
            DataSet reportMetadata = new DataSet();
            if (File.Exists(xmlFilePath))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(xmlFilePath, settings))
                    reportMetadata.ReadXml(reader);

                if (reportMetadata.Tables[0].Rows.Count > 0)
                {
                    Category = DBValueToCLRConverter.ToString(reportMetadata.Tables[0].Rows[0]["Category"], "");
                    LayoutOwner = DBValueToCLRConverter.ToString(reportMetadata.Tables[0].Rows[0]["Owner"], "");
                    PrintingMode = DBValueToCLRConverter.ToString(reportMetadata.Tables[0].Rows[0]["PrintingMode"], "");

                    if (PrintingMode == "T") //Textual Printing
                    {
                        DllName = DBValueToCLRConverter.ToString(reportMetadata.Tables[0].Rows[0]["TextReportDllName"], "");
                        ClassName = DBValueToCLRConverter.ToString(reportMetadata.Tables[0].Rows[0]["TextReportClassName"], "");
                    }
                    
                    if (reportMetadata.Tables[0].Columns.Contains("PrintingVersion"))
                        PrintingVersion = DBValueToCLRConverter.ToString(reportMetadata.Tables[0].Rows[0]["PrintingVersion"], "1.0");
                    else
                        PrintingVersion = "1.0";
                }
            }
        }

        private void SetReportPreview(string imageFile)
        {
            if (File.Exists(imageFile))
            {
                // Image.FromFile keeps the file locked until the image is disposed. Copying it
                // into a new Bitmap and disposing the original frees Preview.jpg, so the next call
                // can delete the Temp folder.
                Image TempPreview = Image.FromFile(imageFile);
                Image bmp = new Bitmap(TempPreview);
                TempPreview.Dispose();
                Preview = bmp;
            }
        }

        /// <summary>
        /// Check whether a class file is present in the given dll.
        /// </summary>
        /// <param name="dllName"></param>
        /// <param name="className"></param>
        public bool IsClassFilePresent(string dllName, string className)
        {
            System.Reflection.Assembly assembly = null;
            bool isPresent = false;
            try
            {
                // Any load failure is replaced by a generic exception naming the path.
                assembly = System.Reflection.Assembly.LoadFile(dllName);
            }
            catch (Exception)
            {
                throw (new Exception
                ("\n\nError - couldn't obtain assemblies from " + dllName));
            }

            // Matching uses the simple type name, so "Invoice" matches a class Reports.Invoice in
            // any namespace; the loop stops at the first match.
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsClass == true)
                {
                    if (type.Name == className)
                    {
                        isPresent = true;
                        break;
                    }
                }
            }
            return isPresent;
        }
        #endregion

    }
}
