using System;
using System.Data;
using System.Net;
using System.Net.Mail;
using System.Text;

/// <summary>
/// Sends mail through the SMTP account kept in tb_email (LimitDaohang/Admin/Email.aspx).
/// </summary>
public class email
{
    /// <summary>
    /// True when the SMTP server eHost (a port may follow as "host:port") took the mail.
    /// </summary>
    public bool Send(MailAddress from, string to, string subject, string body)
    {
        try
        {
            DataRow dr = new cylatro.Operation().loadEmail().Tables[0].Rows[0];
            string[] host = dr["eHost"].ToString().Split(':');
            SmtpClient smtp = new SmtpClient(host[0], host.Length > 1 ? int.Parse(host[1]) : 25);
            smtp.Credentials = new NetworkCredential(dr["eAccount"].ToString(), dr["ePwd"].ToString());
            MailMessage mail = new MailMessage(from, new MailAddress(to));
            mail.Subject = subject;
            mail.Body = body;
            mail.SubjectEncoding = mail.BodyEncoding = Encoding.UTF8;
            smtp.Send(mail);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
