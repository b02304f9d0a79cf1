/*
 * Sends one email with a PDF attachment over SMTP, taking the host, port, SSL flag, credentials
 * and sender address from the "SMTPMailerSetttings" application settings. SendMail returns false
 * when those settings are absent, or when any step throws, in which case it logs the exception
 * message. It returns true once SmtpClient.Send completes. Each call creates and disposes its own
 * client and message, while the static fields keep the arguments of the latest call.
 */
using System;
using VeldeBex;
using System.Net;
using System.Net.Mail;
using System.Threading;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Common
{
    public static class POSMailer
    {
        private static SmtpClient _client;
        private static string _sender;
        private static string _receiver;
        private static string mailBody;
        private static string mailSubject;
        private static string cc;
        private static string bcc;
        private static string replyTo;
        private static string pdfFilePath;

        /// <summary>
        /// An empty recipient or MailFrom, an unreadable pdfFilePath, or an invalid replyTo all
        /// raise exceptions that end in a logged false. Empty cc and bcc are skipped.
        /// </summary>
        public static bool SendMail(string mailSubject , string mailBody, string cc, string bcc, string replyTo, string pdfFilePath, string recipient)
        {
            try
            {
                Logger.LogToFile("Going to check if SMTP Mail Server is available...");
                if (AppContext.HasSettings<SMTPMailerSetttings>("SMTPMailerSetttings"))
                {
                    var smtpClient = new SmtpClient();
                    smtpClient = new SmtpClient();
                    POSMailer.mailSubject = mailSubject;
                    POSMailer.mailBody = mailSubject;
                    POSMailer.cc = cc;
                    POSMailer.bcc = bcc;
                    POSMailer.replyTo = replyTo;
                    POSMailer.pdfFilePath = pdfFilePath;
                    _receiver = recipient;
                    POSMailer.replyTo = replyTo;
                    smtpClient.Host = AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").SMTPHost;
                    // Port and UseSSL are converted from setting values here. A non-numeric port
                    // throws FormatException, which the outer catch turns into false.
                    smtpClient.Port = Convert.ToInt32( AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").Port);
                    smtpClient.EnableSsl = Convert.ToBoolean(AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").UseSSL);
                    var login = new NetworkCredential();
                    login.UserName = AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").UserId; ;
                    login.Password = AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").Password;
                    smtpClient.Credentials = login;
                    smtpClient.Timeout = 100;
                    _sender = AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").MailFrom;
                    // Checking before the MailMessage constructor gives a readable logged reason
                    // instead of the constructor's own argument exception.
                    if (string.IsNullOrEmpty(_sender) || string.IsNullOrEmpty(_receiver)) throw new Exception("Sender and reciever not properly configured for sending mail.");

                    MailMessage message = null;
                    try
                    {
                    message = new MailMessage(_sender , _receiver);
                    message.Subject = mailSubject;
                    message.Body = mailBody;
                    if (!string.IsNullOrEmpty(cc))
                        message.CC.Add(cc);
                    if (!string.IsNullOrEmpty(bcc))
                        message.Bcc.Add(bcc);

                    Attachment attachment = null;
                    //create message attachment
                    attachment = new Attachment(pdfFilePath, System.Net.Mime.MediaTypeNames.Application.Pdf);
                    
                    message.Attachments.Add(attachment);

                    MailAddress reply = new MailAddress(replyTo);
                    message.ReplyTo = reply;

                    // 30000*10 is 300000 ms, or five minutes, for the Send call. This replaces the
                    // 100 ms set earlier.
                    smtpClient.Timeout = 30000*10;
                    smtpClient.Send(message);

                    return true;
                    }
                    finally
                    {
                        // Runs on success and failure alike, before the outer catch logs.
                        // Disposing the message also disposes its attachment, which releases the
                        // PDF file.
                        if (message != null)
                            message.Dispose();
                        smtpClient.Dispose();
                    }
                }
                else
                {
                    // Missing settings return false without writing a log entry.
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Only the exception message is logged, without its stack trace or inner
                // exception.
                Logger.LogToFile(ex.Message);
                return false;
            }
        }
    }
}
