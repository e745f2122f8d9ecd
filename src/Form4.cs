using System;

namespace SetExternalInOutlook
{
    /// <summary>
    /// The dialog of Form3, for domains.
    /// </summary>
    public partial class Form4 : Form3
    {
        public Form4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True for a DNS domain name with at least one dot (so no "@", space or IP address).
        /// </summary>
        public bool IsValidDomain(string sDomain)
        {
            return sDomain != null && sDomain.Contains(".") && Uri.CheckHostName(sDomain) == UriHostNameType.Dns;
        }
    }
}
