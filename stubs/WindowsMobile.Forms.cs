// Stand-in for Microsoft.WindowsMobile.Forms.ChooseContactDialog, the phone's contact picker,
// which no machine here has. It is a small dialog listing the phone book kept in contacts.txt
// beside the program, one "name;number" a line (no file: an empty list).
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Microsoft.WindowsMobile.Forms
{
    public class ChooseContactDialog : Form
    {
        public ListBox Contacts = new ListBox();
        public Button OkButton = new Button();
        public Button CancelButtonControl = new Button();

        /// <summary>
        /// These three settings are stored here but never read, so every valid line of contacts.txt
        /// is listed. The real picker uses them to decide which contacts and properties it offers
        /// and whether a new contact can be chosen.
        /// </summary>
        public bool ChooseContactOnly { get; set; }
        public bool AllowNewContactSelection { get; set; }
        public ContactProperty[] RequiredProperties { get; set; }

        public ChooseContactDialog()
        {
            string book = Path.Combine(Path.GetDirectoryName(typeof(ChooseContactDialog).Assembly.Location), "contacts.txt");
            if (File.Exists(book))
            {
                foreach (string line in File.ReadAllLines(book))
                {
                    if (line.IndexOf(';') > 0)
                        Contacts.Items.Add(line);
                }
            }
            Contacts.Dock = DockStyle.Fill;
            OkButton.Text = "OK";
            OkButton.DialogResult = DialogResult.OK;
            OkButton.Dock = DockStyle.Bottom;
            OkButton.Enabled = false;
            CancelButtonControl.Text = "Cancel";
            CancelButtonControl.DialogResult = DialogResult.Cancel;
            CancelButtonControl.Dock = DockStyle.Bottom;
            Contacts.SelectedIndexChanged += delegate { OkButton.Enabled = Contacts.SelectedIndex >= 0; };
            Controls.Add(Contacts);
            Controls.Add(OkButton);
            Controls.Add(CancelButtonControl);
            Text = "Contacts";
            ClientSize = new Size(240, 300);
            AcceptButton = OkButton;
            CancelButton = CancelButtonControl;
        }

        public string SelectedContactName
        {
            get { return Field(0); }
        }

        public string SelectedPropertyValue
        {
            get { return Field(1); }
        }

        private string Field(int index)
        {
            if (Contacts.SelectedIndex < 0)
                return "";
            return ((string)Contacts.SelectedItem).Split(new char[] { ';' }, 2)[index].Trim();
        }
    }
}
