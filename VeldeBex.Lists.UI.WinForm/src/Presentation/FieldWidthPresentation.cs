/*
 * Presents one list configuration's field rows so that their column widths can be edited. The
 * constructor takes an IListConfig and marks which ListDetail columns a grid shows, locks,
 * captions and sizes. It then exposes that table through a BindingSource. New and Get reload the
 * model and raise a data binding change so bound views refresh, and UpdateFieldWidth saves through
 * the model. The model's property change notices are passed on as this object's own. Disposal
 * detaches that relay and disposes the model, which leaves the model reference null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using VeldeBex.Core;
using VeldeBex.Windows.Forms;

using VeldeBex.Types.Lists;
using static VeldeBex.Types.Lists.ListsCollections;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace VeldeBex.Lists.UI.WinForm.Presentation
{
    public class FieldWidthPresentation : PresentationModelBase
    {
        /// <summary>
        /// Set to null by UnbindFromDomainModels after the model is disposed, so any member that
        /// dereferences it must run before disposal.
        /// </summary>
        private IListConfig _listConfig;
        private BindingSource _listFields;
        private UserAction _lastAction = null;

        public FieldWidthPresentation(IListConfig listConfig)
        {
            _listConfig = listConfig;
            // Created before BindToDomainModels runs, because that method assigns this source's
            // DataSource and would hit a null reference otherwise.
            _listFields = new BindingSource();

            DisplayName = "Field Width";


            // create binding to domain lists.
            BindToDomainModels();
        }


        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource ListFieldBindingsource
        {
            get { return _listFields; }
        }

        public ListDetailDataTable ListDetail
        {
            get { return _listConfig.ListDetail; }
        }


        #region Public methods

        /// <summary>
        /// Reads only the model's flag; the setter writes the base value, which this getter never
        /// consults.
        /// </summary>
        public override bool IsDirty
        {
            get { return _listConfig.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        public void New()
        {
            _lastAction = new UserAction(UserActions.New);
            _listConfig.New();
            // Raised after the model reloads so that views bound through ListFieldBindingsource
            // re-read the table.
            base.OnDataBindingChanged();
        }


        
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Get);
            _listConfig.Get(criteria);
            base.OnDataBindingChanged();
        }

        public void UpdateFieldWidth()
        {
            _listConfig.UpdateFieldWidth();
            // Shown only after the model call returns; if UpdateFieldWidth throws, the exception
            // propagates and no message appears.
            WindowsHelper.ShowSaveSuccessful();
        }

        #endregion


 

        #region Bind/Unbind models


        protected override void BindToDomainModels()
        {

            // Lets a construction with a null model finish without binding anything.
            if (_listConfig == null)
                return;

            // Add custom properties for the list fields.             
            _listConfig.ListDetail.ListIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            // The four columns marked visible here are the only ones left shown once the columns
            // below are hidden.
            _listConfig.ListDetail.ListDetailIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _listConfig.ListDetail.FieldNameColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _listConfig.ListDetail.WidthColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            // Every other ListDetail column is hidden, so a bound grid shows just List Id, List
            // Detail Id, Field Name and Width.
            _listConfig.ListDetail.ListShortCodeColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.MandatoryColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.ShowCheckboxColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.SortDirectionColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.SortSequenceColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.DataTypeColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.AllowDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.AllowFilterColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.DisplayFormatColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.DisplayNameColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _listConfig.ListDetail.DisplayOrderColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            // With the id and name columns read-only, Width is the only visible column that the
            // user can edit.
            _listConfig.ListDetail.ListIdColumn.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            _listConfig.ListDetail.ListDetailIdColumn.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            _listConfig.ListDetail.FieldNameColumn.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);

            _listConfig.ListDetail.ListIdColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "List Id");
            _listConfig.ListDetail.ListDetailIdColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "List Detail Id");
            _listConfig.ListDetail.FieldNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Field Name");
            _listConfig.ListDetail.WidthColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Width");

            // The visible columns' percentages add up to the full width: 10 + 20 + 50 + 20 = 100.
            _listConfig.ListDetail.ListIdColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _listConfig.ListDetail.ListDetailIdColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _listConfig.ListDetail.FieldNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 50);
            _listConfig.ListDetail.WidthColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);

            // Bound only after the column properties above are attached to the table.
            _listFields.DataSource = _listConfig.ListDetail;
            // Relays the model's change notices; UnbindFromDomainModels removes the same handler.
            _listConfig.PropertyChanged += new PropertyChangedEventHandler(_customer_PropertyChanged);
            // Registers the model under a name in the Unity container, which can then resolve it
            // by that name; the externally controlled lifetime keeps the container from disposing
            // it.
            Unity.Instance.RegisterInstance<IListConfig>("ListConfigModelInstance", _listConfig, new ExternallyControlledLifetimeManager());

        }


        protected override void UnbindFromDomainModels()
        {
            if (_listConfig == null)
                return;   

             // A new delegate to the same instance method compares equal to the one added, so this
             // removes the subscription made in BindToDomainModels.
             _listConfig.PropertyChanged -= new PropertyChangedEventHandler(_customer_PropertyChanged);
            _listConfig.Dispose();
            // Clearing the field makes a second unbind return at the null guard instead of
            // disposing twice.
            _listConfig = null;

        }

        /// <summary>
        /// Passes the model's property name on unchanged, so listeners of this object see the
        /// model's property names.
        /// </summary>
        private void _customer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

       #endregion


    }
}
