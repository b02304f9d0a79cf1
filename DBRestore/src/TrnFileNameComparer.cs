using System;
using System.Collections.Generic;
using System.IO;

namespace DBRestore
{
	/// <summary>
	/// Comparer class ensures transaction file is having proper formatted name.
	/// Pattern of Transaction file is: POS_DBNAME_TRNFILEID.TRN
	/// </summary>
	public class TrnFileNameComparer : IComparer<string>
    {
		/// <summary>
		/// Orders by the numeric id, so 2 sorts before 10, which a plain string sort would reverse.
		/// </summary>
		public int Compare(string x, string y)
		{
			//Get filenames for comparison
			string[] xSplits = Path.GetFileNameWithoutExtension(x).ToString().Split('_');
			// Only the name without extension is split; any underscore beyond the expected two
			// rejects the file.
			string[] ySplits = Path.GetFileNameWithoutExtension(y).ToString().Split('_');

			//Split filenames for internal analysis
			if (xSplits.Length != 3 || ySplits.Length != 3)
			{
				throw new ArgumentException("Invalid file name format");
			}

			//Trn File ID Validation
			if (Int32.TryParse(xSplits[2], out int intX) && Int32.TryParse(ySplits[2], out int intY))
			{
				// Both ids must fit in Int32; otherwise the whole comparison throws.
				return intX.CompareTo(intY);
			}
			else
			{
				throw new ArgumentException("Invalid file name format");
			}
		}
	}
}
