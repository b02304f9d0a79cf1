/*
 * A settings panel lays out five user-defined fields of each of four kinds (string, integer,
 * decimal, date/time) on four tab pages, with OK and Cancel buttons below the tabs. Only the five
 * string boxes are data-bound, each through bsUDFPresenter to a matching UDFString property. The
 * integer, decimal and date/time pages start hidden, and their editors carry no bindings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex.Windows.Forms.CompositeUI;

using IXLEDEX.SharedBusiness;
using DevExpress.XtraEditors;
using IXLEDEX.SharedUI.WinForm.Presenter;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.SharedUI.WinForm {
    /// <summary>
    /// Summary description for ctlUDFInformation.
    /// </summary>
    public class xctlUDFInformation : XtraUserControlBase {
        /// <summary>
        /// Each string box binds its Text to the same-numbered UDFString property with formatting
        /// enabled, so typed text flows back into the bound object.
        /// </summary>
        internal System.Windows.Forms.TextBox txtUDFString5;
        internal System.Windows.Forms.Label lblUDFString5;
        internal System.Windows.Forms.TextBox txtUDFString3;
        internal System.Windows.Forms.Label lblUDFString3;
        internal System.Windows.Forms.TextBox txtUDFString2;
        internal System.Windows.Forms.Label lblUDFString2;
        internal System.Windows.Forms.TextBox txtUDFString4;
        internal System.Windows.Forms.Label lblUDFString4;
        internal System.Windows.Forms.TextBox txtUDFString1;
        internal System.Windows.Forms.Label lblUDFString1;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal DevExpress.XtraEditors.SimpleButton btnOk;
        /// <summary>
        /// The integer and decimal boxes are plain unbound text boxes on hidden pages, so they show
        /// and keep only what code or the user puts there.
        /// </summary>
        internal System.Windows.Forms.Label lblUDFInt1;
        internal System.Windows.Forms.TextBox txtUDFInt1;
        internal System.Windows.Forms.TextBox txtUDFInt5;
        internal System.Windows.Forms.Label lblUDFInt4;
        internal System.Windows.Forms.Label lblUDFInt5;
        internal System.Windows.Forms.TextBox txtUDFInt4;
        internal System.Windows.Forms.TextBox txtUDFInt3;
        internal System.Windows.Forms.Label lblUDFInt2;
        internal System.Windows.Forms.Label lblUDFInt3;
        internal System.Windows.Forms.TextBox txtUDFInt2;
        internal System.Windows.Forms.Label lblUDFDecimal1;
        internal System.Windows.Forms.TextBox txtUDFDecimal1;
        internal System.Windows.Forms.TextBox txtUDFDecimal5;
        internal System.Windows.Forms.Label lblUDFDecimal4;
        internal System.Windows.Forms.Label lblUDFDecimal5;
        internal System.Windows.Forms.TextBox txtUDFDecimal4;
        internal System.Windows.Forms.TextBox txtUDFDecimal3;
        internal System.Windows.Forms.Label lblUDFDecimal2;
        internal System.Windows.Forms.Label lblUDFDecimal3;
        internal System.Windows.Forms.TextBox txtUDFDecimal2;
        internal System.Windows.Forms.Label lblUDFDateTime1;
        internal System.Windows.Forms.Label lblUDFDateTime4;
        internal System.Windows.Forms.Label lblUDFDateTime5;
        internal System.Windows.Forms.Label lblUDFDateTime2;
        internal System.Windows.Forms.Label lblUDFDateTime3;
        /// <summary>
        /// The first page is selected at start, and pages 2 to 4 have PageVisible false, so a user
        /// sees only the string page unless code reveals the others.
        /// </summary>
        internal DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        /// <summary>
        /// The date editors start with a null EditValue and are not bound to any property.
        /// </summary>
        internal DevExpress.XtraEditors.DateEdit txtUDFDateTime5;
        internal DevExpress.XtraEditors.DateEdit txtUDFDateTime4;
        internal DevExpress.XtraEditors.DateEdit txtUDFDateTime3;
        internal DevExpress.XtraEditors.DateEdit txtUDFDateTime2;
        internal DevExpress.XtraEditors.DateEdit txtUDFDateTime1;
        /// <summary>
        /// Its DataSource is the UDFInformationPresenter type, not an instance, so the bindings
        /// know the property names but show values only after an actual presenter is assigned.
        /// </summary>
        internal System.Windows.Forms.BindingSource bsUDFPresenter;
        /// <summary>
        /// Its ContainerControl is this control.
        /// </summary>
        internal System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run before any field is used, because it creates every control.
        /// </summary>
        public xctlUDFInformation() {
            //Required for a User Controll to work with the designer on runtime
            InitializeComponent();
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The components container holds bsUDFPresenter and errorProvider1.
            if(disposing && components != null) {
                components.Dispose();
            }
            // The base call disposes the child controls through the Controls collection.
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtUDFString5 = new System.Windows.Forms.TextBox();
            this.bsUDFPresenter = new System.Windows.Forms.BindingSource(this.components);
            this.lblUDFString5 = new System.Windows.Forms.Label();
            this.txtUDFString3 = new System.Windows.Forms.TextBox();
            this.lblUDFString3 = new System.Windows.Forms.Label();
            this.txtUDFString2 = new System.Windows.Forms.TextBox();
            this.lblUDFString2 = new System.Windows.Forms.Label();
            this.txtUDFString4 = new System.Windows.Forms.TextBox();
            this.lblUDFString4 = new System.Windows.Forms.Label();
            this.txtUDFString1 = new System.Windows.Forms.TextBox();
            this.lblUDFString1 = new System.Windows.Forms.Label();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.lblUDFInt1 = new System.Windows.Forms.Label();
            this.txtUDFInt1 = new System.Windows.Forms.TextBox();
            this.txtUDFInt5 = new System.Windows.Forms.TextBox();
            this.lblUDFInt4 = new System.Windows.Forms.Label();
            this.lblUDFInt5 = new System.Windows.Forms.Label();
            this.txtUDFInt4 = new System.Windows.Forms.TextBox();
            this.txtUDFInt3 = new System.Windows.Forms.TextBox();
            this.lblUDFInt2 = new System.Windows.Forms.Label();
            this.lblUDFInt3 = new System.Windows.Forms.Label();
            this.txtUDFInt2 = new System.Windows.Forms.TextBox();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.lblUDFDecimal1 = new System.Windows.Forms.Label();
            this.txtUDFDecimal1 = new System.Windows.Forms.TextBox();
            this.txtUDFDecimal5 = new System.Windows.Forms.TextBox();
            this.lblUDFDecimal4 = new System.Windows.Forms.Label();
            this.lblUDFDecimal5 = new System.Windows.Forms.Label();
            this.txtUDFDecimal4 = new System.Windows.Forms.TextBox();
            this.txtUDFDecimal3 = new System.Windows.Forms.TextBox();
            this.lblUDFDecimal2 = new System.Windows.Forms.Label();
            this.lblUDFDecimal3 = new System.Windows.Forms.Label();
            this.txtUDFDecimal2 = new System.Windows.Forms.TextBox();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.txtUDFDateTime5 = new DevExpress.XtraEditors.DateEdit();
            this.txtUDFDateTime4 = new DevExpress.XtraEditors.DateEdit();
            this.txtUDFDateTime3 = new DevExpress.XtraEditors.DateEdit();
            this.txtUDFDateTime2 = new DevExpress.XtraEditors.DateEdit();
            this.txtUDFDateTime1 = new DevExpress.XtraEditors.DateEdit();
            this.lblUDFDateTime1 = new System.Windows.Forms.Label();
            this.lblUDFDateTime4 = new System.Windows.Forms.Label();
            this.lblUDFDateTime5 = new System.Windows.Forms.Label();
            this.lblUDFDateTime2 = new System.Windows.Forms.Label();
            this.lblUDFDateTime3 = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bsUDFPresenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime5.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime4.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime3.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime2.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime1.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUDFString5
            // 
            this.txtUDFString5.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsUDFPresenter, "UDFString5", true));
            this.txtUDFString5.Location = new System.Drawing.Point(6, 186);
            this.txtUDFString5.Name = "txtUDFString5";
            this.txtUDFString5.Size = new System.Drawing.Size(437, 21);
            this.txtUDFString5.TabIndex = 4;
            // 
            // bsUDFPresenter
            // 
            this.bsUDFPresenter.DataSource = typeof(IXLEDEX.SharedUI.WinForm.Presenter.UDFInformationPresenter);
            // 
            // lblUDFString5
            // 
            this.lblUDFString5.AutoSize = true;
            this.lblUDFString5.Location = new System.Drawing.Point(3, 170);
            this.lblUDFString5.Name = "lblUDFString5";
            this.lblUDFString5.Size = new System.Drawing.Size(33, 13);
            this.lblUDFString5.TabIndex = 20;
            this.lblUDFString5.Text = "UDF5";
            // 
            // txtUDFString3
            // 
            this.txtUDFString3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsUDFPresenter, "UDFString3", true));
            this.txtUDFString3.Location = new System.Drawing.Point(6, 106);
            this.txtUDFString3.Name = "txtUDFString3";
            this.txtUDFString3.Size = new System.Drawing.Size(437, 21);
            this.txtUDFString3.TabIndex = 2;
            // 
            // lblUDFString3
            // 
            this.lblUDFString3.AutoSize = true;
            this.lblUDFString3.Location = new System.Drawing.Point(3, 90);
            this.lblUDFString3.Name = "lblUDFString3";
            this.lblUDFString3.Size = new System.Drawing.Size(33, 13);
            this.lblUDFString3.TabIndex = 18;
            this.lblUDFString3.Text = "UDF3";
            // 
            // txtUDFString2
            // 
            this.txtUDFString2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsUDFPresenter, "UDFString2", true));
            this.txtUDFString2.Location = new System.Drawing.Point(6, 66);
            this.txtUDFString2.Name = "txtUDFString2";
            this.txtUDFString2.Size = new System.Drawing.Size(437, 21);
            this.txtUDFString2.TabIndex = 1;
            // 
            // lblUDFString2
            // 
            this.lblUDFString2.AutoSize = true;
            this.lblUDFString2.Location = new System.Drawing.Point(3, 50);
            this.lblUDFString2.Name = "lblUDFString2";
            this.lblUDFString2.Size = new System.Drawing.Size(33, 13);
            this.lblUDFString2.TabIndex = 16;
            this.lblUDFString2.Text = "UDF2";
            // 
            // txtUDFString4
            // 
            this.txtUDFString4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsUDFPresenter, "UDFString4", true));
            this.txtUDFString4.Location = new System.Drawing.Point(6, 146);
            this.txtUDFString4.Name = "txtUDFString4";
            this.txtUDFString4.Size = new System.Drawing.Size(437, 21);
            this.txtUDFString4.TabIndex = 3;
            // 
            // lblUDFString4
            // 
            this.lblUDFString4.AutoSize = true;
            this.lblUDFString4.Location = new System.Drawing.Point(3, 130);
            this.lblUDFString4.Name = "lblUDFString4";
            this.lblUDFString4.Size = new System.Drawing.Size(33, 13);
            this.lblUDFString4.TabIndex = 14;
            this.lblUDFString4.Text = "UDF4";
            // 
            // txtUDFString1
            // 
            this.txtUDFString1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsUDFPresenter, "UDFString1", true));
            this.txtUDFString1.Location = new System.Drawing.Point(6, 26);
            this.txtUDFString1.Name = "txtUDFString1";
            this.txtUDFString1.Size = new System.Drawing.Size(437, 21);
            this.txtUDFString1.TabIndex = 0;
            // 
            // lblUDFString1
            // 
            this.lblUDFString1.AutoSize = true;
            this.lblUDFString1.Location = new System.Drawing.Point(3, 10);
            this.lblUDFString1.Name = "lblUDFString1";
            this.lblUDFString1.Size = new System.Drawing.Size(33, 13);
            this.lblUDFString1.TabIndex = 12;
            this.lblUDFString1.Text = "UDF1";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(3, 3);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(475, 273);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.lblUDFString1);
            this.xtraTabPage1.Controls.Add(this.txtUDFString1);
            this.xtraTabPage1.Controls.Add(this.txtUDFString5);
            this.xtraTabPage1.Controls.Add(this.lblUDFString4);
            this.xtraTabPage1.Controls.Add(this.lblUDFString5);
            this.xtraTabPage1.Controls.Add(this.txtUDFString4);
            this.xtraTabPage1.Controls.Add(this.txtUDFString3);
            this.xtraTabPage1.Controls.Add(this.lblUDFString2);
            this.xtraTabPage1.Controls.Add(this.lblUDFString3);
            this.xtraTabPage1.Controls.Add(this.txtUDFString2);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(469, 245);
            this.xtraTabPage1.Text = "String Values";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.lblUDFInt1);
            this.xtraTabPage2.Controls.Add(this.txtUDFInt1);
            this.xtraTabPage2.Controls.Add(this.txtUDFInt5);
            this.xtraTabPage2.Controls.Add(this.lblUDFInt4);
            this.xtraTabPage2.Controls.Add(this.lblUDFInt5);
            this.xtraTabPage2.Controls.Add(this.txtUDFInt4);
            this.xtraTabPage2.Controls.Add(this.txtUDFInt3);
            this.xtraTabPage2.Controls.Add(this.lblUDFInt2);
            this.xtraTabPage2.Controls.Add(this.lblUDFInt3);
            this.xtraTabPage2.Controls.Add(this.txtUDFInt2);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.PageVisible = false;
            this.xtraTabPage2.Size = new System.Drawing.Size(469, 245);
            this.xtraTabPage2.Text = "Integer Values";
            // 
            // lblUDFInt1
            // 
            this.lblUDFInt1.AutoSize = true;
            this.lblUDFInt1.Location = new System.Drawing.Point(3, 10);
            this.lblUDFInt1.Name = "lblUDFInt1";
            this.lblUDFInt1.Size = new System.Drawing.Size(33, 13);
            this.lblUDFInt1.TabIndex = 22;
            this.lblUDFInt1.Text = "UDF1";
            // 
            // txtUDFInt1
            // 
            this.txtUDFInt1.Location = new System.Drawing.Point(6, 26);
            this.txtUDFInt1.Name = "txtUDFInt1";
            this.txtUDFInt1.Size = new System.Drawing.Size(453, 21);
            this.txtUDFInt1.TabIndex = 0;
            // 
            // txtUDFInt5
            // 
            this.txtUDFInt5.Location = new System.Drawing.Point(6, 186);
            this.txtUDFInt5.Name = "txtUDFInt5";
            this.txtUDFInt5.Size = new System.Drawing.Size(453, 21);
            this.txtUDFInt5.TabIndex = 4;
            // 
            // lblUDFInt4
            // 
            this.lblUDFInt4.AutoSize = true;
            this.lblUDFInt4.Location = new System.Drawing.Point(3, 130);
            this.lblUDFInt4.Name = "lblUDFInt4";
            this.lblUDFInt4.Size = new System.Drawing.Size(33, 13);
            this.lblUDFInt4.TabIndex = 24;
            this.lblUDFInt4.Text = "UDF4";
            // 
            // lblUDFInt5
            // 
            this.lblUDFInt5.AutoSize = true;
            this.lblUDFInt5.Location = new System.Drawing.Point(3, 170);
            this.lblUDFInt5.Name = "lblUDFInt5";
            this.lblUDFInt5.Size = new System.Drawing.Size(33, 13);
            this.lblUDFInt5.TabIndex = 30;
            this.lblUDFInt5.Text = "UDF5";
            // 
            // txtUDFInt4
            // 
            this.txtUDFInt4.Location = new System.Drawing.Point(6, 146);
            this.txtUDFInt4.Name = "txtUDFInt4";
            this.txtUDFInt4.Size = new System.Drawing.Size(453, 21);
            this.txtUDFInt4.TabIndex = 3;
            // 
            // txtUDFInt3
            // 
            this.txtUDFInt3.Location = new System.Drawing.Point(6, 106);
            this.txtUDFInt3.Name = "txtUDFInt3";
            this.txtUDFInt3.Size = new System.Drawing.Size(453, 21);
            this.txtUDFInt3.TabIndex = 2;
            // 
            // lblUDFInt2
            // 
            this.lblUDFInt2.AutoSize = true;
            this.lblUDFInt2.Location = new System.Drawing.Point(3, 50);
            this.lblUDFInt2.Name = "lblUDFInt2";
            this.lblUDFInt2.Size = new System.Drawing.Size(33, 13);
            this.lblUDFInt2.TabIndex = 26;
            this.lblUDFInt2.Text = "UDF2";
            // 
            // lblUDFInt3
            // 
            this.lblUDFInt3.AutoSize = true;
            this.lblUDFInt3.Location = new System.Drawing.Point(3, 90);
            this.lblUDFInt3.Name = "lblUDFInt3";
            this.lblUDFInt3.Size = new System.Drawing.Size(33, 13);
            this.lblUDFInt3.TabIndex = 28;
            this.lblUDFInt3.Text = "UDF3";
            // 
            // txtUDFInt2
            // 
            this.txtUDFInt2.Location = new System.Drawing.Point(6, 66);
            this.txtUDFInt2.Name = "txtUDFInt2";
            this.txtUDFInt2.Size = new System.Drawing.Size(453, 21);
            this.txtUDFInt2.TabIndex = 1;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.lblUDFDecimal1);
            this.xtraTabPage3.Controls.Add(this.txtUDFDecimal1);
            this.xtraTabPage3.Controls.Add(this.txtUDFDecimal5);
            this.xtraTabPage3.Controls.Add(this.lblUDFDecimal4);
            this.xtraTabPage3.Controls.Add(this.lblUDFDecimal5);
            this.xtraTabPage3.Controls.Add(this.txtUDFDecimal4);
            this.xtraTabPage3.Controls.Add(this.txtUDFDecimal3);
            this.xtraTabPage3.Controls.Add(this.lblUDFDecimal2);
            this.xtraTabPage3.Controls.Add(this.lblUDFDecimal3);
            this.xtraTabPage3.Controls.Add(this.txtUDFDecimal2);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.PageVisible = false;
            this.xtraTabPage3.Size = new System.Drawing.Size(469, 245);
            this.xtraTabPage3.Text = "Decimal Values";
            // 
            // lblUDFDecimal1
            // 
            this.lblUDFDecimal1.AutoSize = true;
            this.lblUDFDecimal1.Location = new System.Drawing.Point(3, 10);
            this.lblUDFDecimal1.Name = "lblUDFDecimal1";
            this.lblUDFDecimal1.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDecimal1.TabIndex = 22;
            this.lblUDFDecimal1.Text = "UDF1";
            // 
            // txtUDFDecimal1
            // 
            this.txtUDFDecimal1.Location = new System.Drawing.Point(6, 26);
            this.txtUDFDecimal1.Name = "txtUDFDecimal1";
            this.txtUDFDecimal1.Size = new System.Drawing.Size(453, 21);
            this.txtUDFDecimal1.TabIndex = 0;
            // 
            // txtUDFDecimal5
            // 
            this.txtUDFDecimal5.Location = new System.Drawing.Point(6, 186);
            this.txtUDFDecimal5.Name = "txtUDFDecimal5";
            this.txtUDFDecimal5.Size = new System.Drawing.Size(453, 21);
            this.txtUDFDecimal5.TabIndex = 4;
            // 
            // lblUDFDecimal4
            // 
            this.lblUDFDecimal4.AutoSize = true;
            this.lblUDFDecimal4.Location = new System.Drawing.Point(3, 130);
            this.lblUDFDecimal4.Name = "lblUDFDecimal4";
            this.lblUDFDecimal4.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDecimal4.TabIndex = 24;
            this.lblUDFDecimal4.Text = "UDF4";
            // 
            // lblUDFDecimal5
            // 
            this.lblUDFDecimal5.AutoSize = true;
            this.lblUDFDecimal5.Location = new System.Drawing.Point(3, 170);
            this.lblUDFDecimal5.Name = "lblUDFDecimal5";
            this.lblUDFDecimal5.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDecimal5.TabIndex = 30;
            this.lblUDFDecimal5.Text = "UDF5";
            // 
            // txtUDFDecimal4
            // 
            this.txtUDFDecimal4.Location = new System.Drawing.Point(6, 146);
            this.txtUDFDecimal4.Name = "txtUDFDecimal4";
            this.txtUDFDecimal4.Size = new System.Drawing.Size(453, 21);
            this.txtUDFDecimal4.TabIndex = 3;
            // 
            // txtUDFDecimal3
            // 
            this.txtUDFDecimal3.Location = new System.Drawing.Point(6, 106);
            this.txtUDFDecimal3.Name = "txtUDFDecimal3";
            this.txtUDFDecimal3.Size = new System.Drawing.Size(453, 21);
            this.txtUDFDecimal3.TabIndex = 2;
            // 
            // lblUDFDecimal2
            // 
            this.lblUDFDecimal2.AutoSize = true;
            this.lblUDFDecimal2.Location = new System.Drawing.Point(3, 50);
            this.lblUDFDecimal2.Name = "lblUDFDecimal2";
            this.lblUDFDecimal2.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDecimal2.TabIndex = 26;
            this.lblUDFDecimal2.Text = "UDF2";
            // 
            // lblUDFDecimal3
            // 
            this.lblUDFDecimal3.AutoSize = true;
            this.lblUDFDecimal3.Location = new System.Drawing.Point(3, 90);
            this.lblUDFDecimal3.Name = "lblUDFDecimal3";
            this.lblUDFDecimal3.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDecimal3.TabIndex = 28;
            this.lblUDFDecimal3.Text = "UDF3";
            // 
            // txtUDFDecimal2
            // 
            this.txtUDFDecimal2.Location = new System.Drawing.Point(6, 66);
            this.txtUDFDecimal2.Name = "txtUDFDecimal2";
            this.txtUDFDecimal2.Size = new System.Drawing.Size(453, 21);
            this.txtUDFDecimal2.TabIndex = 1;
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.txtUDFDateTime5);
            this.xtraTabPage4.Controls.Add(this.txtUDFDateTime4);
            this.xtraTabPage4.Controls.Add(this.txtUDFDateTime3);
            this.xtraTabPage4.Controls.Add(this.txtUDFDateTime2);
            this.xtraTabPage4.Controls.Add(this.txtUDFDateTime1);
            this.xtraTabPage4.Controls.Add(this.lblUDFDateTime1);
            this.xtraTabPage4.Controls.Add(this.lblUDFDateTime4);
            this.xtraTabPage4.Controls.Add(this.lblUDFDateTime5);
            this.xtraTabPage4.Controls.Add(this.lblUDFDateTime2);
            this.xtraTabPage4.Controls.Add(this.lblUDFDateTime3);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.PageVisible = false;
            this.xtraTabPage4.Size = new System.Drawing.Size(469, 245);
            this.xtraTabPage4.Text = "DateTime Values";
            // 
            // txtUDFDateTime5
            // 
            this.txtUDFDateTime5.EditValue = null;
            this.txtUDFDateTime5.Location = new System.Drawing.Point(6, 186);
            this.txtUDFDateTime5.Name = "txtUDFDateTime5";
            this.txtUDFDateTime5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtUDFDateTime5.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtUDFDateTime5.Size = new System.Drawing.Size(252, 20);
            this.txtUDFDateTime5.TabIndex = 4;
            // 
            // txtUDFDateTime4
            // 
            this.txtUDFDateTime4.EditValue = null;
            this.txtUDFDateTime4.Location = new System.Drawing.Point(6, 147);
            this.txtUDFDateTime4.Name = "txtUDFDateTime4";
            this.txtUDFDateTime4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtUDFDateTime4.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtUDFDateTime4.Size = new System.Drawing.Size(252, 20);
            this.txtUDFDateTime4.TabIndex = 3;
            // 
            // txtUDFDateTime3
            // 
            this.txtUDFDateTime3.EditValue = null;
            this.txtUDFDateTime3.Location = new System.Drawing.Point(6, 107);
            this.txtUDFDateTime3.Name = "txtUDFDateTime3";
            this.txtUDFDateTime3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtUDFDateTime3.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtUDFDateTime3.Size = new System.Drawing.Size(252, 20);
            this.txtUDFDateTime3.TabIndex = 2;
            // 
            // txtUDFDateTime2
            // 
            this.txtUDFDateTime2.EditValue = null;
            this.txtUDFDateTime2.Location = new System.Drawing.Point(6, 66);
            this.txtUDFDateTime2.Name = "txtUDFDateTime2";
            this.txtUDFDateTime2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtUDFDateTime2.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtUDFDateTime2.Size = new System.Drawing.Size(252, 20);
            this.txtUDFDateTime2.TabIndex = 1;
            // 
            // txtUDFDateTime1
            // 
            this.txtUDFDateTime1.EditValue = null;
            this.txtUDFDateTime1.Location = new System.Drawing.Point(6, 26);
            this.txtUDFDateTime1.Name = "txtUDFDateTime1";
            this.txtUDFDateTime1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtUDFDateTime1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtUDFDateTime1.Size = new System.Drawing.Size(252, 20);
            this.txtUDFDateTime1.TabIndex = 0;
            // 
            // lblUDFDateTime1
            // 
            this.lblUDFDateTime1.AutoSize = true;
            this.lblUDFDateTime1.Location = new System.Drawing.Point(3, 10);
            this.lblUDFDateTime1.Name = "lblUDFDateTime1";
            this.lblUDFDateTime1.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDateTime1.TabIndex = 22;
            this.lblUDFDateTime1.Text = "UDF1";
            // 
            // lblUDFDateTime4
            // 
            this.lblUDFDateTime4.AutoSize = true;
            this.lblUDFDateTime4.Location = new System.Drawing.Point(3, 130);
            this.lblUDFDateTime4.Name = "lblUDFDateTime4";
            this.lblUDFDateTime4.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDateTime4.TabIndex = 24;
            this.lblUDFDateTime4.Text = "UDF4";
            // 
            // lblUDFDateTime5
            // 
            this.lblUDFDateTime5.AutoSize = true;
            this.lblUDFDateTime5.Location = new System.Drawing.Point(3, 170);
            this.lblUDFDateTime5.Name = "lblUDFDateTime5";
            this.lblUDFDateTime5.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDateTime5.TabIndex = 30;
            this.lblUDFDateTime5.Text = "UDF5";
            // 
            // lblUDFDateTime2
            // 
            this.lblUDFDateTime2.AutoSize = true;
            this.lblUDFDateTime2.Location = new System.Drawing.Point(3, 50);
            this.lblUDFDateTime2.Name = "lblUDFDateTime2";
            this.lblUDFDateTime2.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDateTime2.TabIndex = 26;
            this.lblUDFDateTime2.Text = "UDF2";
            // 
            // lblUDFDateTime3
            // 
            this.lblUDFDateTime3.AutoSize = true;
            this.lblUDFDateTime3.Location = new System.Drawing.Point(3, 90);
            this.lblUDFDateTime3.Name = "lblUDFDateTime3";
            this.lblUDFDateTime3.Size = new System.Drawing.Size(33, 13);
            this.lblUDFDateTime3.TabIndex = 28;
            this.lblUDFDateTime3.Text = "UDF3";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(398, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(317, 282);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 30);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // xctlUDFInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "xctlUDFInformation";
            this.Size = new System.Drawing.Size(481, 321);
            ((System.ComponentModel.ISupportInitialize)(this.bsUDFPresenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage3.PerformLayout();
            this.xtraTabPage4.ResumeLayout(false);
            this.xtraTabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime5.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime4.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime3.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime2.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime1.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUDFDateTime1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
