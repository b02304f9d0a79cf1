/*
 * Only listed Controls join the scrolling flow panel; layout groups and items are created but not
 * added.
 */
using System.Windows.Forms;

namespace Common.PivotLayout.UI
{
    /// <summary>
    /// Creates the filter dialog's controls and lays them out in a flowing panel.
    /// </summary>
    public partial class xctlGlobalAssortmentFiltration_1
    {
        private FlowLayoutPanel _flow;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            xtraTabCriteria = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPgBuildCriteria = new DevExpress.XtraTab.XtraTabPage();
            panel1 = new System.Windows.Forms.Panel();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            pnlMainOperation = new System.Windows.Forms.Panel();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            btnReset = new DevExpress.XtraEditors.SimpleButton();
            btnOkSave = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            pnlMain = new System.Windows.Forms.Panel();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            panelControl2 = new DevExpress.XtraEditors.PanelControl();
            lygDSD = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            labelControl9 = new DevExpress.XtraEditors.LabelControl();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            meCriteria = new DevExpress.XtraEditors.MemoEdit();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            btnSaveDB = new DevExpress.XtraEditors.SimpleButton();
            btnCancelDB = new DevExpress.XtraEditors.SimpleButton();
            tttt = new DevExpress.XtraEditors.TextEdit();
            txtToAmt = new DevExpress.XtraEditors.TextEdit();
            txtAmt = new DevExpress.XtraEditors.TextEdit();
            lueAmountTyp = new DevExpress.XtraEditors.LookUpEdit();
            btnEditDescription6 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditDescription5 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditDescription4 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditDescription3 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditDescription2 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditDescription1 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditCategory6 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditCategory5 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditCategory4 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditCategory3 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditCategory2 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditCategory1 = new DevExpress.XtraEditors.ButtonEdit();
            btnEditArticle = new DevExpress.XtraEditors.ButtonEdit();
            btnEditDepartment = new DevExpress.XtraEditors.ButtonEdit();
            btnEditItem = new DevExpress.XtraEditors.ButtonEdit();
            btnEditSection = new DevExpress.XtraEditors.ButtonEdit();
            btnEditDivision = new DevExpress.XtraEditors.ButtonEdit();
            lueAssrtComp = new DevExpress.XtraEditors.LookUpEdit();
            rbMRP = new System.Windows.Forms.RadioButton();
            rbRSP = new System.Windows.Forms.RadioButton();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            lygCategory = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            lygDescription = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            lygItemPrice = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            lycToAmount = new DevExpress.XtraLayout.LayoutControlItem();
            lygItem = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lygCrireriaName = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            textEdit1 = new DevExpress.XtraEditors.TextEdit();
            textEdit2 = new DevExpress.XtraEditors.TextEdit();
            lookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
            buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit2 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit3 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit4 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit5 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit6 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit7 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit8 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit9 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit10 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit11 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit12 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit13 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit14 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit15 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit16 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit17 = new DevExpress.XtraEditors.ButtonEdit();
            lookUpEdit2 = new DevExpress.XtraEditors.LookUpEdit();
            radioButton1 = new System.Windows.Forms.RadioButton();
            radioButton2 = new System.Windows.Forms.RadioButton();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem36 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem37 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem38 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem39 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem40 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem41 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem42 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem43 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem44 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem45 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem46 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem47 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem48 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem49 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem50 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem51 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem52 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem53 = new DevExpress.XtraLayout.LayoutControlItem();
            pnlAssortment = new DevExpress.XtraEditors.PanelControl();
            panelControl3 = new DevExpress.XtraEditors.PanelControl();
            layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            textEdit3 = new DevExpress.XtraEditors.TextEdit();
            textEdit4 = new DevExpress.XtraEditors.TextEdit();
            lookUpEdit3 = new DevExpress.XtraEditors.LookUpEdit();
            buttonEdit18 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit19 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit20 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit21 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit22 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit23 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit24 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit25 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit26 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit27 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit28 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit29 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit30 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit31 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit32 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit33 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit34 = new DevExpress.XtraEditors.ButtonEdit();
            lookUpEdit4 = new DevExpress.XtraEditors.LookUpEdit();
            radioButton3 = new System.Windows.Forms.RadioButton();
            radioButton4 = new System.Windows.Forms.RadioButton();
            layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup10 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem54 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem55 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem56 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem57 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem58 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup11 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem59 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem60 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem61 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem62 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem63 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem64 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup12 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem65 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem66 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem67 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem68 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem69 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem70 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup13 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem71 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem72 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem73 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem74 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem75 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup14 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem76 = new DevExpress.XtraLayout.LayoutControlItem();
            PnlAssortmentRight = new DevExpress.XtraEditors.PanelControl();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            btnRemove = new DevExpress.XtraEditors.SimpleButton();
            grdCriteriaList = new DevExpress.XtraGrid.GridControl();
            gridViewCriteriaList = new DevExpress.XtraGrid.Views.Grid.GridView();
            PnlCriteriaName = new DevExpress.XtraEditors.PanelControl();
            rbdAssortmentParameter = new DevExpress.XtraEditors.RadioGroup();
            label2 = new System.Windows.Forms.Label();
            pnlBarcodeAssortment = new System.Windows.Forms.Panel();
            PnlBarcodeMiddle = new System.Windows.Forms.Panel();
            grpBarcodeList = new DevExpress.XtraEditors.GroupControl();
            xtraGridBarcode = new DevExpress.XtraGrid.GridControl();
            gvBarcode = new DevExpress.XtraGrid.Views.Grid.GridView();
            pnlBarcodeBottom = new System.Windows.Forms.Panel();
            pnlBarcodeScan = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            pnlBarcodeTop = new System.Windows.Forms.Panel();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            pnlDSDAssortment = new System.Windows.Forms.Panel();
            pnlDSDBottom = new System.Windows.Forms.Panel();
            pnlDSDMiddle = new System.Windows.Forms.Panel();
            layoutControl4 = new DevExpress.XtraLayout.LayoutControl();
            textEdit5 = new DevExpress.XtraEditors.TextEdit();
            textEdit6 = new DevExpress.XtraEditors.TextEdit();
            lookUpEdit5 = new DevExpress.XtraEditors.LookUpEdit();
            buttonEdit35 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit36 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit37 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit38 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit39 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit40 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit41 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit42 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit43 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit44 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit45 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit46 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit47 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit48 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit49 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit50 = new DevExpress.XtraEditors.ButtonEdit();
            buttonEdit51 = new DevExpress.XtraEditors.ButtonEdit();
            lookUpEdit6 = new DevExpress.XtraEditors.LookUpEdit();
            radioButton5 = new System.Windows.Forms.RadioButton();
            radioButton6 = new System.Windows.Forms.RadioButton();
            layoutControlGroup15 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup16 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem77 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem78 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem79 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem80 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem81 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup17 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem82 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem83 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem84 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem85 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem86 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem87 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup18 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem88 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem89 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem90 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem91 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem92 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem93 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup19 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem94 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem95 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem96 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem97 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem98 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup20 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem99 = new DevExpress.XtraLayout.LayoutControlItem();
            txtBarcode = new DevExpress.XtraEditors.TextEdit();
            txtCriteriaName = new DevExpress.XtraEditors.TextEdit();
            pnlAssortLeft = new DevExpress.XtraEditors.PanelControl();
            rehlBarcodeRemove = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            colBarcode = new DevExpress.XtraGrid.Columns.GridColumn();
            colItemName = new DevExpress.XtraGrid.Columns.GridColumn();
            colRemove = new DevExpress.XtraGrid.Columns.GridColumn();
            barcodeListDataTableBindingSource = new BindingSource();
            grdCriteriaList.MainView = gridViewCriteriaList;
            xtraGridBarcode.MainView = gvBarcode;
            _flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(_flow);
            foreach (object part in new object[] {
                xtraTabCriteria,
                xtraTabPgBuildCriteria,
                panel1,
                panelControl1,
                pnlMainOperation,
                btnOk,
                btnReset,
                btnOkSave,
                btnCancel,
                pnlMain,
                labelControl3,
                labelControl1,
                panelControl2,
                labelControl9,
                labelControl6,
                meCriteria,
                labelControl8,
                labelControl7,
                btnSaveDB,
                btnCancelDB,
                tttt,
                txtToAmt,
                txtAmt,
                lueAmountTyp,
                btnEditDescription6,
                btnEditDescription5,
                btnEditDescription4,
                btnEditDescription3,
                btnEditDescription2,
                btnEditDescription1,
                btnEditCategory6,
                btnEditCategory5,
                btnEditCategory4,
                btnEditCategory3,
                btnEditCategory2,
                btnEditCategory1,
                btnEditArticle,
                btnEditDepartment,
                btnEditItem,
                btnEditSection,
                btnEditDivision,
                lueAssrtComp,
                rbMRP,
                rbRSP,
                textEdit1,
                textEdit2,
                lookUpEdit1,
                buttonEdit1,
                buttonEdit2,
                buttonEdit3,
                buttonEdit4,
                buttonEdit5,
                buttonEdit6,
                buttonEdit7,
                buttonEdit8,
                buttonEdit9,
                buttonEdit10,
                buttonEdit11,
                buttonEdit12,
                buttonEdit13,
                buttonEdit14,
                buttonEdit15,
                buttonEdit16,
                buttonEdit17,
                lookUpEdit2,
                radioButton1,
                radioButton2,
                pnlAssortment,
                panelControl3,
                textEdit3,
                textEdit4,
                lookUpEdit3,
                buttonEdit18,
                buttonEdit19,
                buttonEdit20,
                buttonEdit21,
                buttonEdit22,
                buttonEdit23,
                buttonEdit24,
                buttonEdit25,
                buttonEdit26,
                buttonEdit27,
                buttonEdit28,
                buttonEdit29,
                buttonEdit30,
                buttonEdit31,
                buttonEdit32,
                buttonEdit33,
                buttonEdit34,
                lookUpEdit4,
                radioButton3,
                radioButton4,
                PnlAssortmentRight,
                groupControl2,
                btnRemove,
                grdCriteriaList,
                PnlCriteriaName,
                rbdAssortmentParameter,
                label2,
                pnlBarcodeAssortment,
                PnlBarcodeMiddle,
                grpBarcodeList,
                xtraGridBarcode,
                pnlBarcodeBottom,
                pnlBarcodeScan,
                label1,
                pnlBarcodeTop,
                labelControl2,
                pnlDSDAssortment,
                pnlDSDBottom,
                pnlDSDMiddle,
                textEdit5,
                textEdit6,
                lookUpEdit5,
                buttonEdit35,
                buttonEdit36,
                buttonEdit37,
                buttonEdit38,
                buttonEdit39,
                buttonEdit40,
                buttonEdit41,
                buttonEdit42,
                buttonEdit43,
                buttonEdit44,
                buttonEdit45,
                buttonEdit46,
                buttonEdit47,
                buttonEdit48,
                buttonEdit49,
                buttonEdit50,
                buttonEdit51,
                lookUpEdit6,
                radioButton5,
                radioButton6,
                txtBarcode,
                txtCriteriaName,
                pnlAssortLeft,
            })
            {
                Control control = part as Control;
                if (control != null)
                    _flow.Controls.Add(control);
            }
        }
    }
}
