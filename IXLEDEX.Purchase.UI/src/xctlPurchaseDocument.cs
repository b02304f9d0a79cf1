namespace IXLEDEX.Purchase.UI
{
	using System.Windows.Forms;
	using NPOS.Types.Purchase;

	/// <summary>
	/// The purchase document's control: the purchase return document's layout, its header and
	/// item binding sources shown for a purchase document.
	/// </summary>
	public class xctlPurchaseDocument : xctlPurchaseReturnDocument
	{
		public xctlPurchaseDocument()
		{
			base.Name = "xctlPurchaseDocument";
			this.groupControl4.Text = "Purchase Document Details";
			this.bsIPurchaseDocumentViewModelBindingSource.DataSource = typeof(IPurchaseDocumentViewModel);
			this.vPurDocItemDataTableBindingSource.DataSource = typeof(NPOS.Types.DataAccess.DataSets.PurchaseViewData.v_PurDocItemDataTable);
		}

		internal BindingSource bsIPurchaseDocumentViewModelBindingSource
		{
			get { return this.iPurchaseReturnDocumentViewModelBindingSource; }
		}

		internal BindingSource vPurDocItemDataTableBindingSource
		{
			get { return this.vPurRTDocItemDataTableBindingSource; }
		}
	}
}
