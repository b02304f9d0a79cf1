/*
 * Presentation model for a read-only view of a loyalty card's points and benefit. The constructor
 * keeps the card's benefit info along with the customer's name and mobile number, then calls
 * BindToDomainModels. That method looks up the card's expiry state and its point totals by card
 * number and copies them into the fields the properties expose. Nothing shown reloads the data, so
 * the values reflect the moment the object was built.
 */
using C1.Win.C1Input;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.UI;
using IXLEDEX.Security;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using POSBIZ = IXLEDEX.POS.Invoice.Business;
using DataTable = System.Data.DataTable;
using System.Drawing.Printing;
using System.Security.Principal;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Net.NetworkInformation;
using Common.DataSync.Business;
using PointInfo = IXLEDEX.POS.Invoice.Business.LPCardPointAccumulationInfo;

using static System.Windows.Forms.VisualStyles.VisualStyleElement.TaskbarClock;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using VeldeBex.Types;

using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class ViewPointPresentation : PresentationModelBase
    {
        #region Event publishers

        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;

        #endregion

        #region Event raisers

        /// <summary>
        /// Forwards to the handlers only when at least one is attached.
        /// </summary>
        private void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            if (ViewContainerSizeChangeRequested != null)
            {
                ViewContainerSizeChangeRequested(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Point totals stay 0 unless the points lookup in BindToDomainModels returns a value.
        /// </summary>
        decimal _openingPoints = 0;
        decimal _earnedpoints = 0;
        decimal _redeemedPoints = 0;
        decimal _closingPoints = 0;
        decimal _shadowRedeemed = 0;
        string _name = string.Empty;
        string _mobile = string.Empty;
        string _cardStatus = string.Empty;
        string _benefitName = string.Empty;

        /// <summary>
        /// Must not be null: CardNo and BindToDomainModels dereference it, and the constructor
        /// calls BindToDomainModels.
        /// </summary>
        LPCardPointInfo _pointBenefitInfo = null;

        /// <summary>
        /// Name and mobile number are shown as the caller gives them; only the card data is looked
        /// up.
        /// </summary>
        public ViewPointPresentation(LPCardPointInfo pointBenefitInfo, string customerName, string mobileNo)
        {
            _pointBenefitInfo = pointBenefitInfo;

            _name = customerName;
            _mobile = mobileNo;

            DisplayName = "Points information";

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Public Propeties

        public string CardNo
        {
            get { return _pointBenefitInfo.CardNo; }
        }

        public string MemberName
        {
            get { return _name; }
        }

        public string MobileNo
        {
            get { return _mobile; }
        }

        /// <summary>
        /// The setters are private and raise change notification. BindToDomainModels writes the
        /// backing fields directly instead and then raises a single OnDataBindingChanged.
        /// </summary>
        public decimal OpeningPoints
        {
            get { return _openingPoints; }

            private set
            {
                _openingPoints = value;
                OnPropertyChanged("OpeningPoints");
            }
        }

        public decimal Earnedpoints
        {
            get { return _earnedpoints; }

            private set
            {
                _earnedpoints = value;
                OnPropertyChanged("Earnedpoints");
            }
        }

        public decimal RedeemedPoints
        {
            get { return _redeemedPoints; }

            private set
            {
                _redeemedPoints = value;
                OnPropertyChanged("RedeemedPoints");
            }
        }

        public decimal ClosingPoints
        {
            get { return _closingPoints; }

            private set
            {
                _closingPoints = value;
                OnPropertyChanged("ClosingPoints");
            }
        }

        public decimal ShadowRedeemed
        {
            get { return _shadowRedeemed; }

            private set
            {
                _shadowRedeemed = value;
                OnPropertyChanged("ShadowRedeemed");
            }
        }

        /// <summary>
        /// Holds "Yes" or "No", set from the card's expiry state in BindToDomainModels.
        /// </summary>
        public string CardStatus
        {
            get { return _cardStatus; }
        }

        /// <summary>
        /// Empty string unless both the benefit info and its EffectiveFrom have a value. Otherwise
        /// the date is formatted as a two-digit day, a two-digit month and a four-digit year,
        /// separated by slashes.
        /// </summary>
        public string EffectiveFrom
        {
            get
            {
                if (_pointBenefitInfo.HasValue)
                {
                    if (_pointBenefitInfo.EffectiveFrom.HasValue)
                        return _pointBenefitInfo.EffectiveFrom.Value.ToString("dd/MM/yyyy");
                }

                return "";
            }
        }

        public string BenefitName
        {
            get { return _benefitName; }
        }

        #endregion

        #region Framework Methods

        protected override void BindToDomainModels()
        {
            string message = string.Empty;

            // The card is shown as "No" when expired and "Yes" otherwise.
            CardInfo cardInfo = CardInfo.Get(_pointBenefitInfo.CardNo);
            if (cardInfo.IsExpired)
                _cardStatus = "No";
            else
                _cardStatus = "Yes";

            _benefitName = _pointBenefitInfo.BenefitName;

            // Points are looked up by the same card number. When the result has no value, the
            // totals stay 0 and no binding change is signalled.
            PointInfo pointsInfo = PointInfo.Get(_pointBenefitInfo.CardNo);

            if (pointsInfo.HasValue)
            {
                _openingPoints = pointsInfo.Opening;
                _earnedpoints = pointsInfo.Earned;
                _redeemedPoints = pointsInfo.Redeemed;
                _closingPoints = pointsInfo.Closing;
                _shadowRedeemed = pointsInfo.ShadowRedeemed;
                // One notification after all five fields are set refreshes the bound controls
                // together.
                OnDataBindingChanged();
            }
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion
    }
}
