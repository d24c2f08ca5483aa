/*
 * Emails a JSON file as an attachment over SMTP when the MTM settings allow it, taking the server,
 * port and recipient from ConfigManager. OnSendEmail checks the settings and passes everything to
 * SendEmail, which builds the message, connects with STARTTLS, authenticates and sends.
 */
using System;
using System.IO;
using MellaRix.Configuration;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using UnityEngine;

namespace MellaRix.Email
{
    public class EmailSenderManager : Singleton<EmailSenderManager>
    {
        #region Method

        public void OnSendEmail(string jsonFilePath)
        {
            // Nothing is sent unless sending by email is switched on in the MTM settings.
            if (!ConfigManager.Instance.MTM.ByЕmail) return;

            string smtpServer = ConfigManager.Instance.MTM.SmtpServer;
            int port = ConfigManager.Instance.MTM.SmtpPort;
            string fromEmail = "sender@mail.example";
            string password = "<SMTP_PASSWORD>";
            string toEmail = ConfigManager.Instance.MTM.ToЕmail;

            // An empty recipient also skips sending.
            if (toEmail == "") return;
            
            
            // Отправка письма и получение результата
            SendEmail(smtpServer, port, fromEmail, password, toEmail, jsonFilePath);
        }

        /// <summary>
        /// The result is only logged; OnSendEmail ignores the returned value.
        /// </summary>
        private bool SendEmail(string smtpServer, int port, string fromEmail, string password, string toEmail, string jsonFilePath)
        {
            MimeMessage message = new MimeMessage();
            message.From.Add(new MailboxAddress("XR-EASY MTM", fromEmail));
            message.To.Add(new MailboxAddress("", toEmail));
            message.Subject = "Automatically sent .json file from Android";

            BodyBuilder bodyBuilder = new BodyBuilder();
            bodyBuilder.TextBody = "Hello,\n\nIn the attachment you will find the desired data.\n\nGreetings.";

            // A missing file stops the send before any connection is opened.
            if (File.Exists(jsonFilePath))
            {
                bodyBuilder.Attachments.Add(jsonFilePath);
            }
            else
            {
                Debug.LogError("The file does not exist: " + jsonFilePath);
                return false; // Если файл не существует, возвращаем false
            }

            message.Body = bodyBuilder.ToMessageBody();

            using (SmtpClient client = new SmtpClient())
            {
                // Any failure in connecting, logging in or sending is caught, logged and returned
                // as false.
                try
                {
                    client.Connect(smtpServer, port, SecureSocketOptions.StartTls);
                    client.Authenticate(fromEmail, password);
                    client.Send(message);
                    // Disconnect(true) sends QUIT so the session ends cleanly.
                    client.Disconnect(true);
                    Debug.Log("Email sent successfully!");
                    return true; // Письмо отправлено успешно
                }
                catch (Exception ex)
                {
                    Debug.LogError("Sending error: " + ex.Message);
                    return false; // Возникла ошибка при отправке
                }
            }
        }
        #endregion
    }
}
