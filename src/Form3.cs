using System;
using System.Windows.Forms;

namespace SetExternalInOutlook
{
    public partial class Form3 : Form
    {
        public Form3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True for one well-formed address: no spaces, an "@", and parsed as a mail address that
        /// equals the text (so a display name or a list of addresses fails).
        /// </summary>
        public bool IsValidEmail(string sEmail)
        {
            if (string.IsNullOrEmpty(sEmail) || sEmail.Contains(" ") || !sEmail.Contains("@"))
            {
                return false;
            }
            try
            {
                return new System.Net.Mail.MailAddress(sEmail).Address == sEmail;
            }
            catch
            {
                return false;
            }
        }
    }
}
