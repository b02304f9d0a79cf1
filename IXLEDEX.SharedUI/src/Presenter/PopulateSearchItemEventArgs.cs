/*
 * Passes one item row to event handlers and lets them report back success, an error reason and a
 * maximum length.
 */
using System;
using System.Data;

namespace IXLEDEX.SharedUI.Presenter
{
	public class PopulateSearchItemEventArgs : EventArgs
	{
		private bool _isPopulationSuccessfull;
		private string _errorReason;
		private DataRow _drowItem;
		/// <summary>
		/// Stays 0, and the error reason stays null, unless a handler sets them.
		/// </summary>
		private int _maxLength;

		public PopulateSearchItemEventArgs( DataRow itemRow )
		{
			_drowItem = itemRow;
		}

		public DataRow ItemRow
		{
			get
			{
				return _drowItem;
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

	}
}
