/*
 * A customer editing screen whose data lives entirely in a CustomerPresentation resolved from the
 * container. The constructor starts a new customer or loads one by the action's criteria, then
 * builds the controls, subscribes to the model's DataBindingChanged and binds. Binding is rebuilt
 * from scratch each time: existing bindings are cleared, the field panel is emptied, and a caption
 * and text box pair is added for each model property. Saving validates the controls first and then
 * calls the model's Save. Closing unsubscribes, clears the bindings and disposes the model.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Customer.UI.WinForm.Presentation;

namespace IXLEDEX.Customer.UI.WinForm
{
    /// <summary>
    /// The customer screen: name, address, contact, dates, loyalty card and its benefits, bound to
    /// CustomerPresentation. UserActions.New starts a new customer; any other action opens the
    /// customer that the action's criteria select.
    /// </summary>
    public class CustomerUI : ViewPart
    {
        /// <summary>
        /// Nulled in ViewPart_Closing, after which IsDirty reports false.
        /// </summary>
        private CustomerPresentation _pmodel;
        private TableLayoutPanel _fields;
        private Button btnCard;
        private Button btnCity;
        private Button btnSave;
        private Button btnCancel;

        public CustomerUI(UserAction action)
        {
            _pmodel = Unity.Instance.Resolve<CustomerPresentation>();
            // A null action also starts a new customer. For any other action, ActionData is cast
            // with "as", so data that is not a FilterCriteria reaches Get as null.
            if (action == null || action.Action == UserActions.New)
                _pmodel.New();
            else
                _pmodel.Get(action.ActionData as FilterCriteria);

            InitializeComponent();
            // The model is loaded before this subscription and the first SetDataBinding, so the
            // initial bind sees the loaded data.
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            SetDataBinding();
        }

        public override bool IsDirty
        {
            get { return _pmodel != null && _pmodel.IsDirty; }
        }

        /// <summary>
        /// The four columns hold two caption and box pairs per row. The 34 fields give 68 controls,
        /// which fill 17 rows, and AutoScroll scrolls past the panel's 520-pixel height.
        /// </summary>
        private void InitializeComponent()
        {
            _fields = new TableLayoutPanel { Left = 8, Top = 8, Width = 620, Height = 520, ColumnCount = 4, AutoScroll = true };
            btnCard = new Button { Text = "Card...", Left = 8, Top = 536, Width = 88 };
            btnCity = new Button { Text = "City...", Left = 102, Top = 536, Width = 88 };
            btnSave = new Button { Text = "Save", Left = 446, Top = 536, Width = 88 };
            btnCancel = new Button { Text = "Cancel", Left = 540, Top = 536, Width = 88 };
            btnCard.Click += new EventHandler(btnCard_Click);
            btnCity.Click += new EventHandler(btnCity_Click);
            btnSave.Click += new EventHandler(btnSave_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.AddRange(new Control[] { _fields, btnCard, btnCity, btnSave, btnCancel });
            Width = 640;
            Height = 568;
            CancelButton = btnCancel;
        }

        private void SetDataBinding()
        {
            // Bindings and controls are both cleared so that a rebind never leaves duplicate
            // bindings or stale boxes in the panel.
            WindowsHelper.ClearDataBinding(this);
            _fields.Controls.Clear();
            // Fields passed true are read-only. They show values the user cannot type, such as the
            // id, the district, state and country names, and benefit details.
            AddText("Customer Id", "CustomerId", true);
            AddText("Salutation", "CustomerSalutation", false);
            AddText("First Name", "CustomerFName", false);
            AddText("Middle Name", "CustomerMName", false);
            AddText("Last Name", "CustomerLName", false);
            AddText("Gender", "Gender", false);
            AddText("Address 1", "Address1", false);
            AddText("Address 2", "Address2", false);
            AddText("Address 3", "Address3", false);
            AddText("PIN", "PIN", false);
            AddText("District", "DistrictName", true);
            AddText("State", "StateName", true);
            AddText("Country", "CountryName", true);
            AddText("Phone 1", "Phone1", false);
            AddText("Phone 2", "Phone2", false);
            AddText("Mobile", "Mobile", false);
            AddText("E-mail", "Email", false);
            AddText("Date of Birth", "DOB", false);
            AddText("Anniversary", "DOA", false);
            AddText("Member Since", "MemberSince", false);
            AddText("Spouse Name", "SpouseName", false);
            AddText("Profession", "Profession", false);
            AddText("Religion", "Religion", false);
            AddText("Remarks", "Remarks", false);
            AddText("Discount Benefit", "CurrentDiscountBenefitName", true);
            AddText("Effective From", "CurrentDiscountBenefitEffectiveFrom", true);
            AddText("Active", "IsCurrentDiscountBenefitActive", true);
            AddText("Point Benefit", "CurrentPointBenefitName", true);
            AddText("Effective From", "CurrentPointBenefitEffectiveFrom", true);
            AddText("Active", "IsCurrentPointBenefitActive", true);
            AddText("Next Discount Benefit", "NextDiscountBenefitName", true);
            AddText("Effective From", "NextDiscountBenefitEffectiveFrom", true);
            AddText("Next Point Benefit", "NextPointBenefitName", true);
            AddText("Effective From", "NextPointBenefitEffectiveFrom", true);
            // Save is enabled only while the model's SaveEnabled is true, and the view's title
            // follows the model's DisplayName.
            btnSave.DataBindings.Add("Enabled", _pmodel, "SaveEnabled");
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        private void AddText(string caption, string property, bool readOnly)
        {
            TextBox box = new TextBox { Width = 150, ReadOnly = readOnly };
            // Formatting is enabled. Read-only boxes never write back, while editable ones write
            // to the model when they validate. A null source value shows as an empty string.
            box.DataBindings.Add("Text", _pmodel, property, true, readOnly ? DataSourceUpdateMode.Never : DataSourceUpdateMode.OnValidation, string.Empty);
            _fields.Controls.Add(new Label { Text = caption, AutoSize = true });
            _fields.Controls.Add(box);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            // Any change the model reports rebuilds the whole panel.
            SetDataBinding();
        }

        private void btnCard_Click(object sender, EventArgs e)
        {
            try
            {
                // The model handles the card lookup. No explicit rebind follows here, unlike the
                // City button.
                _pmodel.LookupCard();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnCity_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupCity();
                // The rebind reloads every box, including the read-only district, state and
                // country names that a city choice can change.
                SetDataBinding();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Editable boxes write on validation, so this pushes any text still being edited
                // into the model before Save runs.
                ValidateChildren();
                _pmodel.Save();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        protected override void ViewPart_Closing()
        {
            // Makes a repeated close harmless.
            if (_pmodel == null)
                return;
            // A new delegate for the same method and target unsubscribes the original one. Doing
            // this first stops a late DataBindingChanged from rebinding to a disposed model.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }
    }
}
