/*
 * Shows a grid of pivot layouts taken from a presentation model and passes the View, Delete and
 * Extract button clicks on to that model. The constructor makes a double-click on the grid act as
 * the View button and subscribes to the model's DataBindingChanged event. Each time that event
 * fires, every binding is cleared and rebuilt: the grid source, DisplayName, and the visibility of
 * Extract and Delete. Closing the view unsubscribes, clears the bindings, disposes the model and
 * sets it to null, so this view owns the model's lifetime. Exceptions from model actions go to the
 * "WinFormUIPolicy" exception policy and are rethrown only when the policy asks for it.
 */
using System;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Data;
using VeldeBex.Validation;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Validation;
using Common.Types;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using Common.PivotLayoutManager.UI.WinForm.Presentation;

namespace Common.PivotLayoutManager.UI.WinForm
{
    public class PivotLayoutList : ViewPart
    {
        #region Fields

        /// <summary>
        /// Injected through the constructor. The bind and unbind helpers return early when it is
        /// null, but the other members use it without a check.
        /// </summary>
        private PivotLayoutListPresentation _pmodel;
        /// <summary>
        /// Holds the model's List as it was when the view was shown.
        /// </summary>
        private BindingSource _list;

        #endregion Fields

        #region Constructors

        public PivotLayoutList(PivotLayoutListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            // Double-clicking a grid row acts as pressing View, so it runs Preview.
            flexList.DoubleClickActionButton = btnPreview;
            flexList.ShowContextMenu("PivotLayoutList", true);
            // Must run after _pmodel is assigned, because BindToPresentationModel does nothing
            // when the model is null.
            BindToPresentationModel();
        }

        #endregion Constructors

        #region Domain-To-PresentationModel Bindings

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            // Nothing is bound here; the grid and buttons get their bindings only when the model
            // raises DataBindingChanged.
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            base.Name = _pmodel.DisplayName;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // Removing the handler through a new delegate works because delegates compare equal by
            // target and method.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            // Bindings are cleared before the model is disposed, so no binding reads from a
            // disposed model.
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        #endregion Domain-To-PresentationModel Bindings

        #region Presentation Bindings

        private void SetDataBinding()
        {
            // Clearing first lets the event fire many times; WinForms throws if a second binding
            // is added to the same property.
            WindowsHelper.ClearDataBinding(this);
            this.flexList.SetDataBinding(_pmodel.List, "");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
            // Both buttons follow ExtractEnabled, so Delete is hidden whenever Extract is.
            WindowsHelper.AddDataBinding(this.btnExtractLayout, _pmodel, "Visible", "ExtractEnabled");
            WindowsHelper.AddDataBinding(this.btnDelete, _pmodel, "Visible", "ExtractEnabled");
        }

        protected override void ViewPart_Showing()
        {
            _list = _pmodel.List;
        }

        protected override void ViewPart_Closing()
        {
            // After this the model is disposed and null, and none of the handlers can run.
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions()
        {

        }

        protected override void Unregister_Regions()
        {

        }

        protected override void Register_Actions()
        {

        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #endregion Presentation Bindings

        #region Action Handlers

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Delete();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy says to rethrow; the bare throw
                // keeps the original stack trace, and otherwise the exception is swallowed.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Preview();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region by its registered name.
            HostRegion.RemoveView(RegisteredName);
        }

        private void btnExtractLayout_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ExtractLayout();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        #endregion Action Handlers

        #region Component Designer Generated Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Designer-owned components are released only on an explicit Dispose, not from a
            // finalizer.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPreview = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnDelete = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnExtractLayout = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPreview.Location = new System.Drawing.Point(3, 350);
            this.btnPreview.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(100, 30);
            this.btnPreview.TabIndex = 24;
            this.btnPreview.Text = "&View";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPreview.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(494, 350);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 23;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Fixed3D;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(0, 0);
            this.flexList.Margin = new System.Windows.Forms.Padding(0);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(597, 335);
            this.flexList.TabIndex = 27;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(109, 350);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 30);
            this.btnDelete.TabIndex = 28;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDelete.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnExtractLayout
            // 
            this.btnExtractLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExtractLayout.Location = new System.Drawing.Point(215, 350);
            this.btnExtractLayout.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnExtractLayout.Name = "btnExtractLayout";
            this.btnExtractLayout.Size = new System.Drawing.Size(100, 30);
            this.btnExtractLayout.TabIndex = 30;
            this.btnExtractLayout.Text = "&Extract";
            this.btnExtractLayout.UseVisualStyleBackColor = true;
            this.btnExtractLayout.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnExtractLayout.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnExtractLayout.Click += new System.EventHandler(this.btnExtractLayout_Click);
            // 
            // PivotLayoutList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExtractLayout);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.flexList);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnClose);
            this.Name = "PivotLayoutList";
            this.Size = new System.Drawing.Size(597, 398);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPreview;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDelete;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnExtractLayout;

        #endregion Component Designer Generated Code
    }
}
