/*
 * Base for plain-text bill renderers built on POSDefaultInvoiceData. LoadData casts the incoming
 * DataSet to that type and copies its GlobalSettings table into a table of its own. GenerateReport
 * then replaces any file at the given path, opens a writer on it and calls the subclass's
 * WriteReport, which builds the bill through the protected helpers. The Write helpers all share
 * that one writer and do nothing until GenerateReport has opened it, and the writer is not closed
 * here, so WriteReport has to flush and close it. The wrapping, rule and amount-splitting helpers
 * hard-code a 40-character line.
 */
using static NPOS.Types.Reporting.CommonReportData;
using NPOS.Types.Report.POS;
using System;
using System.Data;
using System.IO;
using System.Text;

namespace IXLEDEX.TextReports.POSReports
{
    public abstract class POSTextBillRendererBase : ITextReportRenderer
    {
        /// <summary>
        /// Holds the loaded DataSet itself, because the cast in LoadData keeps the same object and
        /// copies nothing.
        /// </summary>
        private POSDefaultInvoiceData _reportData;
        /// <summary>
        /// A new table is made on every LoadData call and filled by merging GlobalSettings, so its
        /// rows are kept apart from _reportData.
        /// </summary>
        private GlobalSettingsDataTable _commonReportSettings;
        private StreamWriter _streamWriter;
        /// <summary>
        /// Starts as an empty string, so subclasses can call string methods on ReportHeaderBasis
        /// even when none was set.
        /// </summary>
        private string _reportHeaderBasis = "";

        /// <summary>
        /// Only the four-argument WritePaddedField handles Center; the five-argument overload pads
        /// Center the same way as Right.
        /// </summary>
        public enum TextAlignments { Left, Right, Center }
        protected abstract void WriteReport();

