/*
 * Turns text or a file into bytes and sends them to a printer without driver formatting. On
 * Windows NT-family systems it opens the printer through the spooler, starts a RAW document and a
 * page, writes all bytes, and ends each level in reverse order. On other platforms it pipes the
 * bytes into the lp command with the raw option. Each path returns false instead of throwing when
 * the printer or the command cannot be reached, but a missing file still throws from
 * File.ReadAllBytes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace VeldeBex.Windows.Forms.Printing
{
    /// <summary>
    /// Sends text unchanged (RAW) to a printer: receipts, labels and control codes such as the
    /// cash drawer kick. On Windows through the spooler, elsewhere through the "lp" command.
    /// </summary>
    public static class TextPrinter
    {
        /// <summary>Prints the string as it is; true when the printer took it.</summary>
        public static bool SendStringToPrinter(string printerName, string text)
        {
            // Code page 437 keeps the single-byte control codes and box characters printers expect.
            Encoding encoding;
            // Code page 437 may not be available on every runtime, and the system default encoding
            // is used then; null text sends zero bytes.
            try { encoding = Encoding.GetEncoding(437); }
            catch (Exception) { encoding = Encoding.Default; }
            return SendBytesToPrinter(printerName, encoding.GetBytes(text ?? string.Empty));
        }

        /// <summary>Prints the file's bytes as they are; true when the printer took them.</summary>
        public static bool SendFileToPrinter(string printerName, string fileName)
        {
            return SendBytesToPrinter(printerName, File.ReadAllBytes(fileName));
        }

        private static bool SendBytesToPrinter(string printerName, byte[] bytes)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return SendThroughSpooler(printerName, bytes);
            return SendThroughLp(printerName, bytes);
        }

        #region Windows spooler
        /// <summary>
        /// Laid out like DOC_INFO_1 with Unicode strings, matching the wide entry point and the
        /// level 1 passed to StartDocPrinter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOCINFO
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string printerName, out IntPtr printer, IntPtr defaults);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr printer);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool StartDocPrinter(IntPtr printer, int level, [In] DOCINFO docInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr printer, byte[] bytes, int count, out int written);

        private static bool SendThroughSpooler(string printerName, byte[] bytes)
        {
            IntPtr printer;
            // If the printer cannot be opened there is no handle to close, so the method returns
            // before the try.
            if (!OpenPrinter(printerName, out printer, IntPtr.Zero)) return false;
            bool ok = false;
            try
            {
                // A null output file sends the job to the printer itself, and the RAW data type
                // passes the bytes through unchanged.
                DOCINFO doc = new DOCINFO { pDocName = "Text document", pDataType = "RAW" };
                if (StartDocPrinter(printer, 1, doc))
                {
                    if (StartPagePrinter(printer))
                    {
                        int written;
                        // Success needs the write call to succeed and to report every byte as
                        // written; a partial write gives false.
                        ok = WritePrinter(printer, bytes, bytes.Length, out written) && written == bytes.Length;
                        // Each End call runs only when its Start succeeded, and ClosePrinter runs
                        // in finally even if a call throws.
                        EndPagePrinter(printer);
                    }
                    EndDocPrinter(printer);
                }
            }
            finally
            {
                ClosePrinter(printer);
            }
            return ok;
        }
        #endregion

        /// <summary>Hands the bytes to CUPS as a raw job.</summary>
        private static bool SendThroughLp(string printerName, byte[] bytes)
        {
            ProcessStartInfo start = new ProcessStartInfo("lp");
            // Quotes are removed from the name so it stays one quoted -d argument: printer Receipt
            // gives -d "Receipt" -o raw, and an empty name leaves lp its default destination.
            start.Arguments = (string.IsNullOrEmpty(printerName) ? string.Empty : "-d \"" + printerName.Replace("\"", "") + "\" ") + "-o raw";
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            try
            {
                using (Process process = Process.Start(start))
                {
                    process.StandardInput.BaseStream.Write(bytes, 0, bytes.Length);
                    // lp reads until the end of its input, so standard input is closed before
                    // waiting for the process to exit.
                    process.StandardInput.Close();
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return false;
            }
        }
    }
}
