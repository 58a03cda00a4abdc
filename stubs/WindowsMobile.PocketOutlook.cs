// Stand-in for Microsoft.WindowsMobile.PocketOutlook, the phone's messaging and contacts, which
// no machine here has. Sending an SMS appends it to sms-outbox.txt beside the program, so that
// what was sent can be read.
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public enum ContactProperty
    {
        MobileTelephoneNumber
    }

    public class SmsMessage
    {
        private readonly string _to;
        private readonly string _body;

        public SmsMessage(string to, string body)
        {
            _to = to;
            _body = body;
        }

        /// <summary>
        /// Writes a "To: number" line, the body and a blank line to the outbox file.
        /// </summary>
        public void Send()
        {
            string outbox = Path.Combine(Path.GetDirectoryName(typeof(SmsMessage).Assembly.Location), "sms-outbox.txt");
            using (StreamWriter writer = File.AppendText(outbox))
            {
                writer.WriteLine("To: " + _to);
                writer.WriteLine(_body.TrimEnd('\n'));
                writer.WriteLine();
            }
        }
    }
}
