/*
 * Lists pivot layout files (*.pvlayout) from a folder, previews the header fields of the selected
 * file, and imports one file or all of them through the IPivotLayout domain model. The constructor
 * fills the list from a fixed Layouts\AnalyticReports folder under the application path. Setting
 * LayoutFolderPath later goes through this model's own PropertyChanged handler, which clears the
 * preview fields and reloads the list from the new folder. Selecting a list entry re-reads that
 * file's GSLHeader into the display properties. Each import reads the same header again, asks
 * before overwriting an existing layout of the same name, stores the whole file text, and
 * publishes PivotLayoutImported with the id the domain model returns.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using Common.Types.Analytics;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;


namespace Common.PivotLayout.UI.Presentation
{
    /// <summary>
    /// List entries are bare file names, not paths, so every file path is rebuilt by combining the
    /// entry with _layoutFolderPath at the moment it is used.
    /// </summary>
    public class PivotLayoutImportPresentation : PresentationModelBase
    {
        /// <summary>
        /// Published through the application event broker under the name registered in the
        /// constructor; the event data is the layout id returned by the domain model's Import.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PivotLayoutImported;
		private void OnPivotLayoutImported(object sender, GlobalEventArgs e)
		{
			// Raises the event only when at least one handler is attached.
			if (PivotLayoutImported != null) PivotLayoutImported(sender, e);
		}

        #region Private Instance Data

        /// <summary>
        /// Domain model used to check whether a layout name already exists and to store imported
        /// layouts.
        /// </summary>
        private IPivotLayout _pivotLayoutManager;
        private string _reportCategory;
        private string _reportSourceName;
        private string _reportSubCategory;
        private string _reportTypeDisplay;
        private string _layoutName;
        private string _reportsourceType;
        private string _pageSize;
        private string _pageOrientation;
        /// <summary>
        /// Folder that the list's file names are relative to; BindToDomainModels sets the default,
        /// and the LayoutFolderPath setter replaces it.
        /// </summary>
        private string _layoutFolderPath;

        /// <summary>
        /// Holds file name strings; its CurrentChanged event drives the header preview.
        /// </summary>
        private BindingSource _availableLayouts;

        #endregion Private Instance Data


        public PivotLayoutImportPresentation(IPivotLayout pivotLayoutManager)
        {
            // Keep a reference for the domain model(s).
            _pivotLayoutManager = pivotLayoutManager;

			// Register Events to be published
			ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutImported", this, "PivotLayoutImported");

            // Set the presentation model's properties.
            DisplayName = "Analytics Report Importer";

            // Set up the available pivot layout files.
            _availableLayouts = new BindingSource();
            // Hooked up before BindToDomainModels fills the list, so a selection change raised
            // while the list loads also refreshes the preview.
            _availableLayouts.CurrentChanged += new EventHandler(_availableLayouts_CurrentChanged);

            // The model listens to its own PropertyChanged so that a new LayoutFolderPath reloads
            // the file list.
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PivotLayoutImportPresentation_PropertyChanged);

            // Bind the presentationmodel to its domain model.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Nothing is bound, so this call does no work; the broker registration below is the
            // only thing released.
            UnbindFromDomainModels();

			// Unregister events to be published
			ApplicationEventBroker.Instance.UnregisterPublisher("PivotLayoutImported", this, "PivotLayoutImported");

			base.OnDispose();
        }

        #region Data Properties

        /// <summary>
        /// Every assignment raises PropertyChanged, even with the same value, so the preview fields
        /// are cleared and the list is re-read from the folder each time.
        /// </summary>
        public string LayoutFolderPath
        {
            get { return _layoutFolderPath; }
            set
            {
                _layoutFolderPath = value;
                MarkDirty();
                OnPropertyChanged("LayoutFolderPath");
            }
        }

        /// <summary>
        /// Like the other header properties below, this is set only from a layout file's GSLHeader,
        /// during a preview or an import.
        /// </summary>
        public string ReportCategory
        {
            get { return _reportCategory; }
            private set
            {
                _reportCategory = value;
                MarkDirty();
                OnPropertyChanged("ReportCategory");
            }
        }

        public string ReportSourceName
        {
            get { return _reportSourceName; }
            private set
            {
                _reportSourceName = value;
                MarkDirty();
                OnPropertyChanged("ReportSourceName");
            }
        }

        public string ReportSubCategory
        {
            get { return _reportSubCategory; }
            private set
            {
                _reportSubCategory = value;
                MarkDirty();
                OnPropertyChanged("ReportSubCategory");
            }
        }

        /// <summary>
        /// Holds "Procedure" or "View", derived from the header's SourceType code.
        /// </summary>
        public string ReportSourceType
        {
            get { return _reportsourceType; }
            private set
            {
                _reportsourceType = value;
                MarkDirty();
                OnPropertyChanged("ReportSourceType");
            }
        }

        public string ReportTypeDisplay
        {
            get { return _reportTypeDisplay; }
            private set
            {
                _reportTypeDisplay = value;
                MarkDirty();
                OnPropertyChanged("ReportTypeDisplay");
            }
        }

        public string LayoutName
        {
            get { return _layoutName; }
            private set
            {
                _layoutName = value;
                MarkDirty();
                OnPropertyChanged("LayoutName");
            }
        }
        
        public string PageSize
        {
            get { return _pageSize; }
            private set
            {
                _pageSize = value;
                MarkDirty();
                OnPropertyChanged("PageSize");
            }
        }

        public string PageOrientation
        {
            get { return _pageOrientation; }
            private set
            {
                _pageOrientation = value;
                MarkDirty();
                OnPropertyChanged("PageOrientation");
            }
        }

        public BindingSource AvailableLayouts
        {
            get { return _availableLayouts; }
            private set
            {
                _availableLayouts = value;
                MarkDirty();
                OnPropertyChanged("AvailableLayouts");
            }
        }

        /// <summary>
        /// Reports only this model's own dirty state, as given by IsSelfDirty.
        /// </summary>
        public override bool IsDirty
		{
			get { return IsSelfDirty; }
            protected set { base.IsDirty = value; }
		}
        #endregion Data Properties   


        #region Public Methods

        /// <summary>
        /// Imports the selected file and returns quietly when nothing is selected. The success
        /// message appears only when ImportLayoutData returns 1; it returns 0 when the user
        /// declines to overwrite an existing layout.
        /// </summary>
        public void Import()
        {
            if (_availableLayouts.Current == null)
                return;

            string layoutFilePath = Path.Combine(_layoutFolderPath, _availableLayouts.Current.ToString());
            int importOutcome = ImportLayoutData(layoutFilePath);

            if (importOutcome == 1)
                WindowsHelper.ShowMessage("Layout imported successfully.", MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Sums the 1 or 0 results of every file to count how many were stored. Example: with 3
        /// files, if the user declines one overwrite the total is 2, which is below 3, so the "Some
        /// layouts" message is shown; if the user declines all three the total is 0 and no message
        /// appears.
        /// </summary>
        public void ImportAll()
        {
            int totalImports = 0;
            if (_availableLayouts.List.Count == 0)
                return;

            foreach (string layoutFileName in _availableLayouts.List)
            {
                string layoutFilePath = Path.Combine(_layoutFolderPath, layoutFileName);
                // ImportLayoutData then sets LayoutName from the file's header, so the header
                // value is the name used for the overwrite check and for storage.
                _layoutName = Path.GetFileNameWithoutExtension(layoutFileName);
                totalImports += ImportLayoutData(layoutFilePath);
            }

            if (totalImports == 0)
                return;
            if (totalImports == _availableLayouts.List.Count)
                WindowsHelper.ShowMessage("All layouts imported successfully.", MessageBoxIcon.Exclamation);
            if (totalImports < _availableLayouts.List.Count)
                WindowsHelper.ShowMessage("Some layouts imported successfully.", MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Clears the preview fields and the list, then lists the *.pvlayout file names found
        /// directly in the folder. A folder that does not exist leaves the list empty.
        /// </summary>
        private void ShowLayoutFilesInFolder(string folderPath)
        {
            Guard.ArgumentNotNullOrEmptyString(folderPath, "Folder path");

            // Clear everything first.
            Clear();

            // Return if it can't find the folder.
            if (!Directory.Exists(folderPath))
                return;

            // Subfolders are not searched, and only the file name part of each path is added to
            // the list.
            string[] files = Directory.GetFiles(_layoutFolderPath, "*.pvlayout", SearchOption.TopDirectoryOnly);
            foreach (string filePath in files)
            {
                _availableLayouts.List.Add(Path.GetFileName(filePath));
            }

        }

        #endregion Public Methods


        #region Sealed Methods

        protected override void BindToDomainModels()
        {
            // The path is built by string concatenation with a backslash separator under the
            // application path.
            _layoutFolderPath = VeldeBex.AppContext.ApplicationPath + @"\Layouts\AnalyticReports";

            // When this folder is missing the list is left empty.
            if (!Directory.Exists(_layoutFolderPath))
                return;

            // Same listing rule as ShowLayoutFilesInFolder: top level only, with file names added
            // rather than full paths.
            string[] files = Directory.GetFiles(_layoutFolderPath, "*.pvlayout", SearchOption.TopDirectoryOnly);
            foreach (string filePath in files)
            {
                _availableLayouts.List.Add(Path.GetFileName(filePath));
            }
        }

        /// <summary>
        /// The constructor acquires nothing here, so there is nothing to release.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
        }
        #endregion Sealed Methods


        #region Private Methods

        /// <summary>
        /// Each setter used here marks the model dirty and raises its own PropertyChanged.
        /// </summary>
        private void Clear()
        {
            ReportCategory = "";
            ReportSourceName = "";
            ReportSourceType = "";
            ReportSubCategory = "";
            ReportTypeDisplay = "";
            
            AvailableLayouts.Clear();
        }

        /// <summary>
        /// The guard skips the preview while the list is empty, for example right after Clear
        /// empties it.
        /// </summary>
        private void _availableLayouts_CurrentChanged(object sender, EventArgs e)
        {
            if (_availableLayouts.Count > 0 && _availableLayouts.Current != null)
            {
                XmlDocument xmlDoc;

                // Following code is use to preview the next Analytics Layout selected
                string layoutFilePath = Path.Combine(_layoutFolderPath, _availableLayouts.Current.ToString());

                xmlDoc = new XmlDocument();
                // A null resolver stops the XML loader from fetching any external DTDs or entities
                // referenced by the layout file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(layoutFilePath);

                LayoutName = xmlDoc.SelectSingleNode("//GSLHeader/LayoutName").InnerText;
                ReportCategory = xmlDoc.SelectSingleNode("//GSLHeader/Category").InnerText;
                ReportSubCategory = xmlDoc.SelectSingleNode("//GSLHeader/SubCategory").InnerText;
                ReportSourceName = xmlDoc.SelectSingleNode("//GSLHeader/SourceName").InnerText;
                PageSize = xmlDoc.SelectSingleNode("//GSLHeader/PageSize").InnerText;
                PageOrientation = xmlDoc.SelectSingleNode("//GSLHeader/PageOrientation").InnerText;

                // Only an exact upper-case "P" maps to "Procedure"; any other value, including
                // "p", maps to "View".
                if (xmlDoc.SelectSingleNode("//GSLHeader/SourceType").InnerText == "P")
                    ReportSourceType = "Procedure";
                else
                    ReportSourceType = "View";

                ReportTypeDisplay = xmlDoc.SelectSingleNode("//GSLHeader/DisplayName").InnerText;
            }
        }

        /// <summary>
        /// Returns 1 when the layout was stored and 0 when the user refused to overwrite. It loads
        /// the header into the display properties the same way the preview does, so after ImportAll
        /// the screen shows the last file processed.
        /// </summary>
        private int ImportLayoutData(string xmlFilePath)
        {
            XmlDocument xmlDoc;
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlFilePath);

            // Bind xml data to presenter propeties
            LayoutName = xmlDoc.SelectSingleNode("//GSLHeader/LayoutName").InnerText;
            ReportCategory = xmlDoc.SelectSingleNode("//GSLHeader/Category").InnerText;
            ReportSubCategory = xmlDoc.SelectSingleNode("//GSLHeader/SubCategory").InnerText;
            ReportSourceName = xmlDoc.SelectSingleNode("//GSLHeader/SourceName").InnerText;
            PageSize = xmlDoc.SelectSingleNode("//GSLHeader/PageSize").InnerText;
            PageOrientation = xmlDoc.SelectSingleNode("//GSLHeader/PageOrientation").InnerText;

            if (xmlDoc.SelectSingleNode("//GSLHeader/SourceType").InnerText == "P")
                ReportSourceType = "Procedure";
            else
                ReportSourceType = "View";

            ReportTypeDisplay = xmlDoc.SelectSingleNode("//GSLHeader/DisplayName").InnerText;

            // Open and read all text
            string fileContent = System.IO.File.ReadAllText(xmlFilePath);

            if (_pivotLayoutManager.LayoutExists(_layoutName))
            {
                // The default button is No, so pressing Enter keeps the existing layout.
                DialogResult result = WindowsHelper.ShowMessage(string.Format("A layout, '{0}' already exists. Do you want to overwrite it?", _layoutName), MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                    return 0;
            }

            // The returned id becomes the event data below; the layout list parses it as an int to
            // fetch and merge the new row.
            int layoutId = _pivotLayoutManager.Import(_reportSubCategory, _layoutName, _pageOrientation, _pageSize, "H", fileContent, true);

            OnPivotLayoutImported(this, new GlobalEventArgs(layoutId));

            return 1;
        }

        private void PivotLayoutImportPresentation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only folder changes trigger a reload; changes to the header properties are ignored
            // here.
            if (e.PropertyName == "LayoutFolderPath")
            {
                ShowLayoutFilesInFolder(_layoutFolderPath);
            }
        }

        #endregion Private Methods
    }
}
