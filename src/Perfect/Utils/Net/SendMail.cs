/*
 * Convenience senders that each build a fresh Email, configure it with AssignGmailSSL, set the
 * subject and body, and send. They return true on success and false on any exception, so callers
 * get no error detail. getEmail separately reads an address from an XML file whose path is given
 * at construction.
 */
using System;
using System.Linq;
using System.Data;

namespace Perfect.Utils.Net
{
    public class SendMail
    {
        string EmailPath;
        public SendMail(string path)
        {
            EmailPath = path;
        }
        /// <summary>
        /// EmailPath stays null here, so getEmail reads from an empty path.
        /// </summary>
        public SendMail()
        {
        }
        public string getEmail()
        {
            DataSet ds = new DataSet();

            ds.ReadXml(EmailPath ?? string.Empty);

            // Takes the first row of one named table and column. A missing table or an empty table
            // throws.
            string Email = ds.Tables[StringLookup.ma(659911955)].Rows[0][StringLookup.ma(659911943)].ToString();
            return Email;
        }
        public bool Send1(string subject, string content)
        {
            try
            {
                // Sender, recipient and login all use the same lookup address, so the mail goes
                // back to the account that sent it.
                Perfect.Utils.Net.Email mail = new Perfect.Utils.Net.Email(StringLookup.ma(659911945), StringLookup.ma(659912426));
                mail.AddToAddress(StringLookup.ma(659911945), StringLookup.ma(659912389));
                mail.AssignGmailSSL(StringLookup.ma(659911945), StringLookup.ma(659912382));
                mail.Content(subject, content);
                mail.Send();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public bool Send1(string UserID, string password, string subject, string content, string App)
        {
            try
            {
                // UserID serves as sender, recipient and login. The display name is App plus a
                // lookup suffix.
                Perfect.Utils.Net.Email mail = new Perfect.Utils.Net.Email(UserID, App + StringLookup.ma(659912366));
                mail.AddToAddress(UserID, App + StringLookup.ma(659912366));
                mail.AssignGmailSSL(UserID, password);
                mail.Content(subject, content);
                mail.Send();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public bool Send2(string from, string yourname, string UserID, string password, string subject, string content, string App)
        {
            try
            {
                // From shows the given address and name, but the login and the recipient are both
                // UserID.
                Perfect.Utils.Net.Email mail = new Perfect.Utils.Net.Email(from, yourname);
                mail.AddToAddress(UserID, App + StringLookup.ma(659912366));
                mail.AssignGmailSSL(UserID, password);
                mail.Content(subject, content);
                mail.Send();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool Send(string subject, string content)
        {
            try
            {
                // Uses the same lookup sender and credentials as the two-argument Send1, but
                // without the AddToAddress call.
                Perfect.Utils.Net.Email mail = new Perfect.Utils.Net.Email(StringLookup.ma(659911945), StringLookup.ma(659912426));
                mail.AssignGmailSSL(StringLookup.ma(659911945), StringLookup.ma(659912382));
                mail.Content(subject, content);
                mail.Send();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
