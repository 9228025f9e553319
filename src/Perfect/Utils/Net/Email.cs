/*
 * Wraps one SmtpClient and one MailMessage, both created in the constructor. The properties and
 * Add*Address methods fill the message. The Assign* methods set the client's host, port, SSL flag
 * and credentials, and Send hands the message to the client. The constructor sets no host, so an
 * Assign method must run before Send. Every Assign method writes the same client fields, so the
 * last one called wins.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Mail;

namespace Perfect.Utils.Net
{
    public class Email
    {
        SmtpClient smtp;
        MailMessage mail;
        /// <summary>
        /// The sender's display name uses UTF-8. The body defaults to HTML in UTF-8, and the port
        /// defaults to 25 until an Assign method changes it.
        /// </summary>
        public Email(string your_mail, string your_name)
        {
            MailAddress from = new MailAddress(your_mail, your_name, Encoding.UTF8);
            smtp = new SmtpClient();
            smtp.Port = 25;
            mail = new MailMessage();
            mail.From = from;
            mail.IsBodyHtml = true;
            mail.BodyEncoding = Encoding.UTF8;
        }
        //property//
        public string Subject
        {
            get { return mail.Subject; }
            set { mail.Subject = value; }
        }
        public bool isHTML
        {
            get { return mail.IsBodyHtml; }
            set { mail.IsBodyHtml = value; }
        }
        public string Body
        {
            get { return mail.Body; }
            set { mail.Body = value; }
        }
        //設定被寄件者of To的郵箱位置 -> MailAddress型態//

        public void AddToAddress(string address, string name)
        {
            // Each call appends one more recipient to the To list.
            mail.To.Add(new MailAddress(address, name, Encoding.UTF8));
        }
        //設定信件內容//
        public void Content(string subject, string textbody)
        {
            mail.Subject = subject;
            mail.Body = textbody;
        } //設定被寄件者of Bcc的郵箱位置 -> MailAddress型態//
        public void AddBccAddress(string address, string name)
        {
            mail.Bcc.Add(new MailAddress(address, name, Encoding.UTF8));
        }
        //設定被寄件者of CC的郵箱位置 -> MailAddress型態//
        public void AddCCAddess(string address, string name)
        {
            mail.CC.Add(new MailAddress(address, name, Encoding.UTF8));
        }
        public void AssignGmailSSL(string username, string password)
        {
            // The host comes from a lookup string. Port 587 and SSL are set here, replacing any
            // earlier settings.
            smtp.Host = StringLookup.ma(659899346);
            smtp.Port = 587;
            smtp.EnableSsl = true;
            smtp.Credentials = new NetworkCredential(username, password);
        }
        // 一般 Port 25
        // 支援 SSL加密 Port 587
        public void AssignSSLSmtp(string SmtpServer, int Port, string MailAddress, string Password)
        {
            smtp.Host = SmtpServer;
            smtp.Port = Port;
            smtp.EnableSsl = true;
            smtp.Credentials = new NetworkCredential(MailAddress, Password);
        }
        public void AssignSmtp(string Smtp)
        {
            // Only the host changes. Port, SSL and credentials keep their last values, which means
            // port 25 from the constructor if nothing else set it.
            smtp.Host = Smtp;
        }

        //當通過其他的SmtpServer郵箱寄出時需多使用上面的method//
        public void Send()
        {
            try
            {
                smtp.Send(mail);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
