/*
 * Carries a denomination table and its MOP id to event handlers. It also carries back whether the
 * population worked, why it failed, and a maximum length.
 */
using System;
using System.Data;

namespace IXLEDEX.SharedUI.Presenter
{
    public class PopulateMOPDenominationEventArgs : EventArgs
    {
		private bool _isPopulationSuccessfull;
		private string _errorReason;
        private DataTable _dtDenoList;
        private string _mopId;
		/// <summary>
		/// Stays 0 unless a handler sets MaxLength.
		/// </summary>
		private int _maxLength;

        public PopulateMOPDenominationEventArgs(DataTable denoListTable, string mopId)
		{
            // The table reference is kept as passed in. DenoList exposes it read-only, while MOPId
            // can be reassigned by handlers.
            _dtDenoList = denoListTable;
            _mopId = mopId;
		}

        public DataTable DenoList
		{
			get
			{
                return _dtDenoList;
			}
		}
		public bool IsPopulationSuccessful
		{
			get
			{
				return _isPopulationSuccessfull;
			}

			set
			{
				_isPopulationSuccessfull = value;
			}

		}
		public string ErrorReason
		{
			get
			{
				return _errorReason;
			}
			set
			{
				_errorReason = value;
			}
        }
        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }
        public string MOPId
        {
            get
            {
                return _mopId;
            }
            set
            {
                _mopId = value;
            }
        }

    }
}
