namespace NPOS.Types.DocNumberingScheme
{
    /// <summary>
    /// Day and month of the year on which a scheme's running number starts again.
    /// </summary>
    public class DocNumberingResetInfo
    {
        int _resetMonth;
        int _resetDay;

        public int ResetMonth { get { return _resetMonth; } }

        public int ResetDay { get { return _resetDay; } }

        /// <summary>
        /// The reset date of the month and day, or null when either is missing.
        /// </summary>
        public static DocNumberingResetInfo GetResetInfo(int? month, int? day)
        {
            if (!month.HasValue || !day.HasValue)
                return null;

            DocNumberingResetInfo info = new DocNumberingResetInfo();
            info._resetMonth = month.Value;
            info._resetDay = day.Value;
            return info;
        }

        private DocNumberingResetInfo()
        { }
    }
}
