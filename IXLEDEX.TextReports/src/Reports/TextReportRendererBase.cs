/*
 * Base for plain-text report renderers that take any DataSet. LoadData keeps a reference to the
 * DataSet as given, with no type check or copy. GenerateReport replaces any file at the given
 * path, opens a writer on it and calls the subclass's WriteReport, which reads ReportData and
 * writes through the protected helpers. The Write helpers share that one writer and do nothing
 * until it is open, and GenerateReport leaves it open, so WriteReport is the one to flush and
 * close it. Line widths in the wrapping and rule helpers are fixed at 40.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace IXLEDEX.TextReports.Reports
{
    public abstract class TextReportRendererBase : ITextReportRenderer
    {
        /// <summary>
        /// Refers to the caller's DataSet, so later changes the caller makes to it show up when
        /// WriteReport reads it.
        /// </summary>
        private DataSet _reportData;
        /// <summary>
        /// Null until GenerateReport runs; the Write helpers check it and do nothing while it is
        /// null.
        /// </summary>
        private StreamWriter _streamWriter;
        /// <summary>
        /// Empty rather than null by default, so derived classes can call ToUpper on it without a
        /// check.
        /// </summary>
        private string _reportHeaderBasis="";



        /// <summary>
        /// Invoked by GenerateReport right after the writer is opened; derived classes write the
        /// whole report here.
        /// </summary>
        protected abstract void WriteReport();

        protected StreamWriter StreamWriter
        {
            get
            {
                return this._streamWriter;
            }
        }
        protected DataSet ReportData
        {
            get
            {
                return this._reportData;
            }
         }
        protected string ReportHeaderBasis
        {
            get { return _reportHeaderBasis; }
            set { _reportHeaderBasis = value; }
        }

        /// <summary>
        /// Stores the reference only and accepts any DataSet, null included, so a wrong type shows
        /// up only when WriteReport casts it.
        /// </summary>
        public void LoadData(DataSet reportData)
        {
            try
            {
                _reportData = reportData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Deletes any existing file at filePath, so each run writes a new file; File.CreateText
        /// opens it as UTF-8, and errors opening it reach the caller.
        /// </summary>
        public void GenerateReport(string filePath)
        {
            if (File.Exists(filePath)) File.Delete(filePath);
            this._streamWriter = File.CreateText(filePath);
            this.WriteReport();
        }

        /// <summary>
        /// Left and Right write exactly totalLength characters, padding short text and cutting long
        /// text at its end. Left with Cashier in 10 gives Cashier plus 3 spaces; Right with 150.00
        /// in 10 gives 4 spaces then 150.00.
        /// </summary>
        protected virtual void WritePaddedField(string text, int totalLength, TextAlignments alignment, bool newLineAtEnd)
        {
               
            if (_streamWriter == null) return;
            string padded = "";
            if (alignment == TextAlignments.Left) 
                padded = text.PadRight(totalLength, ' ').Substring(0,totalLength);
            else if (alignment == TextAlignments.Center)
            {
                // Only left padding is added and nothing is cut. Void Bill (9 characters) in 40
                // gives (40 - 9) / 2 = 15.5, which rounds to even 16, so the result is 16 spaces
                // and the text, 25 characters.
                int noOfSpacesToPad =(int) Math.Round(((double)totalLength - (double)text.Length) / 2,MidpointRounding.ToEven);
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
        /// Writes the first totalLength characters, or all of a shorter text, with no padding;
        /// Website: (9 characters) with a limit of 11 is written whole.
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
        /// Breaks before any word that would not fit in what is left of 40 columns, and writes
        /// every word with a space after it. A word longer than 40 goes out whole on its own line
        /// and runs past the width.
        /// </summary>
        protected virtual void WriteWrappedField(string text, bool newLineAtEnd)
        {
            if (_streamWriter == null) return;
            // Counted from 40 on each call, as if the cursor were at the start of a line.
            int remainingChars = 40;
            // Splits on single spaces: a double space gives an empty word that adds one extra
            // space, and an empty text writes one space.
            string[] words = text.Split(' ');
            foreach (string word in words)
            {
                // The test ignores the trailing space, so a word that exactly fills the remaining
                // columns is followed by a space in column 41.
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
            // Without newLineAtEnd, the trailing space of the last word stays on an open line.
            if (newLineAtEnd)
                this.WriteField("", true);
        }
        /// <summary>
        /// Wraps with a first line starting at column startAt and, when maintainIndent is set,
        /// later lines starting there too. With allowWordBreak set the text is cut at exact column
        /// widths instead of between words.
        /// </summary>
        protected virtual void WriteWrappedField(string text, int startAt, bool maintainIndent, bool allowWordBreak, bool newLineAtEnd)
        {
            // In word mode with startAt 20 and no maintainIndent, words fill 20 columns on the
            // first line, and wrapped lines then take all 40 from column 0.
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
                            this.WriteField("".PadRight(startAt), false);
                        }
                        this.WriteField(word + " ", false);
                        remainingChars -= (word.Length + 1);
                    }
                }
            }
            else
            {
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
        /// Like the five-argument overload, but its output always ends with a line break. In word
        /// mode a wrapped line's indent is one column less than startAt, while its budget is still
        /// 40 - startAt.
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
                            // startAt - 1 columns of indent, never fewer than zero.
                            this.WriteField("".PadRight(Math.Max(0, startAt - 1)), false);
                        }
                        this.WriteField(word + " ", false);
                        remainingChars -= (word.Length + 1);
                    }
                }
                // This break ends the word-mode output; break mode writes its final line inside
                // the loop below.
                this.WriteField("", true);
            }
            else if (allowWordBreak)
            {
                string toBePrinted = text;
                // Ends only through break, once the rest fits. With startAt 15, maintainIndent and
                // 60 characters: 25 and a break, then 15 spaces plus 25 and a break, then 15
                // spaces plus the last 10 and a break.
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

        /// <summary>
        /// Builds ai_Nospace spaces; a count of zero or below leaves the builder empty.
        /// </summary>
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
        /// Writes a rule of 40 dashes to the writer given, which need not be the stored one; the
        /// null check of the Write helpers does not apply here.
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

        /// <summary>
        /// Writes the header immediately followed by the value, with no separator, as one line;
        /// string concatenation turns a null part into empty text.
        /// </summary>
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
        /// Prints the text in lines of at most 40 characters, through AddData when it fits on one
        /// line and through WriteField otherwise.
        /// </summary>
        protected virtual void AddTotalAmountInWords(string as_TotAmt)
        {
            string lb_AmtIntoWords = "";
            int li_LineNo = 0;
            int li_StartM40 = 0;
            int li_LengthM40 = 0;

            try
            {
                // Line count, rounded up: 41 characters give (41 + 39) / 40 = 2.
                li_LineNo = ((as_TotAmt.Length + 39) / 40);

                if (as_TotAmt.Length > 40)
                {

                    for (int i = 1; i <= li_LineNo; i++)
                    {

                        // With 41 characters, pass 1 writes the first 40 and sets the start to 40;
                        // pass 2 finds 41 not above 80 and writes the single last character.
                        if (as_TotAmt.Length > 40 * i)
                        {
                            // Each pass writes 40 characters; the next pass starts right after them.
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
        /// The left text is padded to 20 columns but never cut, so text over 20 characters moves
        /// the separator right. Name, - and a 5-character value give 20 columns, the separator, a
        /// space and the value: 27 characters.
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
        /// Pads to totalLength and then keeps the first lengthTosubstring characters, which can
        /// drop the end of the text: Left with Cash, 10 and 3 kept gives Cas. Anything but Left,
        /// Center included, pads on the left, and keeping more than the padded length throws.
        /// </summary>
        protected virtual void WritePaddedField(string text, int totalLength, TextAlignments alignment, bool newLineAtEnd,int lengthTosubstring)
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

        /// <summary>
        /// Center is handled only by the four-argument WritePaddedField.
        /// </summary>
        public enum TextAlignments { Left, Right, Center }
    }
}