        protected StreamWriter StreamWriter
        {
            get
            {
                return this._streamWriter;
            }
        }
        protected POSDefaultInvoiceData ReportData
        {
            get
            {
                return this._reportData;
            }
        }
        protected GlobalSettingsDataTable CommonReportSettings
        {
            get
            {
                return this._commonReportSettings;
            }
        }
        protected string ReportHeaderBasis
        {
            get { return _reportHeaderBasis; }
            set { _reportHeaderBasis = value; }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any DataSet that is not a
        /// POSDefaultInvoiceData, and the settings are read from the table named GlobalSettings;
        /// the catch rethrows any failure.
        /// </summary>
        public void LoadData(DataSet reportData)
        {
            try
            {
                _reportData = (POSDefaultInvoiceData)reportData;
                _commonReportSettings = new GlobalSettingsDataTable();
                _commonReportSettings.Merge(reportData.Tables["GlobalSettings"]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Any existing file at filePath is deleted first, so each run starts an empty file;
        /// File.CreateText opens it as a UTF-8 writer, and file errors reach the caller.
        /// </summary>
        public void GenerateReport(string filePath)
        {
            if (File.Exists(filePath)) File.Delete(filePath);
            this._streamWriter = File.CreateText(filePath);
            this.WriteReport();
        }

        /// <summary>
        /// Left and Right always produce exactly totalLength characters and cut longer text at its
        /// end; Center pads only on the left and never cuts, so its output can be shorter or longer
        /// than totalLength.
        /// </summary>
        protected virtual void WritePaddedField(string text, int totalLength, TextAlignments alignment, bool newLineAtEnd)
        {

            if (_streamWriter == null) return;
            string padded = "";
            if (alignment == TextAlignments.Left)
                padded = text.PadRight(totalLength, ' ').Substring(0, totalLength);
            else if (alignment == TextAlignments.Center)
            {
                // Refund Bill (11 characters) in 40 gives (40 - 11) / 2 = 14.5, which rounds to
                // even 14, so the result is 14 spaces then the text, 25 characters with nothing on
                // the right. Text longer than totalLength gives a negative count and is written
                // unchanged.
                int noOfSpacesToPad = (int)Math.Round(((double)totalLength - (double)text.Length) / 2, MidpointRounding.ToEven);
                padded = text.PadLeft(text.Length + noOfSpacesToPad, ' ');
            }
            else
                padded = text.PadLeft(totalLength, ' ').Substring(0, totalLength);

            if (newLineAtEnd)
                _streamWriter.WriteLine(padded);
            else
                _streamWriter.Write(padded);
        }

        /// <summary>
        /// Cuts the text to at most totalLength characters and pads nothing, so short text leaves
        /// the line short: Email1: with a limit of 9 prints all 8 of its characters.
        /// </summary>
        protected virtual void WriteTrimmedField(string text, int totalLength, bool newLineAtEnd)
        {
            if (_streamWriter == null) return;
            if (newLineAtEnd)
                _streamWriter.WriteLine(text.Substring(0, totalLength > text.Length ? text.Length : totalLength));
            else
                _streamWriter.Write(text.Substring(0, totalLength > text.Length ? text.Length : totalLength));
        }

        protected virtual void WriteField(string text, bool newLineAtEnd)
        {
            if (_streamWriter == null) return;
            if (newLineAtEnd)
                _streamWriter.WriteLine(text);
            else
                _streamWriter.Write(text);
        }

        /// <summary>
        /// Splits on single spaces and writes each word with one space after it, breaking the line
        /// before any word longer than the columns left of 40. A word over 40 characters is written
        /// whole on a line of its own, and if it opens the text an empty line comes first.
        /// </summary>
        protected virtual void WriteWrappedField(string text, bool newLineAtEnd)
        {
            if (_streamWriter == null) return;
            int remainingChars = 40;
            string[] words = text.Split(' ');
            foreach (string word in words)
            {
                // The trailing space is not counted in this test. With 5 columns left, a 5-letter
                // word fits, writes 6 characters and leaves -1, so the next word wraps.
                if (word.Length <= remainingChars)
                {
                    this.WriteField(word + " ", false);
                    remainingChars -= (word.Length + 1);
                }
                else
                {
                    //Add word at the beginning of the line
                    this.WriteField("", true);
                    remainingChars = 40;
                    this.WriteField(word + " ", false);
                    remainingChars -= (word.Length + 1);
                }
            }
            if (newLineAtEnd)
                this.WriteField("", true);
        }

        /// <summary>
        /// With allowWordBreak set, the text is cut at exact column widths instead of between words;
        /// the line break at the end is optional.
        /// </summary>
        protected virtual void WriteWrappedField(string text, int startAt, bool maintainIndent, bool allowWordBreak, bool newLineAtEnd)
        {
            if (_streamWriter == null) return;
            // The startAt columns count as already used on the first line; with startAt 10, the
            // first line gets 30 columns.
            int remainingChars = 40 - startAt;
            if (!allowWordBreak)
            {
                string[] words = text.Split(' ');
                foreach (string word in words)
                {
                    if (word.Length <= remainingChars)
                    {
                        this.WriteField(word + " ", false);
                        remainingChars -= (word.Length + 1);
                    }
                    else
                    {
                        //Add word at the beginning of the line
                        this.WriteField("", true);
                        remainingChars = 40;
                        if (maintainIndent)
                        {
                            remainingChars = 40 - startAt;
                            this.WriteField("".PadRight(startAt), false);
                        }
                        this.WriteField(word + " ", false);
                        remainingChars -= (word.Length + 1);
                    }
                }
            }
            else
            {
                // With startAt 10, maintainIndent and 75 characters: 30 characters and a break,
                // then 10 spaces plus 30 and a break, then 10 spaces plus the last 15.
                string toBePrinted = text;
                while (toBePrinted.Length > remainingChars)
                {
                    WriteField(toBePrinted.Substring(0, remainingChars), true);
                    toBePrinted = toBePrinted.Substring(remainingChars);
                    remainingChars = 40;
                    if (maintainIndent)
                    {
                        remainingChars = 40 - startAt;
                        WriteField("".PadRight(startAt), false);
                    }
                }
                WriteField(toBePrinted, false);
            }
            if (newLineAtEnd)
                this.WriteField("", true);
        }

        /// <summary>
        /// Wraps like the five-argument overload, but its output always ends with a line break. In
        /// word mode a wrapped line gets startAt - 1 spaces of indent while its budget stays 40 -
        /// startAt.
        /// </summary>
        protected virtual void WriteWrappedField(string text, int startAt, bool maintainIndent, bool allowWordBreak)
        {
            if (_streamWriter == null) return;
            int remainingChars = 40 - startAt;
            if (!allowWordBreak)
            {
                string[] words = text.Split(' ');
                foreach (string word in words)
                {
                    if (word.Length <= remainingChars)
                    {
                        this.WriteField(word + " ", false);
                        remainingChars -= (word.Length + 1);
                    }
                    else
                    {
                        //Add word at the beginning of the line
                        this.WriteField("", true);
                        remainingChars = 40;
                        if (maintainIndent)
                        {
                            remainingChars = 40 - startAt;
                            // With startAt 5, wrapped lines begin with 4 spaces yet still allow 35
                            // columns of words.
                            this.WriteField("".PadRight(Math.Max(0, startAt - 1)), false);
                        }
                        this.WriteField(word + " ", false);
                        remainingChars -= (word.Length + 1);
                    }
                }
                this.WriteField("", true);
            }
            else if (allowWordBreak)
            {
                string toBePrinted = text;
                while (true)
                {
                    if (toBePrinted.Length <= remainingChars)
                    {
                        WriteField(toBePrinted, true);
                        break;
                    }
                    else
                    {
                        WriteField(toBePrinted.Substring(0, remainingChars), true);
                        toBePrinted = toBePrinted.Substring(remainingChars);
                        remainingChars = 40;
                        if (maintainIndent)
                        {
                            remainingChars = 40 - startAt;
                            WriteField("".PadRight(startAt), false);
                        }
                    }
                }
            }
        }

        protected virtual StringBuilder AddSpace(int ai_Nospace)
        {
            try
            {
                StringBuilder lobj_StrFormater = new StringBuilder();

                for (int i = 0; i < ai_Nospace; i++)
                {
                    lobj_StrFormater.Append(" ");
                }
                return lobj_StrFormater;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { }
        }

        /// <summary>
        /// Writes 40 dashes as one line to the writer passed in, which need not be the stored
        /// writer; a null writer makes the call throw.
        /// </summary>
        protected virtual void AddLine(StreamWriter aobj_Writer)
        {
            try
            {
                StringBuilder lobj_StrFormater = new StringBuilder();

                for (int i = 0; i < 40; i++)
                {
                    lobj_StrFormater.Append("-");
                }
                aobj_Writer.WriteLine(lobj_StrFormater);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { }
        }

        protected virtual void AddData(StreamWriter aobj_Writer, string as_Header, string as_Value)
        {

            string ls_data = string.Empty;

            try
            {

                ls_data = as_Header + as_Value;

                aobj_Writer.WriteLine(ls_data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { }
        }

        /// <summary>
        /// Text of up to 40 characters goes out as one line through AddData; longer text is cut
        /// into 40-character lines, with the remainder on a last, shorter line.
        /// </summary>
        protected virtual void AddTotalAmountInWords(string as_TotAmt)
        {
            string lb_AmtIntoWords = "";
            int li_LineNo = 0;
            int li_StartM40 = 0;
            int li_LengthM40 = 0;

            try
            {
                li_LineNo = ((as_TotAmt.Length + 39) / 40);

                if (as_TotAmt.Length > 40)
                {

                    for (int i = 1; i <= li_LineNo; i++)
                    {

                        // For 95 characters there are (95 + 39) / 40 = 3 passes. Passes 1 and 2
                        // write 40 each, and pass 3 finds 95 not above 120, so it writes the last
                        // 15 from position 80. At exactly 80 characters, pass 2 takes the else
                        // branch and writes the second 40.
                        if (as_TotAmt.Length > 40 * i)
                        {
                            // Each pass writes 40 characters, starting where the previous pass ended.
                            li_LengthM40 = 40;
                            lb_AmtIntoWords = as_TotAmt.Substring(li_StartM40, li_LengthM40); //Start 0 Length 40
                            WriteField(lb_AmtIntoWords, true);
                            li_StartM40 = 40 * i;

                        }
                        else
                        {
                            WriteField(as_TotAmt.Substring(li_StartM40), true);
                        }


                    }

                }
                else
                {
                    AddData(this._streamWriter, as_TotAmt, "");
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { }



        }

        protected virtual void AddHeadingData(StreamWriter aobj_Writer, string as_Header)
        {
            string ls_data = string.Empty;

            try
            {

                ls_data = as_Header;
                aobj_Writer.WriteLine(ls_data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { }
        }

        /// <summary>
        /// Pads the left text to 20 columns without cutting it, then adds the separator, one space
        /// and the right text. Bill, : and A1 give Bill and 16 spaces, then : A1, so the value
        /// starts in column 23; a longer left text pushes the rest to the right.
        /// </summary>
        protected virtual void AddSubHeadingData(StreamWriter aobj_Writer, string as_LeftHeader, string as_RightHeader, string as_Differenciator)
        {

            string ls_data = string.Empty;

            try
            {

                ls_data = as_LeftHeader.PadRight(20, ' ') + as_Differenciator + AddSpace(1) + (as_RightHeader);
                aobj_Writer.WriteLine(ls_data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { }
        }
        /// <summary>
        /// Pads to totalLength, then keeps the first lengthTosubstring characters; every alignment
        /// other than Left, Center included, pads on the left. Right with 1234, width 8 and 6 kept
        /// gives four spaces then 12. A lengthTosubstring above the padded length throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected virtual void WritePaddedField(string text, int totalLength, TextAlignments alignment, bool newLineAtEnd, int lengthTosubstring)
        {

            if (_streamWriter == null) return;
            string padded = "";
            if (alignment == TextAlignments.Left)
                padded = text.PadRight(totalLength, ' ').Substring(0, lengthTosubstring);

            else
                padded = text.PadLeft(totalLength, ' ').Substring(0, lengthTosubstring);

            if (newLineAtEnd)
                _streamWriter.WriteLine(padded);
            else
                _streamWriter.Write(padded);
        }
    }
}
