/*
 * Edits a calculated field of the shared pivot layout resolved from the container as
 * "CurrentPivotLayoutModelInstance". The current action, from the constructor or set to New by
 * New(), decides what Save does: New adds a field, Update rewrites an existing field's expression.
 * Get loads name and expression from a field already in the grid. New instead builds a hidden
 * decimal field held only here, which OpenUnboundExpressionEditor attaches to the grid just long
 * enough for the DevExpress editor to run on it, then copies the edited expression back.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraEditors;
using System.ComponentModel;
using VeldeBex.Windows.Forms;
using Common.Types.Analytics;
using Microsoft.Practices.Unity;

namespace Common.PivotLayout.UI.Presentation
{
    public class PivotLayoutCalculatedFieldPresentation : PresentationModelBase
    {
        IPivotLayout _pivotLayout;
        String _fieldName;
        String _expression;
        PivotGridField _pivotField;
        UserAction _lastAction = null;

        public PivotLayoutCalculatedFieldPresentation(UserAction action)
        {
            this.DisplayName = "Calculated Field";
            this._lastAction = action;

            _pivotLayout = Unity.Instance.Resolve<IPivotLayout>("CurrentPivotLayoutModelInstance");

            BindToDomainModels();
        }    
    
        #region Dispose

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion      

        #region Properties
    
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                this._fieldName = value;
                MarkDirty();
                this.OnPropertyChanged("FieldName");
            }
        }
       
        public string Expression
        {
            get { return _expression; }
            set
            {
                this._expression = value;
                MarkDirty();
                this.OnPropertyChanged("Expression");
            }
        }

        public void New()
        {
            // Switches the mode to New whatever the constructor was given, so a later Save adds
            // rather than updates.
            this._lastAction = new UserAction(UserActions.New, null);

            // Fields are set directly, skipping MarkDirty and per-property notices;
            // OnDataBindingChanged below refreshes the whole binding instead.
            this._fieldName = "";
            this._expression = "";

            // Built after _fieldName was cleared, so the name is empty here: the field's Name
            // becomes "field_".
            _pivotField = GetNewInternalExpressionField();

            this.OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            // The trimmed criteria text is the key into the grid's field collection.
            _pivotField = (PivotGridField)_pivotLayout.PivotGrid.Fields[criteria.ToString().Trim()];

            // A lookup that yields no field becomes a BLLException rather than a null reference
            // later.
            if(_pivotField==null)
                throw new BLLException("Invalid calculated field name supplied.");

            this._fieldName = _pivotField.FieldName;
            // Get leaves _lastAction untouched, so Save still follows the action given to the
            // constructor.
            this._expression = _pivotField.UnboundExpression;

            this.OnDataBindingChanged();
        }

        public void Save()
        {
            // Two separate checks: an action that is neither New nor Update saves nothing yet
            // still shows the success message.
            if (_lastAction.Action == UserActions.New)
            {
                _pivotLayout.AddCalculatedField(this._fieldName, this._expression);
            }

            if (_lastAction.Action == UserActions.Update)
            {
                _pivotLayout.UpdateExpression(this._fieldName, this._expression);
            }

            WindowsHelper.ShowSaveSuccessful();
        }

        public PivotGridField GetNewInternalExpressionField()
        {
            // Placed in the data area, hidden, typed decimal and with an empty expression;
            // ShowUnboundExpressionMenu lets the unbound expression editor work on it.
            PivotGridField field = new PivotGridField(_fieldName, PivotArea.DataArea);
            field.Name = "field_" + _fieldName;
            field.Visible = false;
            field.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            field.UnboundExpression = "";
            field.Options.ShowUnboundExpressionMenu = true;

            return field;
        }

        public void OpenUnboundExpressionEditor()
        {
            //Only required if creating a new pivot field
            if(_lastAction.Action == UserActions.New)
                _pivotLayout.PivotGrid.Fields.Add(_pivotField);

            _pivotLayout.PivotGrid.ShowUnboundExpressionEditor(_pivotField);

            // Taking the field out again leaves the grid as it was; the field only becomes
            // permanent through AddCalculatedField in Save.
            if (_lastAction.Action == UserActions.New)
                _pivotLayout.PivotGrid.Fields.Remove(_pivotField);

            // Goes through the setter so the edited text marks the presentation dirty and notifies
            // bindings.
            this.Expression = _pivotField.UnboundExpression;
        }

        public bool ExpressionEnabled
        {
            get
            {
                // An empty name gives false, so expression editing stays off until a name is
                // typed.
                if (this.FieldName.Length > 0)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region Domain Model Binding

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
        #endregion
    }
}
