/*
 * Shows and edits a goods-return document whose state lives entirely in a GoodReturnPresentation
 * model. The constructor subscribes to the model's DataBindingChanged event, and each time it
 * fires, SetDataBinding tears down and rebuilds every control binding, including the four grids.
 * When the view is shown, the UserAction decides whether the model creates a new document or loads
 * one by filter criteria. Button handlers forward to model methods and send exceptions through the
 * "WinFormUIPolicy" exception policy. Closing unsubscribes, disposes the model and nulls the
 * field, so a closed view cannot be reused.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using IXLEDEX.GoodReturn.UI.Presentation;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using C1.Win.C1Command;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;

namespace IXLEDEX.GoodReturn.UI
{
		/// <summary>
		/// A ViewPart hosted in a region. It owns its presentation model from construction until
		/// ViewPart_Closing.
		/// </summary>
		public class GoodReturnUI : ViewPart
		{
				/// <summary>
				/// Owned by this view: it is disposed and set to null in
				/// UnbindFromPresentationModel, so it is null for the rest of the view's life after
				/// closing.
				/// </summary>
				private GoodReturnPresentation _pmodel;
				/// <summary>
				/// Chooses the initial focus, what ViewPart_Showing loads, and whether a successful
				/// save closes the view.
				/// </summary>
				private UserAction _action;
				private bool _loaded;

				#region Controls

				private System.Windows.Forms.Label label20;
				private System.Windows.Forms.TextBox txtReplSource;
				private System.Windows.Forms.Label label17;
				private System.Windows.Forms.TextBox txtReason;
				private System.Windows.Forms.Label label16;
				private System.Windows.Forms.TextBox txtOutwardStockPoint;
				private System.Windows.Forms.TextBox txtDocNo;
				private System.Windows.Forms.TextBox txtStatus;
				private System.Windows.Forms.Label label6;
				private System.Windows.Forms.Label label2;
				private System.Windows.Forms.TextBox txtId;
				private System.Windows.Forms.Label label1;
				private System.Windows.Forms.TextBox txtRemarks;
				private System.Windows.Forms.Label label11;
				private System.Windows.Forms.Label label3;
				private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPostInventory;
				private C1DockingTab tabctlGRT;
				private C1DockingTabPage tbpgGRTDocument;
				private C1DockingTabPage tbpgGRTItem;
				private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpDocDate;
				private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectReplenishmentSource;
				private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectNumberingScheme;
				public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectReason;
				private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
				private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
				private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
				private Infragistics.Win.Misc.UltraGroupBox ultraGrpSummary;
				private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtPostedOn;
				private System.Windows.Forms.Label label25;
				private System.Windows.Forms.TextBox txtPostedBy;
				private System.Windows.Forms.Label label28;
				private ErrorProvider errorProvider1;
				private ValidationProvider validationProvider1;
				private C1DockingTabPage tbpgGRTCharge;
				private Label label12;
				private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveCharge;
				private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexCharges;
				private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCharges;
				private Label label8;
				private GroupBox groupBox1;
				private Label label10;
				private GroupBox groupBox2;
				private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexSummary;
				private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexPackets;
				private Label label5;
				private Label label13;
				public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectPacket;
				public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemovePacket;
				private Label label4;
				private GroupBox groupBox3;
				private CheckBox chkFormApplicable;
				private TextBox txtTradeGroup;
				private Label label7;
				private TextBox txtPriceList;
				private Label label14;
				private TextBox txtReturnRateBasis;
				private Label label9;
				private TextBox txtCntrpSitecode;
				private Label label19;
				private TextBox txtCntrpGSTIN;
				private Label label21;
				private TextBox txtOwnerSiteCode;
				private Label label18;
				private TextBox txtOwnerGSTIN;
				private Label label15;
				private GroupBox groupBox6;
				private TextBox txtdocNumber;
				private Label label22;
				private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtValidUpto;
				private Label label27;
				private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtGeneratedOn;
				private Label label26;
				private TextBox txtEWayBillNo;
				private Label label24;
				private Label label23;
				private GroupBox groupBox4;
				private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOtherInfo;
				private System.ComponentModel.IContainer components = null;
				#endregion

				#region Constructor / Destructor

				/// <summary>
				/// InitializeComponent must run before anything touches the controls. Binding only
				/// subscribes here, so controls show no model data until the model raises
				/// DataBindingChanged.
				/// </summary>
				public GoodReturnUI(GoodReturnPresentation pmodel, UserAction action)
				{
						InitializeComponent();
						_pmodel = pmodel;
						_action = action;
						this.BindToPresentationModel();


						// action must be non-null here because its Action property is read. New
						// documents start on the scheme button, and all other actions start on the
						// document date.
						if (action.Action == UserActions.New)
								InitialFocus = btnSelectNumberingScheme;
						else
								InitialFocus = dtpDocDate;

						// Re-applies total-row styling each time the summary grid reloads its
						// data.
						this.flexSummary.AfterDataRefresh += new ListChangedEventHandler(flexSummary_AfterDataRefresh);
				}

				#endregion

				#region Disposable Pattern Implementation

				/// <summary>
				/// Disposes only the designer component container. The presentation model is
				/// disposed separately by UnbindFromPresentationModel when the view closes.
				/// </summary>
				protected override void Dispose(bool disposing)
				{
						if (disposing)
						{
								if (components != null)
								{
										components.Dispose();
								}
						}
						base.Dispose(disposing);
				}
				#endregion

				#region Public Properties

				/// <summary>
				/// The view keeps no dirty state of its own and reports whatever the model says.
				/// </summary>
				public override bool IsDirty
				{
						get
						{
								return _pmodel.IsDirty;
						}
				}
				#endregion

				#region ViewPart event handling
				protected override void ViewPart_Closing()
				{
						this.UnbindFromPresentationModel();
				}

				/// <summary>
				/// Open and Edit both load through Get, casting ActionData to FilterCriteria. Other
				/// action data types throw InvalidCastException, which is routed through the
				/// policy. Actions other than New, Open and Edit load nothing.
				/// </summary>
				protected override void ViewPart_Showing()
				{
						try
						{
								if (_action == null) return;
								switch (_action.Action)
								{
										case UserActions.New:
												_pmodel.New();
												break;
										case UserActions.Open:
												_pmodel.Get((FilterCriteria)_action.ActionData);
												break;
										case UserActions.Edit:
												_pmodel.Get((FilterCriteria)_action.ActionData);
												break;
								}

						}
						catch (Exception ex)
						{
								// HandleException returns true when the policy requires a rethrow.
								// A bare throw keeps the original stack trace, and otherwise the
								// exception is swallowed after handling.
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				#endregion

				#region Data Bindings
				private void BindToPresentationModel()
				{
						if (_pmodel == null) return;
						_pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

				}

				/// <summary>
				/// Order matters here. The handler is removed first so the model cannot trigger a
				/// rebind while it is torn down. Bindings are then cleared so controls stop reading
				/// from the model before it is disposed and released.
				/// </summary>
				private void UnbindFromPresentationModel()
				{
						if (_pmodel == null) return;
						_pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
						WindowsHelper.ClearDataBinding(this);
						_pmodel.Dispose();
						_pmodel = null;
				}

				/// <summary>
				/// must be called inside the property changed event handler for the presnetation model
				/// The preesntation model raises this event because the governing type may have changed.
				/// </summary>
				private void SetDataBinding()
				{
						// Clearing first makes repeated calls safe. WinForms throws
						// ArgumentException when a second binding targets the same control
						// property, and without this clear every DataBindingChanged after the
						// first would hit that.
						WindowsHelper.ClearDataBinding(this);

						//Header Data bindings
						WindowsHelper.AddDataBinding(txtId, _pmodel, "Text", "GRTId");
						WindowsHelper.AddDataBinding(txtDocNo, _pmodel, "Text", "DocNo");

						// The format is set before binding so the first value pushed into the
						// control is already shown in the application's short date format.
						this.txtPostedOn.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
						WindowsHelper.AddDataBinding(this.txtPostedOn, _pmodel, "Value", "ClosedOn", true);
						WindowsHelper.AddDataBinding(this.txtPostedBy, _pmodel, "Text", "ClosedBy.Name");
						WindowsHelper.AddDataBinding(this.txtReplSource, _pmodel, "Text", "ReplenishmentSource.ReplenishmentSourceName");
						WindowsHelper.AddDataBinding(this.txtReturnRateBasis, _pmodel, "Text", "ReturnRateBasisDisplay");
						WindowsHelper.AddDataBinding(this.txtPriceList, _pmodel, "Text", "PriceListDisplay");
						WindowsHelper.AddDataBinding(this.txtOutwardStockPoint, _pmodel, "Text", "OutwardStockPoint.StockPointName");
						WindowsHelper.AddDataBinding(this.txtReason, _pmodel, "Text", "Reason.ReasonName");
						this.dtpDocDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
						WindowsHelper.AddDataBinding(this.dtpDocDate, _pmodel, "Value", "DocDate", true);
						WindowsHelper.AddDataBinding(this.txtStatus, _pmodel, "Text", "StatusDisplay");
						WindowsHelper.AddDataBinding(this.txtRemarks, _pmodel, "Text", "Remarks");

						WindowsHelper.AddDataBinding(this.txtTradeGroup, _pmodel, "Text", "TradeGroup");
						WindowsHelper.AddDataBinding(this.txtOwnerGSTIN, _pmodel, "Text", "OwnerGSTIN");
						WindowsHelper.AddDataBinding(this.txtOwnerSiteCode, _pmodel, "Text", "OwnerGSTStateCode");
						WindowsHelper.AddDataBinding(this.txtCntrpGSTIN, _pmodel, "Text", "ReplnGSTIN");
						WindowsHelper.AddDataBinding(this.txtCntrpSitecode, _pmodel, "Text", "ReplnGSTStateCode");

						WindowsHelper.AddDataBinding(this.txtdocNumber, _pmodel, "Text", "GSTDocNo");
						WindowsHelper.AddDataBinding(this.txtEWayBillNo, _pmodel, "Text", "EWayBillNo");
						// E-way bill timestamps use a fixed day/month/year pattern with a 12-hour
						// clock, so a value at 14:05 appears as 02:05 PM.
						this.txtGeneratedOn.CustomFormat = "dd/MM/yyyy hh:mm tt";
						WindowsHelper.AddDataBinding(this.txtGeneratedOn, _pmodel, "Value", "EWayGeneratedOn", true);
						this.txtValidUpto.CustomFormat = "dd/MM/yyyy hh:mm tt";
						WindowsHelper.AddDataBinding(this.txtValidUpto, _pmodel, "Value", "EWayValidUpto", true);

						// Several controls take their Enabled, Checked, Visible or TabVisible
						// state from model flags, so enabling rules live in the model rather than
						// in this view.
						WindowsHelper.AddDataBinding(btnOtherInfo, _pmodel, "Enabled", "IsUDFInfoEnabled");
						WindowsHelper.AddDataBinding(this.chkFormApplicable, _pmodel, "Checked", "FormApplicabilityChecked");


						//Tab Pages
						this.flexCharges.SetDataBinding(_pmodel.GRTCharge, "");
						this.flexItems.SetDataBinding(this._pmodel.GRTItems, "");
						this.flexSummary.SetDataBinding(this._pmodel.GRTSummary, "");
						this.flexPackets.SetDataBinding(this._pmodel.GRTPackets, "");

						//Action Controls
						WindowsHelper.AddDataBinding(btnOK, _pmodel, "Enabled", "SaveEnabled");
						WindowsHelper.AddDataBinding(btnSelectReplenishmentSource, _pmodel, "Enabled", "ReplenishmentSourceSelectionEnabled");
						WindowsHelper.AddDataBinding(btnSelectCharges, _pmodel, "Enabled", "SaveEnabled");
						WindowsHelper.AddDataBinding(btnRemoveCharge, _pmodel, "Enabled", "SaveEnabled");
						WindowsHelper.AddDataBinding(this.tbpgGRTCharge, _pmodel, "TabVisible", "HeaderChargeTabVisible");
						WindowsHelper.AddDataBinding(btnSelectPacket, _pmodel, "Enabled", "SaveEnabled");
						WindowsHelper.AddDataBinding(btnRemovePacket, _pmodel, "Enabled", "SaveEnabled");
						WindowsHelper.AddDataBinding(btnSelectNumberingScheme, _pmodel, "Enabled", "DocNumberingLookupEnabled");
						WindowsHelper.AddDataBinding(this.chkFormApplicable, _pmodel, "Enabled", "FormApplicabilityEnabled");
						WindowsHelper.AddDataBinding(this.ultraGrpSummary, _pmodel, "Visible", "SummaryPanelVisible");

						// The host's caption follows the model's DisplayName through an ordinary
						// data binding.
						this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
				}
				#region Additional User Interface

				/// <summary>
				/// Skips row 0, the grid's header row, and bolds and tints every row whose IsTotal
				/// cell converts to 1. The IsTotal column must exist in the bound data, and a null
				/// cell converts to 0, so that row stays plain.
				/// </summary>
				private void HighlightTotals()
				{
						foreach (Row row in flexSummary.Rows)
						{
								if (row.Index > 0)
								{
										if (Convert.ToInt32(row["IsTotal"]) == 1)
										{
												row.StyleNew.BackColor = Color.LightCyan;
												row.StyleNew.Font = new Font(this.Font, FontStyle.Bold);
										}
								}

						}
				}
				#endregion
				#endregion

				#region Initialisation
				/// <summary>
				/// This view registers no regions or actions of its own, so these overrides are
				/// intentionally empty.
				/// </summary>
				protected override void Register_Regions()
				{
				}

				protected override void Unregister_Regions()
				{
				}

				protected override void Register_Actions()
				{
				}

				#endregion

				#region Event Handlers

				/// <summary>
				/// Escape goes through the Cancel button's click, so the key and the button share
				/// one close path.
				/// </summary>
				public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
				{
						if (e.KeyCode == Keys.Escape)
								btnCancel.PerformClick();
				}
				/// <summary>
				/// Removes this view from its host region. Any unsaved model changes are left for
				/// the host and the IsDirty check to deal with.
				/// </summary>
				private void cmdCancel_Click(object sender, System.EventArgs e)
				{
						HostRegion.RemoveView(RegisteredName, true);
				}

				/// <summary>
				/// Raised by the model when its bindable shape changes, so every binding is rebuilt
				/// against the current state.
				/// </summary>
				private void _pmodel_DataBindingChanged(object sender, EventArgs e)
				{
						this.SetDataBinding();
				}

				private void btnSelectNumberingScheme_Click(object sender, System.EventArgs e)
				{
						try
						{
								this._pmodel.LookupDocScheme();
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				/// <summary>
				/// Save returns false when validation fails, and the view stays as it is for
				/// correction. On success it returns to the first tab and focuses the date. Only an
				/// Edit session closes the view afterwards; a New session stays open on the saved
				/// document.
				/// </summary>
				private void btnOK_Click(object sender, System.EventArgs e)
				{
						try
						{
								bool ok = this._pmodel.Save();
								if (!ok)
										//Something failed validation - correction required.
										return;

								this.tabctlGRT.SelectedTab = tabctlGRT.TabPages[0];
								this.dtpDocDate.Focus();

								if (_action.Action == UserActions.Edit)
										HostRegion.RemoveView(RegisteredName);
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				private void btnPostInventory_Click(object sender, EventArgs e)
				{
						try
						{
								this._pmodel.Post(false);
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}


				private void btnSelectReason_Click(object sender, EventArgs e)
				{
						try
						{
								this._pmodel.LookupReason();
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				private void btnSelectCharges_Click(object sender, EventArgs e)
				{
						try
						{
								this._pmodel.LookupHeaderLevelCharge();
								// Gives the grid a current row once data rows exist. For example,
								// with one fixed row and three rows in total, Row goes from -1 to
								// 1, the first data row. A grid that already has a current row is
								// left alone.
								if (this.flexCharges.Rows.Count > this.flexCharges.Rows.Fixed && this.flexCharges.Row == -1)
										this.flexCharges.Row = this.flexCharges.Rows.Fixed;
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				private void btnSelectReplenishmentSource_Click(object sender, EventArgs e)
				{
						try
						{
								this._pmodel.LookupReplenishmentSource();
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				private void btnRemoveCharge_Click(object sender, EventArgs e)
				{
						try
						{
								this._pmodel.RemoveCharge();
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				/// <summary>
				/// Highlighting is applied after every refresh because the summary rows are
				/// regenerated from the model's data.
				/// </summary>
				private void flexSummary_AfterDataRefresh(object sender, ListChangedEventArgs e)
				{
						HighlightTotals();
				}

				private void btnSelectPacket_Click(object sender, EventArgs e)
				{
						try
						{
								this._pmodel.ShowPacketSelectionUI();
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				/// <summary>
				/// The model decides which packet to remove, since no row or selection from
				/// flexPackets is passed.
				/// </summary>
				private void btnRemovePacket_Click(object sender, EventArgs e)
				{
						try
						{
								this._pmodel.RemovePacket();
						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				private void btnOtherInfo_Click(object sender, EventArgs e)
				{
						try
						{
								_pmodel.ShowUDFInformation();

						}
						catch (Exception ex)
						{
								if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
										throw;
						}
				}

				private void label15_Click(object sender, EventArgs e)
				{

				}

				private void txtEWayBillNo_KeyPress(object sender, KeyPressEventArgs e)
				{
				}

				#endregion

				#region Component Designer generated code

				/// <summary>
				/// Builds the control tree. Three tab pages share one docking tab control, and the
				/// posting buttons sit outside it. validationProvider1 checks txtRemarks and
				/// dtpDocDate against the GoodReturnPresentation properties Remarks and DocDate,
				/// validating the date control's Value property. label16 and txtOutwardStockPoint
				/// are hidden and sit at the same position as the replenishment source row.
				/// </summary>
				private void InitializeComponent()
				{
						this.components = new System.ComponentModel.Container();
						Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
						Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
						this.label20 = new System.Windows.Forms.Label();
						this.txtReplSource = new System.Windows.Forms.TextBox();
						this.label17 = new System.Windows.Forms.Label();
						this.txtReason = new System.Windows.Forms.TextBox();
						this.label16 = new System.Windows.Forms.Label();
						this.txtOutwardStockPoint = new System.Windows.Forms.TextBox();
						this.txtDocNo = new System.Windows.Forms.TextBox();
						this.txtStatus = new System.Windows.Forms.TextBox();
						this.label6 = new System.Windows.Forms.Label();
						this.label2 = new System.Windows.Forms.Label();
						this.txtId = new System.Windows.Forms.TextBox();
						this.label1 = new System.Windows.Forms.Label();
						this.txtRemarks = new System.Windows.Forms.TextBox();
						this.label11 = new System.Windows.Forms.Label();
						this.label3 = new System.Windows.Forms.Label();
						this.btnPostInventory = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.tabctlGRT = new C1.Win.C1Command.C1DockingTab();
						this.tbpgGRTDocument = new C1.Win.C1Command.C1DockingTabPage();
						this.txtValidUpto = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
						this.label27 = new System.Windows.Forms.Label();
						this.txtGeneratedOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
						this.label26 = new System.Windows.Forms.Label();
						this.txtEWayBillNo = new System.Windows.Forms.TextBox();
						this.label24 = new System.Windows.Forms.Label();
						this.label23 = new System.Windows.Forms.Label();
						this.groupBox4 = new System.Windows.Forms.GroupBox();
						this.txtdocNumber = new System.Windows.Forms.TextBox();
						this.label22 = new System.Windows.Forms.Label();
						this.txtCntrpSitecode = new System.Windows.Forms.TextBox();
						this.groupBox6 = new System.Windows.Forms.GroupBox();
						this.txtPostedOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
						this.label28 = new System.Windows.Forms.Label();
						this.txtPostedBy = new System.Windows.Forms.TextBox();
						this.label25 = new System.Windows.Forms.Label();
						this.label19 = new System.Windows.Forms.Label();
						this.txtCntrpGSTIN = new System.Windows.Forms.TextBox();
						this.label21 = new System.Windows.Forms.Label();
						this.txtPriceList = new System.Windows.Forms.TextBox();
						this.txtOwnerSiteCode = new System.Windows.Forms.TextBox();
						this.label14 = new System.Windows.Forms.Label();
						this.label18 = new System.Windows.Forms.Label();
						this.txtReturnRateBasis = new System.Windows.Forms.TextBox();
						this.txtOwnerGSTIN = new System.Windows.Forms.TextBox();
						this.label9 = new System.Windows.Forms.Label();
						this.label15 = new System.Windows.Forms.Label();
						this.txtTradeGroup = new System.Windows.Forms.TextBox();
						this.label7 = new System.Windows.Forms.Label();
						this.chkFormApplicable = new System.Windows.Forms.CheckBox();
						this.label4 = new System.Windows.Forms.Label();
						this.groupBox3 = new System.Windows.Forms.GroupBox();
						this.label10 = new System.Windows.Forms.Label();
						this.groupBox2 = new System.Windows.Forms.GroupBox();
						this.label8 = new System.Windows.Forms.Label();
						this.groupBox1 = new System.Windows.Forms.GroupBox();
						this.ultraGrpSummary = new Infragistics.Win.Misc.UltraGroupBox();
						this.flexSummary = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
						this.btnSelectNumberingScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.btnSelectReason = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.btnSelectReplenishmentSource = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.dtpDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
						this.tbpgGRTItem = new C1.Win.C1Command.C1DockingTabPage();
						this.btnRemovePacket = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.btnSelectPacket = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.label5 = new System.Windows.Forms.Label();
						this.label13 = new System.Windows.Forms.Label();
						this.flexPackets = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
						this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
						this.tbpgGRTCharge = new C1.Win.C1Command.C1DockingTabPage();
						this.label12 = new System.Windows.Forms.Label();
						this.btnRemoveCharge = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.flexCharges = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
						this.btnSelectCharges = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
						this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
						this.btnOtherInfo = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
						((System.ComponentModel.ISupportInitialize)(this.tabctlGRT)).BeginInit();
						this.tabctlGRT.SuspendLayout();
						this.tbpgGRTDocument.SuspendLayout();
						((System.ComponentModel.ISupportInitialize)(this.txtValidUpto)).BeginInit();
						((System.ComponentModel.ISupportInitialize)(this.txtGeneratedOn)).BeginInit();
						this.groupBox6.SuspendLayout();
						((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).BeginInit();
						((System.ComponentModel.ISupportInitialize)(this.ultraGrpSummary)).BeginInit();
						this.ultraGrpSummary.SuspendLayout();
						((System.ComponentModel.ISupportInitialize)(this.flexSummary)).BeginInit();
						((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).BeginInit();
						this.tbpgGRTItem.SuspendLayout();
						((System.ComponentModel.ISupportInitialize)(this.flexPackets)).BeginInit();
						((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
						this.tbpgGRTCharge.SuspendLayout();
						((System.ComponentModel.ISupportInitialize)(this.flexCharges)).BeginInit();
						((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
						this.SuspendLayout();
						// 
						// label20
						// 
						this.label20.AutoSize = true;
						this.label20.Location = new System.Drawing.Point(18, 151);
						this.label20.Name = "label20";
						this.label20.Size = new System.Drawing.Size(115, 13);
						this.label20.TabIndex = 149;
						this.label20.Text = "Replenishment source:";
						// 
						// txtReplSource
						// 
						this.txtReplSource.BackColor = System.Drawing.Color.White;
						this.txtReplSource.Enabled = false;
						this.txtReplSource.Location = new System.Drawing.Point(141, 147);
						this.txtReplSource.Name = "txtReplSource";
						this.txtReplSource.Size = new System.Drawing.Size(300, 20);
						this.txtReplSource.TabIndex = 7;
						this.txtReplSource.TabStop = false;
						// 
						// label17
						// 
						this.label17.AutoSize = true;
						this.label17.Location = new System.Drawing.Point(18, 273);
						this.label17.Name = "label17";
						this.label17.Size = new System.Drawing.Size(47, 13);
						this.label17.TabIndex = 148;
						this.label17.Text = "Reason:";
						// 
						// txtReason
						// 
						this.txtReason.BackColor = System.Drawing.Color.White;
						this.txtReason.Enabled = false;
						this.txtReason.Location = new System.Drawing.Point(141, 269);
						this.txtReason.Name = "txtReason";
						this.txtReason.Size = new System.Drawing.Size(325, 20);
						this.txtReason.TabIndex = 9;
						this.txtReason.TabStop = false;
						// 
						// label16
						// 
						this.label16.AutoSize = true;
						this.label16.Location = new System.Drawing.Point(18, 151);
						this.label16.Name = "label16";
						this.label16.Size = new System.Drawing.Size(97, 13);
						this.label16.TabIndex = 147;
						this.label16.Text = "Return stock point:";
						this.label16.Visible = false;
						// 
						// txtOutwardStockPoint
						// 
						this.txtOutwardStockPoint.BackColor = System.Drawing.Color.White;
						this.txtOutwardStockPoint.Enabled = false;
						this.txtOutwardStockPoint.Location = new System.Drawing.Point(141, 148);
						this.txtOutwardStockPoint.Name = "txtOutwardStockPoint";
						this.txtOutwardStockPoint.Size = new System.Drawing.Size(325, 20);
						this.txtOutwardStockPoint.TabIndex = 4;
						this.txtOutwardStockPoint.TabStop = false;
						this.txtOutwardStockPoint.Visible = false;
						// 
						// txtDocNo
						// 
						this.txtDocNo.BackColor = System.Drawing.Color.White;
						this.txtDocNo.Enabled = false;
						this.txtDocNo.Location = new System.Drawing.Point(149, 43);
						this.txtDocNo.Name = "txtDocNo";
						this.txtDocNo.Size = new System.Drawing.Size(317, 20);
						this.txtDocNo.TabIndex = 1;
						this.txtDocNo.TabStop = false;
						// 
						// txtStatus
						// 
						this.txtStatus.BackColor = System.Drawing.Color.White;
						this.txtStatus.Enabled = false;
						this.txtStatus.Location = new System.Drawing.Point(373, 17);
						this.txtStatus.Name = "txtStatus";
						this.txtStatus.Size = new System.Drawing.Size(93, 20);
						this.txtStatus.TabIndex = 3;
						this.txtStatus.TabStop = false;
						// 
						// label6
						// 
						this.label6.AutoSize = true;
						this.label6.Location = new System.Drawing.Point(329, 21);
						this.label6.Name = "label6";
						this.label6.Size = new System.Drawing.Size(40, 13);
						this.label6.TabIndex = 146;
						this.label6.Text = "Status:";
						// 
						// label2
						// 
						this.label2.AutoSize = true;
						this.label2.Location = new System.Drawing.Point(18, 47);
						this.label2.Name = "label2";
						this.label2.Size = new System.Drawing.Size(97, 13);
						this.label2.TabIndex = 145;
						this.label2.Text = "Document number:";
						// 
						// txtId
						// 
						this.txtId.BackColor = System.Drawing.Color.White;
						this.txtId.Enabled = false;
						this.txtId.Location = new System.Drawing.Point(149, 18);
						this.txtId.Name = "txtId";
						this.txtId.Size = new System.Drawing.Size(119, 20);
						this.txtId.TabIndex = 0;
						this.txtId.TabStop = false;
						// 
						// label1
						// 
						this.label1.AutoSize = true;
						this.label1.Location = new System.Drawing.Point(18, 21);
						this.label1.Name = "label1";
						this.label1.Size = new System.Drawing.Size(21, 13);
						this.label1.TabIndex = 130;
						this.label1.Text = "ID:";
						// 
						// txtRemarks
						// 
						this.txtRemarks.Location = new System.Drawing.Point(18, 469);
						this.txtRemarks.Multiline = true;
						this.txtRemarks.Name = "txtRemarks";
						this.validationProvider1.SetPerformValidation(this.txtRemarks, true);
						this.txtRemarks.Size = new System.Drawing.Size(561, 50);
						this.validationProvider1.SetSourcePropertyName(this.txtRemarks, "Remarks");
						this.txtRemarks.TabIndex = 10;
						// 
						// label11
						// 
						this.label11.AutoSize = true;
						this.label11.Location = new System.Drawing.Point(18, 451);
						this.label11.Name = "label11";
						this.label11.Size = new System.Drawing.Size(52, 13);
						this.label11.TabIndex = 141;
						this.label11.Text = "Remarks:";
						// 
						// label3
						// 
						this.label3.AutoSize = true;
						this.label3.Location = new System.Drawing.Point(18, 99);
						this.label3.Name = "label3";
						this.label3.Size = new System.Drawing.Size(83, 13);
						this.label3.TabIndex = 133;
						this.label3.Text = "Document date:";
						// 
						// btnPostInventory
						// 
						this.btnPostInventory.Location = new System.Drawing.Point(7, 573);
						this.btnPostInventory.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
						this.btnPostInventory.Name = "btnPostInventory";
						this.btnPostInventory.Size = new System.Drawing.Size(100, 30);
						this.btnPostInventory.TabIndex = 3;
						this.btnPostInventory.Text = "&Post Inventory";
						this.btnPostInventory.UseVisualStyleBackColor = false;
						this.btnPostInventory.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnPostInventory.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnPostInventory.Click += new System.EventHandler(this.btnPostInventory_Click);
						// 
						// tabctlGRT
						// 
						this.tabctlGRT.Controls.Add(this.tbpgGRTDocument);
						this.tabctlGRT.Controls.Add(this.tbpgGRTItem);
						this.tabctlGRT.Controls.Add(this.tbpgGRTCharge);
						this.tabctlGRT.Location = new System.Drawing.Point(8, 7);
						this.tabctlGRT.Name = "tabctlGRT";
						this.tabctlGRT.Size = new System.Drawing.Size(970, 553);
						this.tabctlGRT.TabIndex = 0;
						this.tabctlGRT.TabsSpacing = 0;
						this.tabctlGRT.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
						this.tabctlGRT.VisualStyle = C1.Win.C1Command.VisualStyle.System;
						this.tabctlGRT.VisualStyleBase = C1.Win.C1Command.VisualStyle.System;
						// 
						// tbpgGRTDocument
						// 
						this.tbpgGRTDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
												| System.Windows.Forms.AnchorStyles.Left)
												| System.Windows.Forms.AnchorStyles.Right)));
						this.tbpgGRTDocument.BackColor = System.Drawing.Color.Linen;
						this.tbpgGRTDocument.Controls.Add(this.txtValidUpto);
						this.tbpgGRTDocument.Controls.Add(this.label27);
						this.tbpgGRTDocument.Controls.Add(this.txtGeneratedOn);
						this.tbpgGRTDocument.Controls.Add(this.label26);
						this.tbpgGRTDocument.Controls.Add(this.txtEWayBillNo);
						this.tbpgGRTDocument.Controls.Add(this.label24);
						this.tbpgGRTDocument.Controls.Add(this.label23);
						this.tbpgGRTDocument.Controls.Add(this.groupBox4);
						this.tbpgGRTDocument.Controls.Add(this.label16);
						this.tbpgGRTDocument.Controls.Add(this.btnOtherInfo);
						this.tbpgGRTDocument.Controls.Add(this.txtdocNumber);
						this.tbpgGRTDocument.Controls.Add(this.label22);
						this.tbpgGRTDocument.Controls.Add(this.txtCntrpSitecode);
						this.tbpgGRTDocument.Controls.Add(this.groupBox6);
						this.tbpgGRTDocument.Controls.Add(this.label19);
						this.tbpgGRTDocument.Controls.Add(this.txtCntrpGSTIN);
						this.tbpgGRTDocument.Controls.Add(this.label21);
						this.tbpgGRTDocument.Controls.Add(this.txtPriceList);
						this.tbpgGRTDocument.Controls.Add(this.txtOwnerSiteCode);
						this.tbpgGRTDocument.Controls.Add(this.label14);
						this.tbpgGRTDocument.Controls.Add(this.label18);
						this.tbpgGRTDocument.Controls.Add(this.txtReturnRateBasis);
						this.tbpgGRTDocument.Controls.Add(this.txtOwnerGSTIN);
						this.tbpgGRTDocument.Controls.Add(this.label9);
						this.tbpgGRTDocument.Controls.Add(this.label15);
						this.tbpgGRTDocument.Controls.Add(this.txtTradeGroup);
						this.tbpgGRTDocument.Controls.Add(this.label7);
						this.tbpgGRTDocument.Controls.Add(this.chkFormApplicable);
						this.tbpgGRTDocument.Controls.Add(this.label4);
						this.tbpgGRTDocument.Controls.Add(this.groupBox3);
						this.tbpgGRTDocument.Controls.Add(this.label10);
						this.tbpgGRTDocument.Controls.Add(this.groupBox2);
						this.tbpgGRTDocument.Controls.Add(this.label8);
						this.tbpgGRTDocument.Controls.Add(this.groupBox1);
						this.tbpgGRTDocument.Controls.Add(this.ultraGrpSummary);
						this.tbpgGRTDocument.Controls.Add(this.btnSelectNumberingScheme);
						this.tbpgGRTDocument.Controls.Add(this.btnSelectReason);
						this.tbpgGRTDocument.Controls.Add(this.btnSelectReplenishmentSource);
						this.tbpgGRTDocument.Controls.Add(this.dtpDocDate);
						this.tbpgGRTDocument.Controls.Add(this.txtId);
						this.tbpgGRTDocument.Controls.Add(this.label1);
						this.tbpgGRTDocument.Controls.Add(this.txtDocNo);
						this.tbpgGRTDocument.Controls.Add(this.label2);
						this.tbpgGRTDocument.Controls.Add(this.txtStatus);
						this.tbpgGRTDocument.Controls.Add(this.txtRemarks);
						this.tbpgGRTDocument.Controls.Add(this.label11);
						this.tbpgGRTDocument.Controls.Add(this.label3);
						this.tbpgGRTDocument.Controls.Add(this.label6);
						this.tbpgGRTDocument.Controls.Add(this.txtReason);
						this.tbpgGRTDocument.Controls.Add(this.label17);
						this.tbpgGRTDocument.Controls.Add(this.txtReplSource);
						this.tbpgGRTDocument.Controls.Add(this.label20);
						this.tbpgGRTDocument.Controls.Add(this.txtOutwardStockPoint);
						this.tbpgGRTDocument.Location = new System.Drawing.Point(2, 25);
						this.tbpgGRTDocument.Name = "tbpgGRTDocument";
						this.tbpgGRTDocument.Padding = new System.Windows.Forms.Padding(15);
						this.tbpgGRTDocument.Size = new System.Drawing.Size(964, 524);
						this.tbpgGRTDocument.TabIndex = 0;
						this.tbpgGRTDocument.Text = "Document";
						// 
						// txtValidUpto
						// 
						this.txtValidUpto.Calendar.DayNameLength = 1;
						this.txtValidUpto.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.System;
						this.txtValidUpto.ErrorInfo.ShowErrorMessage = false;
						this.txtValidUpto.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
						this.txtValidUpto.Location = new System.Drawing.Point(352, 435);
						this.txtValidUpto.Name = "txtValidUpto";
						this.txtValidUpto.Size = new System.Drawing.Size(114, 20);
						this.txtValidUpto.TabIndex = 9;
						this.txtValidUpto.Tag = null;
						this.txtValidUpto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
						this.txtValidUpto.Value = new System.DateTime(2018, 3, 27, 10, 16, 50, 0);
						this.txtValidUpto.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
						this.txtValidUpto.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
						// 
						// label27
						// 
						this.label27.AutoSize = true;
						this.label27.Location = new System.Drawing.Point(276, 438);
						this.label27.Name = "label27";
						this.label27.Size = new System.Drawing.Size(59, 13);
						this.label27.TabIndex = 216;
						this.label27.Text = "Valid Upto:";
						// 
						// txtGeneratedOn
						// 
						this.txtGeneratedOn.Calendar.DayNameLength = 1;
						this.txtGeneratedOn.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.System;
						this.txtGeneratedOn.ErrorInfo.ShowErrorMessage = false;
						this.txtGeneratedOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
						this.txtGeneratedOn.Location = new System.Drawing.Point(352, 409);
						this.txtGeneratedOn.Name = "txtGeneratedOn";
						this.txtGeneratedOn.Size = new System.Drawing.Size(114, 20);
						this.txtGeneratedOn.TabIndex = 8;
						this.txtGeneratedOn.Tag = null;
						this.txtGeneratedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
						this.txtGeneratedOn.Value = new System.DateTime(2018, 3, 27, 10, 16, 41, 0);
						this.txtGeneratedOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
						this.txtGeneratedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
						// 
						// label26
						// 
						this.label26.AutoSize = true;
						this.label26.Location = new System.Drawing.Point(276, 414);
						this.label26.Name = "label26";
						this.label26.Size = new System.Drawing.Size(77, 13);
						this.label26.TabIndex = 214;
						this.label26.Text = "Generated On:";
						// 
						// txtEWayBillNo
						// 
						this.txtEWayBillNo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
						this.txtEWayBillNo.Location = new System.Drawing.Point(142, 410);
						this.txtEWayBillNo.MaxLength = 25;
						this.txtEWayBillNo.Name = "txtEWayBillNo";
						this.txtEWayBillNo.Size = new System.Drawing.Size(126, 20);
						this.txtEWayBillNo.TabIndex = 7;
						// 
						// label24
						// 
						this.label24.AutoSize = true;
						this.label24.Location = new System.Drawing.Point(18, 414);
						this.label24.Name = "label24";
						this.label24.Size = new System.Drawing.Size(75, 13);
						this.label24.TabIndex = 212;
						this.label24.Text = "E-Way Bill No:";
						// 
						// label23
						// 
						this.label23.AutoSize = true;
						this.label23.Location = new System.Drawing.Point(18, 389);
						this.label23.Name = "label23";
						this.label23.Size = new System.Drawing.Size(96, 13);
						this.label23.TabIndex = 210;
						this.label23.Text = "E-Way Bill Details :";
						// 
						// groupBox4
						// 
						this.groupBox4.Location = new System.Drawing.Point(109, 396);
						this.groupBox4.Name = "groupBox4";
						this.groupBox4.Size = new System.Drawing.Size(456, 4);
						this.groupBox4.TabIndex = 211;
						this.groupBox4.TabStop = false;
						// 
						// txtdocNumber
						// 
						this.txtdocNumber.BackColor = System.Drawing.Color.White;
						this.txtdocNumber.Enabled = false;
						this.txtdocNumber.Location = new System.Drawing.Point(149, 70);
						this.txtdocNumber.Name = "txtdocNumber";
						this.txtdocNumber.ReadOnly = true;
						this.txtdocNumber.Size = new System.Drawing.Size(317, 20);
						this.txtdocNumber.TabIndex = 208;
						this.txtdocNumber.TabStop = false;
						// 
						// label22
						// 
						this.label22.AutoSize = true;
						this.label22.Location = new System.Drawing.Point(20, 73);
						this.label22.Name = "label22";
						this.label22.Size = new System.Drawing.Size(122, 13);
						this.label22.TabIndex = 209;
						this.label22.Text = "GST Document number:";
						// 
						// txtCntrpSitecode
						// 
						this.txtCntrpSitecode.BackColor = System.Drawing.Color.White;
						this.txtCntrpSitecode.Enabled = false;
						this.txtCntrpSitecode.Location = new System.Drawing.Point(379, 353);
						this.txtCntrpSitecode.Name = "txtCntrpSitecode";
						this.txtCntrpSitecode.Size = new System.Drawing.Size(87, 20);
						this.txtCntrpSitecode.TabIndex = 156;
						this.txtCntrpSitecode.TabStop = false;
						// 
						// groupBox6
						// 
						this.groupBox6.Controls.Add(this.txtPostedOn);
						this.groupBox6.Controls.Add(this.label28);
						this.groupBox6.Controls.Add(this.txtPostedBy);
						this.groupBox6.Controls.Add(this.label25);
						this.groupBox6.Location = new System.Drawing.Point(607, 384);
						this.groupBox6.Name = "groupBox6";
						this.groupBox6.Size = new System.Drawing.Size(341, 82);
						this.groupBox6.TabIndex = 207;
						this.groupBox6.TabStop = false;
						this.groupBox6.Text = "Posting Details";
						// 
						// txtPostedOn
						// 
						this.txtPostedOn.Calendar.DayNameLength = 1;
						this.txtPostedOn.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.System;
						this.txtPostedOn.Enabled = false;
						this.txtPostedOn.ErrorInfo.ShowErrorMessage = false;
						this.txtPostedOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
						this.txtPostedOn.Location = new System.Drawing.Point(129, 19);
						this.txtPostedOn.Name = "txtPostedOn";
						this.txtPostedOn.Size = new System.Drawing.Size(206, 20);
						this.txtPostedOn.TabIndex = 8;
						this.txtPostedOn.TabStop = false;
						this.txtPostedOn.Tag = null;
						this.txtPostedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
						this.txtPostedOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
						this.txtPostedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
						// 
						// label28
						// 
						this.label28.AutoSize = true;
						this.label28.Location = new System.Drawing.Point(7, 48);
						this.label28.Name = "label28";
						this.label28.Size = new System.Drawing.Size(57, 13);
						this.label28.TabIndex = 6;
						this.label28.Text = "Posted by:";
						// 
						// txtPostedBy
						// 
						this.txtPostedBy.BackColor = System.Drawing.Color.White;
						this.txtPostedBy.Enabled = false;
						this.txtPostedBy.Location = new System.Drawing.Point(129, 45);
						this.txtPostedBy.Name = "txtPostedBy";
						this.txtPostedBy.Size = new System.Drawing.Size(206, 20);
						this.txtPostedBy.TabIndex = 9;
						this.txtPostedBy.TabStop = false;
						// 
						// label25
						// 
						this.label25.AutoSize = true;
						this.label25.Location = new System.Drawing.Point(6, 22);
						this.label25.Name = "label25";
						this.label25.Size = new System.Drawing.Size(58, 13);
						this.label25.TabIndex = 17;
						this.label25.Text = "Posted on:";
						// 
						// label19
						// 
						this.label19.AutoSize = true;
						this.label19.Location = new System.Drawing.Point(315, 356);
						this.label19.Name = "label19";
						this.label19.Size = new System.Drawing.Size(62, 13);
						this.label19.TabIndex = 157;
						this.label19.Text = "State code:";
						// 
						// txtCntrpGSTIN
						// 
						this.txtCntrpGSTIN.BackColor = System.Drawing.Color.White;
						this.txtCntrpGSTIN.Enabled = false;
						this.txtCntrpGSTIN.Location = new System.Drawing.Point(142, 353);
						this.txtCntrpGSTIN.Name = "txtCntrpGSTIN";
						this.txtCntrpGSTIN.Size = new System.Drawing.Size(126, 20);
						this.txtCntrpGSTIN.TabIndex = 154;
						this.txtCntrpGSTIN.TabStop = false;
						// 
						// label21
						// 
						this.label21.AutoSize = true;
						this.label21.Location = new System.Drawing.Point(18, 356);
						this.label21.Name = "label21";
						this.label21.Size = new System.Drawing.Size(109, 13);
						this.label21.TabIndex = 155;
						this.label21.Text = "Counter party GSTIN:";
						// 
						// txtPriceList
						// 
						this.txtPriceList.BackColor = System.Drawing.Color.White;
						this.txtPriceList.Enabled = false;
						this.txtPriceList.Location = new System.Drawing.Point(332, 173);
						this.txtPriceList.Name = "txtPriceList";
						this.txtPriceList.ReadOnly = true;
						this.txtPriceList.Size = new System.Drawing.Size(134, 20);
						this.txtPriceList.TabIndex = 204;
						this.txtPriceList.TabStop = false;
						// 
						// txtOwnerSiteCode
						// 
						this.txtOwnerSiteCode.BackColor = System.Drawing.Color.White;
						this.txtOwnerSiteCode.Enabled = false;
						this.txtOwnerSiteCode.Location = new System.Drawing.Point(379, 327);
						this.txtOwnerSiteCode.Name = "txtOwnerSiteCode";
						this.txtOwnerSiteCode.Size = new System.Drawing.Size(87, 20);
						this.txtOwnerSiteCode.TabIndex = 152;
						this.txtOwnerSiteCode.TabStop = false;
						// 
						// label14
						// 
						this.label14.AutoSize = true;
						this.label14.Location = new System.Drawing.Point(275, 177);
						this.label14.Name = "label14";
						this.label14.Size = new System.Drawing.Size(53, 13);
						this.label14.TabIndex = 203;
						this.label14.Text = "Price List:";
						// 
						// label18
						// 
						this.label18.AutoSize = true;
						this.label18.Location = new System.Drawing.Point(315, 330);
						this.label18.Name = "label18";
						this.label18.Size = new System.Drawing.Size(62, 13);
						this.label18.TabIndex = 153;
						this.label18.Text = "State code:";
						// 
						// txtReturnRateBasis
						// 
						this.txtReturnRateBasis.BackColor = System.Drawing.Color.White;
						this.txtReturnRateBasis.Enabled = false;
						this.txtReturnRateBasis.Location = new System.Drawing.Point(141, 173);
						this.txtReturnRateBasis.Name = "txtReturnRateBasis";
						this.txtReturnRateBasis.ReadOnly = true;
						this.txtReturnRateBasis.Size = new System.Drawing.Size(127, 20);
						this.txtReturnRateBasis.TabIndex = 202;
						this.txtReturnRateBasis.TabStop = false;
						// 
						// txtOwnerGSTIN
						// 
						this.txtOwnerGSTIN.BackColor = System.Drawing.Color.White;
						this.txtOwnerGSTIN.Enabled = false;
						this.txtOwnerGSTIN.Location = new System.Drawing.Point(142, 327);
						this.txtOwnerGSTIN.Name = "txtOwnerGSTIN";
						this.txtOwnerGSTIN.Size = new System.Drawing.Size(126, 20);
						this.txtOwnerGSTIN.TabIndex = 150;
						this.txtOwnerGSTIN.TabStop = false;
						// 
						// label9
						// 
						this.label9.AutoSize = true;
						this.label9.Location = new System.Drawing.Point(19, 177);
						this.label9.Name = "label9";
						this.label9.Size = new System.Drawing.Size(96, 13);
						this.label9.TabIndex = 201;
						this.label9.Text = "Return Rate Basis:";
						// 
						// label15
						// 
						this.label15.AutoSize = true;
						this.label15.Location = new System.Drawing.Point(18, 331);
						this.label15.Name = "label15";
						this.label15.Size = new System.Drawing.Size(114, 13);
						this.label15.TabIndex = 151;
						this.label15.Text = "Document site GSTIN:";
						this.label15.Click += new System.EventHandler(this.label15_Click);
						// 
						// txtTradeGroup
						// 
						this.txtTradeGroup.BackColor = System.Drawing.Color.White;
						this.txtTradeGroup.Enabled = false;
						this.txtTradeGroup.Location = new System.Drawing.Point(141, 244);
						this.txtTradeGroup.Name = "txtTradeGroup";
						this.txtTradeGroup.Size = new System.Drawing.Size(325, 20);
						this.txtTradeGroup.TabIndex = 199;
						this.txtTradeGroup.TabStop = false;
						// 
						// label7
						// 
						this.label7.AutoSize = true;
						this.label7.Location = new System.Drawing.Point(18, 247);
						this.label7.Name = "label7";
						this.label7.Size = new System.Drawing.Size(70, 13);
						this.label7.TabIndex = 200;
						this.label7.Text = "Trade Group:";
						// 
						// chkFormApplicable
						// 
						this.chkFormApplicable.AutoSize = true;
						this.chkFormApplicable.Location = new System.Drawing.Point(143, 224);
						this.chkFormApplicable.Name = "chkFormApplicable";
						this.chkFormApplicable.Size = new System.Drawing.Size(101, 17);
						this.chkFormApplicable.TabIndex = 198;
						this.chkFormApplicable.Text = "Form Applicable";
						this.chkFormApplicable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
						this.chkFormApplicable.UseVisualStyleBackColor = true;
						// 
						// label4
						// 
						this.label4.AutoSize = true;
						this.label4.Location = new System.Drawing.Point(18, 306);
						this.label4.Name = "label4";
						this.label4.Size = new System.Drawing.Size(148, 13);
						this.label4.TabIndex = 196;
						this.label4.Text = "Goods && Service Tax Details :";
						// 
						// groupBox3
						// 
						this.groupBox3.Location = new System.Drawing.Point(108, 313);
						this.groupBox3.Name = "groupBox3";
						this.groupBox3.Size = new System.Drawing.Size(457, 4);
						this.groupBox3.TabIndex = 197;
						this.groupBox3.TabStop = false;
						// 
						// label10
						// 
						this.label10.AutoSize = true;
						this.label10.Location = new System.Drawing.Point(18, 210);
						this.label10.Name = "label10";
						this.label10.Size = new System.Drawing.Size(41, 13);
						this.label10.TabIndex = 194;
						this.label10.Text = "Others:";
						// 
						// groupBox2
						// 
						this.groupBox2.Location = new System.Drawing.Point(60, 215);
						this.groupBox2.Name = "groupBox2";
						this.groupBox2.Size = new System.Drawing.Size(505, 4);
						this.groupBox2.TabIndex = 195;
						this.groupBox2.TabStop = false;
						// 
						// label8
						// 
						this.label8.AutoSize = true;
						this.label8.Location = new System.Drawing.Point(18, 127);
						this.label8.Name = "label8";
						this.label8.Size = new System.Drawing.Size(56, 13);
						this.label8.TabIndex = 192;
						this.label8.Text = "Locations:";
						// 
						// groupBox1
						// 
						this.groupBox1.Location = new System.Drawing.Point(75, 132);
						this.groupBox1.Name = "groupBox1";
						this.groupBox1.Size = new System.Drawing.Size(490, 4);
						this.groupBox1.TabIndex = 193;
						this.groupBox1.TabStop = false;
						// 
						// ultraGrpSummary
						// 
						appearance1.BackColor = System.Drawing.Color.Linen;
						appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
						appearance1.BorderColor = System.Drawing.Color.DarkGray;
						this.ultraGrpSummary.ContentAreaAppearance = appearance1;
						this.ultraGrpSummary.Controls.Add(this.flexSummary);
						appearance2.BackColor = System.Drawing.Color.Cyan;
						appearance2.BackColor2 = System.Drawing.Color.White;
						appearance2.FontData.Name = "Tahoma";
						this.ultraGrpSummary.HeaderAppearance = appearance2;
						this.ultraGrpSummary.Location = new System.Drawing.Point(607, 19);
						this.ultraGrpSummary.Name = "ultraGrpSummary";
						this.ultraGrpSummary.Size = new System.Drawing.Size(343, 347);
						this.ultraGrpSummary.TabIndex = 20;
						this.ultraGrpSummary.Text = "Summary:";
						this.ultraGrpSummary.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
						// 
						// flexSummary
						// 
						this.flexSummary.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
						this.flexSummary.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
						this.flexSummary.ColumnInfo = "10,1,0,0,0,95,Columns:";
						this.flexSummary.Dock = System.Windows.Forms.DockStyle.Fill;
						this.flexSummary.DoubleClickActionButton = null;
						this.flexSummary.Location = new System.Drawing.Point(2, 19);
						this.flexSummary.Margin = new System.Windows.Forms.Padding(0);
						this.flexSummary.Name = "flexSummary";
						this.flexSummary.Rows.DefaultSize = 19;
						this.flexSummary.Size = new System.Drawing.Size(339, 326);
						this.flexSummary.TabIndex = 0;
						// 
						// btnSelectNumberingScheme
						// 
						this.btnSelectNumberingScheme.Location = new System.Drawing.Point(472, 42);
						this.btnSelectNumberingScheme.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
						this.btnSelectNumberingScheme.Name = "btnSelectNumberingScheme";
						this.btnSelectNumberingScheme.Size = new System.Drawing.Size(100, 23);
						this.btnSelectNumberingScheme.TabIndex = 1;
						this.btnSelectNumberingScheme.Text = "Select Sc&heme";
						this.btnSelectNumberingScheme.UseVisualStyleBackColor = true;
						this.btnSelectNumberingScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnSelectNumberingScheme.Click += new System.EventHandler(this.btnSelectNumberingScheme_Click);
						// 
						// btnSelectReason
						// 
						this.btnSelectReason.Location = new System.Drawing.Point(472, 268);
						this.btnSelectReason.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
						this.btnSelectReason.Name = "btnSelectReason";
						this.btnSelectReason.Size = new System.Drawing.Size(23, 23);
						this.btnSelectReason.TabIndex = 6;
						this.btnSelectReason.Text = "...";
						this.btnSelectReason.UseVisualStyleBackColor = true;
						this.btnSelectReason.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnSelectReason.Click += new System.EventHandler(this.btnSelectReason_Click);
						// 
						// btnSelectReplenishmentSource
						// 
						this.btnSelectReplenishmentSource.Location = new System.Drawing.Point(447, 146);
						this.btnSelectReplenishmentSource.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
						this.btnSelectReplenishmentSource.Name = "btnSelectReplenishmentSource";
						this.btnSelectReplenishmentSource.Size = new System.Drawing.Size(23, 23);
						this.btnSelectReplenishmentSource.TabIndex = 5;
						this.btnSelectReplenishmentSource.Text = "...";
						this.btnSelectReplenishmentSource.UseVisualStyleBackColor = true;
						this.btnSelectReplenishmentSource.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnSelectReplenishmentSource.Click += new System.EventHandler(this.btnSelectReplenishmentSource_Click);
						// 
						// dtpDocDate
						// 
						this.dtpDocDate.Calendar.DayNameLength = 1;
						this.dtpDocDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.System;
						this.dtpDocDate.ErrorInfo.ShowErrorMessage = false;
						this.dtpDocDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
						this.dtpDocDate.Location = new System.Drawing.Point(149, 96);
						this.dtpDocDate.Name = "dtpDocDate";
						this.validationProvider1.SetPerformValidation(this.dtpDocDate, true);
						this.dtpDocDate.Size = new System.Drawing.Size(150, 20);
						this.validationProvider1.SetSourcePropertyName(this.dtpDocDate, "DocDate");
						this.dtpDocDate.TabIndex = 2;
						this.dtpDocDate.Tag = null;
						this.dtpDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
						this.validationProvider1.SetValidatedProperty(this.dtpDocDate, "Value");
						this.dtpDocDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
						this.dtpDocDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
						// 
						// tbpgGRTItem
						// 
						this.tbpgGRTItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
												| System.Windows.Forms.AnchorStyles.Left)
												| System.Windows.Forms.AnchorStyles.Right)));
						this.tbpgGRTItem.BackColor = System.Drawing.Color.Linen;
						this.tbpgGRTItem.Controls.Add(this.btnRemovePacket);
						this.tbpgGRTItem.Controls.Add(this.btnSelectPacket);
						this.tbpgGRTItem.Controls.Add(this.label5);
						this.tbpgGRTItem.Controls.Add(this.label13);
						this.tbpgGRTItem.Controls.Add(this.flexPackets);
						this.tbpgGRTItem.Controls.Add(this.flexItems);
						this.tbpgGRTItem.Location = new System.Drawing.Point(2, 25);
						this.tbpgGRTItem.Name = "tbpgGRTItem";
						this.tbpgGRTItem.Padding = new System.Windows.Forms.Padding(15);
						this.tbpgGRTItem.Size = new System.Drawing.Size(964, 524);
						this.tbpgGRTItem.TabBackColor = System.Drawing.Color.Linen;
						this.tbpgGRTItem.TabBackColorSelected = System.Drawing.Color.Linen;
						this.tbpgGRTItem.TabIndex = 0;
						this.tbpgGRTItem.Text = "Return Items";
						// 
						// btnRemovePacket
						// 
						this.btnRemovePacket.Location = new System.Drawing.Point(125, 463);
						this.btnRemovePacket.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
						this.btnRemovePacket.Name = "btnRemovePacket";
						this.btnRemovePacket.Size = new System.Drawing.Size(101, 23);
						this.btnRemovePacket.TabIndex = 3;
						this.btnRemovePacket.Text = "&Remove Packet";
						this.btnRemovePacket.UseVisualStyleBackColor = true;
						this.btnRemovePacket.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnRemovePacket.Click += new System.EventHandler(this.btnRemovePacket_Click);
						// 
						// btnSelectPacket
						// 
						this.btnSelectPacket.Location = new System.Drawing.Point(18, 463);
						this.btnSelectPacket.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
						this.btnSelectPacket.Name = "btnSelectPacket";
						this.btnSelectPacket.Size = new System.Drawing.Size(101, 23);
						this.btnSelectPacket.TabIndex = 2;
						this.btnSelectPacket.Text = "Select &Packet";
						this.btnSelectPacket.UseVisualStyleBackColor = true;
						this.btnSelectPacket.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnSelectPacket.Click += new System.EventHandler(this.btnSelectPacket_Click);
						// 
						// label5
						// 
						this.label5.AutoSize = true;
						this.label5.Location = new System.Drawing.Point(336, 15);
						this.label5.Name = "label5";
						this.label5.Size = new System.Drawing.Size(35, 13);
						this.label5.TabIndex = 61;
						this.label5.Text = "Items:";
						// 
						// label13
						// 
						this.label13.AutoSize = true;
						this.label13.Location = new System.Drawing.Point(15, 15);
						this.label13.Name = "label13";
						this.label13.Size = new System.Drawing.Size(49, 13);
						this.label13.TabIndex = 0;
						this.label13.Text = "Packets:";
						// 
						// flexPackets
						// 
						this.flexPackets.AllowFiltering = true;
						this.flexPackets.ColumnInfo = "10,1,0,0,0,95,Columns:0{Width:1;}\t";
						this.flexPackets.DoubleClickActionButton = null;
						this.flexPackets.Location = new System.Drawing.Point(18, 31);
						this.flexPackets.Name = "flexPackets";
						this.flexPackets.Rows.DefaultSize = 19;
						this.flexPackets.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
						this.flexPackets.Size = new System.Drawing.Size(315, 424);
						this.flexPackets.TabIndex = 1;
						// 
						// flexItems
						// 
						this.flexItems.ColumnInfo = "10,1,0,0,0,95,Columns:";
						this.flexItems.DoubleClickActionButton = null;
						this.flexItems.Location = new System.Drawing.Point(339, 31);
						this.flexItems.Name = "flexItems";
						this.flexItems.Rows.DefaultSize = 19;
						this.flexItems.Size = new System.Drawing.Size(611, 424);
						this.flexItems.TabIndex = 4;
						// 
						// tbpgGRTCharge
						// 
						this.tbpgGRTCharge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
												| System.Windows.Forms.AnchorStyles.Left)
												| System.Windows.Forms.AnchorStyles.Right)));
						this.tbpgGRTCharge.BackColor = System.Drawing.Color.Linen;
						this.tbpgGRTCharge.Controls.Add(this.label12);
						this.tbpgGRTCharge.Controls.Add(this.btnRemoveCharge);
						this.tbpgGRTCharge.Controls.Add(this.flexCharges);
						this.tbpgGRTCharge.Controls.Add(this.btnSelectCharges);
						this.tbpgGRTCharge.Location = new System.Drawing.Point(2, 25);
						this.tbpgGRTCharge.Name = "tbpgGRTCharge";
						this.tbpgGRTCharge.Padding = new System.Windows.Forms.Padding(15);
						this.tbpgGRTCharge.Size = new System.Drawing.Size(964, 524);
						this.tbpgGRTCharge.TabIndex = 0;
						this.tbpgGRTCharge.Text = "Charges";
						// 
						// label12
						// 
						this.label12.AutoSize = true;
						this.label12.Location = new System.Drawing.Point(18, 15);
						this.label12.Name = "label12";
						this.label12.Size = new System.Drawing.Size(100, 13);
						this.label12.TabIndex = 0;
						this.label12.Text = "Document charges:";
						// 
						// btnRemoveCharge
						// 
						this.btnRemoveCharge.Location = new System.Drawing.Point(125, 463);
						this.btnRemoveCharge.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
						this.btnRemoveCharge.Name = "btnRemoveCharge";
						this.btnRemoveCharge.Size = new System.Drawing.Size(101, 23);
						this.btnRemoveCharge.TabIndex = 3;
						this.btnRemoveCharge.Text = "&Remove Charge";
						this.btnRemoveCharge.UseVisualStyleBackColor = true;
						this.btnRemoveCharge.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnRemoveCharge.Click += new System.EventHandler(this.btnRemoveCharge_Click);
						// 
						// flexCharges
						// 
						this.flexCharges.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
						this.flexCharges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
												| System.Windows.Forms.AnchorStyles.Left)
												| System.Windows.Forms.AnchorStyles.Right)));
						this.flexCharges.ColumnInfo = "10,1,0,0,0,95,Columns:";
						this.flexCharges.DoubleClickActionButton = null;
						this.flexCharges.Location = new System.Drawing.Point(18, 31);
						this.flexCharges.Name = "flexCharges";
						this.flexCharges.Rows.DefaultSize = 19;
						this.flexCharges.Size = new System.Drawing.Size(928, 424);
						this.flexCharges.TabIndex = 1;
						// 
						// btnSelectCharges
						// 
						this.btnSelectCharges.Location = new System.Drawing.Point(18, 463);
						this.btnSelectCharges.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
						this.btnSelectCharges.Name = "btnSelectCharges";
						this.btnSelectCharges.Size = new System.Drawing.Size(101, 23);
						this.btnSelectCharges.TabIndex = 2;
						this.btnSelectCharges.Text = "&Add Charge";
						this.btnSelectCharges.UseVisualStyleBackColor = true;
						this.btnSelectCharges.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnSelectCharges.Click += new System.EventHandler(this.btnSelectCharges_Click);
						// 
						// btnOK
						// 
						this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
						this.btnOK.Location = new System.Drawing.Point(776, 573);
						this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
						this.btnOK.Name = "btnOK";
						this.btnOK.Size = new System.Drawing.Size(100, 30);
						this.btnOK.TabIndex = 1;
						this.btnOK.Text = "&OK";
						this.btnOK.UseVisualStyleBackColor = true;
						this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
						this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
						// 
						// btnCancel
						// 
						this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
						this.btnCancel.Location = new System.Drawing.Point(882, 573);
						this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
						this.btnCancel.Name = "btnCancel";
						this.btnCancel.Size = new System.Drawing.Size(100, 30);
						this.btnCancel.TabIndex = 2;
						this.btnCancel.Text = "&Cancel";
						this.btnCancel.UseVisualStyleBackColor = true;
						this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
						this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
						// 
						// errorProvider1
						// 
						this.errorProvider1.ContainerControl = this;
						// 
						// validationProvider1
						// 
						this.validationProvider1.DXErrorProvider = null;
						this.validationProvider1.ErrorProvider = null;
						this.validationProvider1.RulesetName = "";
						this.validationProvider1.SourceTypeName = "IXLEDEX.GoodReturn.UI.Presentation.GoodReturnPresentation, IXLEDEX.GoodReturn.UI";
						// 
						// btnOtherInfo
						// 
						this.btnOtherInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
						this.btnOtherInfo.Location = new System.Drawing.Point(844, 479);
						this.btnOtherInfo.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
						this.btnOtherInfo.Name = "btnOtherInfo";
						this.btnOtherInfo.Size = new System.Drawing.Size(104, 26);
						this.btnOtherInfo.TabIndex = 210;
						this.btnOtherInfo.Text = "UDF &Information";
						this.btnOtherInfo.UseVisualStyleBackColor = true;
						this.btnOtherInfo.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
						this.btnOtherInfo.Click += new System.EventHandler(this.btnOtherInfo_Click);
						// 
						// GoodReturnUI
						// 
						this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
						this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
						this.Controls.Add(this.btnOK);
						this.Controls.Add(this.btnCancel);
						this.Controls.Add(this.tabctlGRT);
						this.Controls.Add(this.btnPostInventory);
						this.Name = "GoodReturnUI";
						this.Padding = new System.Windows.Forms.Padding(5);
						this.Size = new System.Drawing.Size(992, 614);
						((System.ComponentModel.ISupportInitialize)(this.tabctlGRT)).EndInit();
						this.tabctlGRT.ResumeLayout(false);
						this.tbpgGRTDocument.ResumeLayout(false);
						this.tbpgGRTDocument.PerformLayout();
						((System.ComponentModel.ISupportInitialize)(this.txtValidUpto)).EndInit();
						((System.ComponentModel.ISupportInitialize)(this.txtGeneratedOn)).EndInit();
						this.groupBox6.ResumeLayout(false);
						this.groupBox6.PerformLayout();
						((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).EndInit();
						((System.ComponentModel.ISupportInitialize)(this.ultraGrpSummary)).EndInit();
						this.ultraGrpSummary.ResumeLayout(false);
						((System.ComponentModel.ISupportInitialize)(this.flexSummary)).EndInit();
						((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).EndInit();
						this.tbpgGRTItem.ResumeLayout(false);
						this.tbpgGRTItem.PerformLayout();
						((System.ComponentModel.ISupportInitialize)(this.flexPackets)).EndInit();
						((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
						this.tbpgGRTCharge.ResumeLayout(false);
						this.tbpgGRTCharge.PerformLayout();
						((System.ComponentModel.ISupportInitialize)(this.flexCharges)).EndInit();
						((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
						this.ResumeLayout(false);

				}

				#endregion
		}
}
