/*
 * Sends a PDF as an email attachment through an SMTP server. Host, port, SSL flag, credentials and
 * sender address all come from the SMTPMailerSetttings held in VeldeBex.AppContext. SendMail sends
 * synchronously and returns true once Send returns. SendSMS starts an asynchronous send and
 * returns true as soon as it is started, leaving the outcome to SendCompletedCallback, which only
 * logs it. Both methods copy their arguments into static fields shared by all calls, install a
 * process-wide certificate validation callback, and turn any exception into a logged message and a
 * false result.
 */
using IXLEDEX.Common;
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace IXLEDEX.Report.UI
{
    public static class POSMailer
    {
        private static SmtpClient _client;
        /// <summary>
        /// Holds the sender and recipient of the latest call; each send overwrites them.
        /// </summary>
        private static string _sender;
        private static string _receiver;

        private static string mailBody;
        private static string mailSubject;
        private static string cc ;         
        private static string bcc;
        private static string replyTo;
        private static string pdfFilePath;


        /// <summary>
        /// Returns false when no settings exist, when sender or recipient is empty, or when
        /// building or sending the message throws. cc and bcc are handed to the address collections
        /// only when non-empty.
        /// </summary>
        public static bool SendMail(string mailSubject, string mailBody, string cc, string bcc, string replyTo, string pdfFilePath, string recipient)
        {
            
            try
            {
                VeldeBex.Logger.LogToFile("Going to check if SMTP Mail Server is available...");

                // Each GetSetting call below reads this same named entry again.
                if (VeldeBex.AppContext.HasSettings<SMTPMailerSetttings>("SMTPMailerSetttings"))
                {
                    VeldeBex.Logger.LogToFile("SMTP Mail Server is available...");

                    SmtpClient client = new SmtpClient();

                    client = new SmtpClient();

                    POSMailer.mailSubject = mailSubject;
                    POSMailer.mailBody = mailSubject;
                    POSMailer.cc = cc;
                    POSMailer.bcc = bcc;
                    POSMailer.replyTo = replyTo;
                    POSMailer.pdfFilePath = pdfFilePath;

                    _receiver = recipient;
                 

                    POSMailer.replyTo = replyTo;
                    _receiver = recipient;
                    client.Host = VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").SMTPHost;
                    // Port and UseSSL go through Convert, so a value it cannot turn into an int or
                    // bool throws; the outer catch then logs it and returns false.
                    client.Port = Convert.ToInt32(VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").Port);
                    client.EnableSsl = Convert.ToBoolean(VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").UseSSL);
                    var credential = new NetworkCredential();
                    credential.UserName = VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").UserId;
                    credential.Password = VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").Password;
                    client.Credentials = credential;
                    // Sets the global ServicePointManager callback, which stays in place after
                    // this method returns and applies to later TLS connections in the process.
                    IgnoreBadCertificates();


                    client.Timeout = 100;


                    _sender = VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").MailFrom;
                    // An empty MailFrom setting or an empty recipient throws here, and the outer
                    // catch turns that into a logged false result.
                    if (string.IsNullOrEmpty(_sender) || string.IsNullOrEmpty(_receiver))
                        throw new Exception("Sender and reciever not properly configured for sending mail.");

                    MailMessage message = new MailMessage(_sender, _receiver);
                    message.Subject = mailSubject;
                    message.Body = mailBody;

                    if (!string.IsNullOrEmpty(cc))
                        message.CC.Add(cc);

                    if (!string.IsNullOrEmpty(bcc))
                        message.Bcc.Add(bcc);

                    // replyTo must be a valid address. A null, empty or malformed value throws, so
                    // no mail is sent.
                    MailAddress fromMail = new MailAddress(replyTo);
                    message.ReplyTo = fromMail;

                    // Opens the file at pdfFilePath and labels it application/pdf; a missing file
                    // throws before any send is tried.
                    Attachment attachment = new Attachment(pdfFilePath, System.Net.Mime.MediaTypeNames.Application.Pdf);
                    message.Attachments.Add(attachment);
                    // Timeout is in milliseconds, so Send waits up to 30 seconds before failing.
                    client.Timeout = 30000;
                    
                    // The finally block disposes the message, which releases the attachment's
                    // file, and the client, whether or not Send throws. An exception from Send
                    // still reaches the outer catch.
                    try
                    {
                        client.Send(message);
                        return true;
                    }
                    finally
                    {
                        message.Dispose();
                        client.Dispose();
                    }
                }
                else
                {
                    VeldeBex.Logger.LogToFile("SMTP Mail Server is not available...");
                    return false;
                }

            }
            catch (Exception expmsg)
            {
                VeldeBex.Logger.LogToFile(expmsg.Message);
                return false;
            }
        }


      


        /// <summary>
        /// Uses the same setup as SendMail but without cc, bcc or reply-to, and sends with
        /// SendAsync. A true result means only that the send was started; delivery errors show up
        /// only in the log written by SendCompletedCallback.
        /// </summary>
        public static bool SendSMS(string mailSubject, string mailBody, string pdfFilePath, string recipient)
        {

            try
            {
               
                VeldeBex.Logger.LogToFile("Going to check if SMTP Mail Server is available...");

                if (VeldeBex.AppContext.HasSettings<SMTPMailerSetttings>("SMTPMailerSetttings"))
                {
                    VeldeBex.Logger.LogToFile("SMTP Mail Server is available...");

                    SmtpClient client = new SmtpClient();

                    client = new SmtpClient();

                    POSMailer.mailSubject = mailSubject;
                    POSMailer.mailBody = mailSubject;
                    POSMailer.pdfFilePath = pdfFilePath;

                    _receiver = recipient;


                    _receiver = recipient;
                    client.Host = VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").SMTPHost;
                    client.Port = Convert.ToInt32(VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").Port);
                    client.EnableSsl = Convert.ToBoolean(VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").UseSSL);
                    var credential = new NetworkCredential();
                    credential.UserName = VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").UserId;
                    credential.Password = VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").Password;
                    client.Credentials = credential;
                    IgnoreBadCertificates();
                   

                    _sender = VeldeBex.AppContext.GetSetting<SMTPMailerSetttings>("SMTPMailerSetttings").MailFrom;
                    if (string.IsNullOrEmpty(_sender) || string.IsNullOrEmpty(_receiver))
                        throw new Exception("Sender and reciever not properly configured for sending mail.");

                    MailMessage message = new MailMessage(_sender, _receiver);
                    message.Subject = mailSubject;
                    message.Body = mailBody;

                    Attachment attachment = new Attachment(pdfFilePath, System.Net.Mime.MediaTypeNames.Application.Pdf);
                    message.Attachments.Add(attachment);
                    client.Timeout = 30000;

                    // Both handlers run on completion in the order they are added: first the
                    // logging callback, then disposal. Disposing the message and client must wait
                    // until the asynchronous send is over.
                    client.SendCompleted += new SendCompletedEventHandler(SendCompletedCallback);
                    client.SendCompleted += (s, e) => { message.Dispose(); client.Dispose(); };
                    // This string comes back as e.UserState and prefixes the log lines written in
                    // SendCompletedCallback.
                    String userState = "Text Local";

                    client.SendAsync(message, userState);

                    return true;
                }
                else
                {
                    VeldeBex.Logger.LogToFile("SMTP Mail Server is not available...");
                    return false;
                }


            }
            catch (Exception expmsg)
            {
                VeldeBex.Logger.LogToFile(expmsg.Message);
                return false;
            }
        }

        private static  bool _mailSent = false;
        /// <summary>
        /// Logs the outcome of a SendAsync call, tagging error and cancel lines with the user-state
        /// token, and sets _mailSent after each completion.
        /// </summary>
        private static void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
        {
            // Get the unique identifier for this asynchronous operation.
            String token = (string)e.UserState;

            if (e.Cancelled)
            {
                VeldeBex.Logger.LogToFile(string.Format("[{0}] Send canceled.", token));
            }
            if (e.Error != null)
            {
                VeldeBex.Logger.LogToFile(string.Format("[{0}] {1}", token, e.Error.ToString())); 
            }
            else
            {
                VeldeBex.Logger.LogToFile(string.Format("Message sent.Acknowledgement received")); 
            }

            _mailSent = true;
        }




        /// <summary>
        /// Assigning the callback replaces any callback set elsewhere in the process for
        /// connections that use ServicePointManager.
        /// </summary>
        public static void IgnoreBadCertificates()
        {
            ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertifications;
        }

        /// <summary>
        /// Returning true only for SslPolicyErrors.None means any certificate error fails the TLS
        /// handshake, so the send throws and is logged as a failure.
        /// </summary>
        private static bool AcceptAllCertifications(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }


    }
}
