/*
 * Signs an administrator in with ADAL and opens a remote PowerShell runspace to Exchange Online,
 * using the access token as the credential. It then reads Get-ExternalInOutlook to show whether
 * external sender identification is on and to fill two lists: entries containing "@" go to
 * addresses, the rest to domains. Changes are written back with Set-ExternalInOutlook. The form
 * shares _authContext, rs and connectionInfo across handlers, and a load (Form1_Load through
 * GetExternalInOutlook) must run before any setter, because the setters only rebuild rs from the
 * stored connectionInfo. Every write ends by reloading the form from the server, and an allow-list
 * edit first clears the whole remote list, then writes both list boxes together and writes the old
 * list back if the service rejects the new one.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using System.Linq;
using System.Threading.Tasks;

namespace SetExternalInOutlook
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Redirect URI used only in the interactive sign-in request.
        /// </summary>
        private const string uriString = "https://login.microsoftonline.com/common/oauth2/nativeclient";
        /// <summary>
        /// Client ID sent with every token request, silent and interactive alike.
        /// </summary>
        private const string sExchangeManagementShellappID = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Created lazily by GetAccessToken and then kept, so its token cache lets later silent
        /// requests run without prompting again.
        /// </summary>
        private AuthenticationContext _authContext = null;
        /// <summary>
        /// One runspace reused by every command; it is created only when null and is closed and
        /// disposed when the form closes.
        /// </summary>
        private System.Management.Automation.Runspaces.Runspace rs = null;
        /// <summary>
        /// Rebuilt on each load with the current token; the setters fall back to it when rs is
        /// null, so it must already be set by a load.
        /// </summary>
        private System.Management.Automation.Runspaces.WSManConnectionInfo connectionInfo = null;
        readonly ToolTip ToolTip1 = new ToolTip();

        public Form1()
        {
            // Controls must exist before the lines below change their text.
            InitializeComponent();
            toolStripStatusLabel4.Text = " Version " + System.Windows.Forms.Application.ProductVersion + "  ";
            Text = Program.sAppName + " (DEMO)";
            label6.Text = "You are running a demo version, " +
                "so you cannot work with allowed sender domains. " +
                "Also you unable to place more than 2 allowed sender addresses to the list.";
            // Domains are still listed after a load, but the box cannot be used.
            listBox2.Enabled = false; //no allowed sender domain for demo version
        }

        /// <summary>
        /// Tries a silent token request first, then an interactive one, and throws the caught
        /// exception only when neither produced a token. blnPS true requests the Exchange resource
        /// instead of Graph. Besides returning values, it writes the tenant ID and user name into
        /// the two labels and their Tags. Both the first and the third tuple items are the access
        /// token.
        /// </summary>
        private async Task<(string, string, string)> GetAccessToken(bool blnPS)
        {
            string sAuthority = "https://login.microsoftonline.com/common";
            string ResourcePS = "https://outlook.office365.com";
            string ResourceGraph = "https://graph.microsoft.com";

            string sErr = string.Empty;
            string sRetUserName = string.Empty;
            string sRetToken = string.Empty;
            Exception ex = null;

            AuthenticationResult authResultGraph = null;

            if (_authContext == null)
            {
                _authContext = new AuthenticationContext(sAuthority);
            }

            if (blnPS)
            {
                // The local resource variable is reused, so later requests in this method target
                // Exchange when blnPS is set.
                ResourceGraph = ResourcePS;
            }

            //try to get the token silently first
            if (authResultGraph == null)
            {
                try
                {
                    // With an empty cache this throws. The error is recorded, and the interactive
                    // attempt below runs because no token was returned.
                    authResultGraph = await _authContext.AcquireTokenSilentAsync(ResourceGraph, sExchangeManagementShellappID);
                }
                catch (Exception ex0)
                {
                    sErr = ex0.Message;
                    ex = ex0;
                }
            }

            if (authResultGraph == null)
            {
                try
                {
                    if (authResultGraph == null)
                    {
                        // PromptBehavior.Auto shows the sign-in window only when the cache cannot
                        // satisfy the request, and AnyUser lets the user choose the account.
                        authResultGraph = await _authContext.AcquireTokenAsync(ResourceGraph,
                        sExchangeManagementShellappID, new Uri(uriString), new PlatformParameters(PromptBehavior.Auto),
                        UserIdentifier.AnyUser, null);

                        await _authContext.AcquireTokenSilentAsync("https://graph.microsoft.com",
                        sExchangeManagementShellappID,
                        new UserIdentifier(authResultGraph.UserInfo.DisplayableId,
                        UserIdentifierType.RequiredDisplayableId));

                    }
                }
                catch (Exception ex2)
                {
                    sErr = ex2.Message;
                    ex = ex2;
                }
            }

            // A silent failure followed by an interactive success clears sErr here, so no error
            // reaches the caller. When both fail, ex holds the interactive exception, which
            // overwrites the silent one, and that exception is rethrown.
            if (!String.IsNullOrEmpty(sErr))
            {
                if (ex != null) //we want to know specific reason if exception is known
                {
                    if (authResultGraph == null) //we cannot get Token
                    {
                        throw ex;
                    }
                    else
                    {
                        sErr = string.Empty;
                    }
                }
            }
            string sTenantId = "Tenant ID: ";
            string sCurrentUser = "Logged in user: ";
            if (string.IsNullOrEmpty(sErr))
            {
                if (authResultGraph != null)
                {
                    // Tags keep the raw values without the label prefixes, so labelCopy_Click
                    // copies just the ID or the user name.
                    labelTenantID.Tag = authResultGraph.TenantId;
                    sTenantId += authResultGraph.TenantId;
                    labelCurrentUser.Tag = authResultGraph.UserInfo.DisplayableId;
                    sCurrentUser += authResultGraph.UserInfo.DisplayableId;
                    try
                    {
                        sRetToken = authResultGraph.AccessToken;
                    }
                    catch
                    {
                    }
                    try
                    {
                        sRetUserName = authResultGraph.UserInfo.DisplayableId;
                    }
                    catch
                    {
                    }
                }
            }

            labelTenantID.Text = sTenantId;
            string sTmp = string.Empty;
            try
            {
                // Tag is null until a sign-in succeeds. ToString then throws, the exception is
                // ignored, sTmp stays empty, and no tooltip is set.
                sTmp = labelTenantID.Tag.ToString();
            }
            catch { }
            if (!String.IsNullOrEmpty(sTmp))
            {
                ToolTip1.SetToolTip(labelTenantID, sTmp + "\nClick to copy to clipboard");
            }

            labelCurrentUser.Text = sCurrentUser;
            sTmp = string.Empty;
            try
            {
                sTmp = labelCurrentUser.Tag.ToString();
            }
            catch { }
            if (!String.IsNullOrEmpty(sTmp))
            {
                ToolTip1.SetToolTip(labelCurrentUser, sTmp + "\nClick to copy to clipboard");
            }

            return (sRetToken, sRetUserName, sRetToken);

        }

        private AuthenticationContext reassignContext(AuthenticationContext authContext)
        {
            IEnumerable<TokenCacheItem> items = authContext.TokenCache.ReadItems();
            IEnumerable<string> uniqueUsers = items.Select(e => e.Authority).Distinct();
            if (uniqueUsers.Any())
            {
                string sAuth = uniqueUsers.First();
                authContext = new AuthenticationContext(sAuth, authContext.TokenCache);
            }
            return authContext;
        }

        /// <summary>
        /// Also runs for both Refresh buttons and after every write, so each reload repeats sign-in
        /// and reading. A cancelled sign-in becomes the marker "authentication_canceled", which
        /// closes the form without a message.
        /// </summary>
        private async void Form1_Load(object sender, EventArgs e)
        {
            StartAction();
            string sErr = string.Empty;

            try
            {
                sErr = await GetExternalInOutlook();
            }
            catch (Exception ex)
            {
                if (ex.Message == "User canceled authentication")
                {
                    sErr = "authentication_canceled";
                }
                else
                {
                    sErr = "Error: '" + ex.Message + "'";
                }
            }
            // An empty string leaves the form open.
            ShowErrAndClose(sErr);
        }

        /// <summary>
        /// Any non-empty sErr closes the form. Every value except the cancel marker is first shown
        /// as a warning.
        /// </summary>
        private void ShowErrAndClose(string sErr)
        {
            if (!string.IsNullOrEmpty(sErr))
            {
                if (sErr != "authentication_canceled")
                {
                    string sCaption = Program.sAppName + " -  Warning";
                    sErr += Environment.NewLine + Environment.NewLine + "After clicking button 'OK' the application will be closed.";
                    sErr += Environment.NewLine + "Try to run the application again.";
                    MessageBox.Show(sErr, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                Close();
            }
        }

        private async Task<string> GetExternalInOutlook()
        {
            StartAction();
            // Both lists are emptied before reading, so they show only what this load returns.
            listBox1.Items.Clear();
            listBox2.Items.Clear();
            listBox1.Refresh();
            listBox2.Refresh();
            // With empty lists this disables the Delete buttons while the load runs.
            resetbuttons();
            string sErrMsg = string.Empty;

            (string Password, string AdminUserName, _) = await GetAccessToken(true);

            // The token is sent as the Basic-auth password with a "Bearer " prefix. The
            // BasicAuthToOAuthConversion query on the endpoint below tells the service to treat it
            // as an OAuth token.
            Password = "Bearer " + Password;

            // Turn the input into secure string
            System.Security.SecureString SecurePassword = new System.Security.SecureString();
            // PSCredential accepts only a SecureString, so the text is copied in one character at
            // a time.
            foreach (Char c in Password) SecurePassword.AppendChar(c);

            // Build the credential object for PowerShell Remoting
            System.Management.Automation.PSCredential myCred = new System.Management.Automation.PSCredential(AdminUserName, SecurePassword);
            // A new connectionInfo is built on every load, but an existing rs is kept below, so
            // the open runspace keeps the connection it was created with.
            connectionInfo = new System.Management.Automation.Runspaces.WSManConnectionInfo(new Uri("https://outlook.office365.com/PowerShell?BasicAuthToOAuthConversion=true"),
                   "http://schemas.microsoft.com/powershell/Microsoft.Exchange", myCred);
            // Connection options
            connectionInfo.AuthenticationMechanism = AuthenticationMechanism.Basic;
            connectionInfo.SkipCACheck = false;
            connectionInfo.SkipCNCheck = false;
            connectionInfo.NoEncryption = false;
            // Allows at most 4 redirects before the connection fails.
            connectionInfo.MaximumConnectionRedirectionCount = 4;

            //increase idle timeout
            System.Management.Automation.Remoting.PSSessionOption PSSessionOption = new System.Management.Automation.Remoting.PSSessionOption();
            // Lets the remote session sit unused for up to two hours between user actions.
            PSSessionOption.IdleTimeout = new TimeSpan(2, 0, 0);
            connectionInfo.SetSessionOptions(PSSessionOption);

            if (rs == null)
            {
                rs = System.Management.Automation.Runspaces.RunspaceFactory.CreateRunspace(connectionInfo);
                // Open and the pipeline calls below block the UI thread until they finish.
                rs.Open();
            }

            if (rs != null)
            {
                Collection<System.Management.Automation.PSObject> results1;
                using (System.Management.Automation.Runspaces.Pipeline pl = rs.CreatePipeline())
                {
                    System.Management.Automation.Runspaces.Command cmd = new System.Management.Automation.Runspaces.Command("Get-ExternalInOutlook");
                    pl.Commands.Add(cmd);
                    (sErrMsg, results1) = runInvoke(pl);
                }

                // Only the first returned object is read.
                if (results1 != null && results1.Count > 0)
                {
                    PSObject p = results1[0];
                    if (p != null)
                    {
                        //get result 
                        PSMemberInfoCollection<PSMemberInfo> mbc = p.Members;
                        // Only the text "false" counts as disabled, compared in lowercase. Any
                        // other value shows the feature as enabled and sets the button to
                        // "Disable".
                        string sResultEnabled = mbc["Enabled"].Value.ToString().ToLower();
                        if (sResultEnabled == "false")
                        {
                            buttonEnable.Text = "Enable";
                            labelStatus.Text = "DISABLED";
                            labelStatus.ForeColor = Color.Red;
                        }
                        else
                        {
                            buttonEnable.Text = "Disable";
                            labelStatus.Text = "ENABLED";
                            labelStatus.ForeColor = Color.Green;
                        }
                        buttonEnable.Enabled = true;

                        string[] sAllowedArr = mbc["AllowList"].Value.ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string s in sAllowedArr)
                        {
                            if (s.Contains("@"))
                            {
                                listBox1.Items.Add(s);
                            }
                            else
                            {
                                listBox2.Items.Add(s);
                            }
                        }
                        p = null;
                    }
                    results1 = null;
                }
            }
            // Runs only when no exception occurred. After an exception the form is closed through
            // Form1_Load instead.
            resetbuttons();
            EndAction();
            // A non-empty pipeline error makes Form1_Load warn and close the form.
            return sErrMsg;
        }

        /// <summary>
        /// Runs the pipeline and returns its output along with the text of the first error record,
        /// or the exception message if Invoke throws. ReadToEnd drains the error reader, so the
        /// final check replaces the message with "UnknownError" only when error records were left
        /// unread.
        /// </summary>
        private (string, Collection<System.Management.Automation.PSObject>) runInvoke(System.Management.Automation.Runspaces.Pipeline pl)
        {
            string sErrMsg = string.Empty;
            Collection<System.Management.Automation.PSObject> results = null;
            try
            {
                results = pl.Invoke();
                if (pl.HadErrors)
                {
                    Collection<object> cols = pl.Error.ReadToEnd();
                    if (cols != null)
                    {
                        foreach (object o in cols)
                        {
                            sErrMsg = o.ToString();
                            break;
                        }
                    }
                }
            }
            catch (Exception cex)
            {
                sErrMsg = cex.Message;
            }
            finally
            {
                // Stop runs even after a failure, so the pipeline does not stay active on the
                // shared runspace.
                pl.Stop();
            }
            if (pl.Error.Count > 0) sErrMsg = "UnknownError";
            return (sErrMsg, results);
        }

        /// <summary>
        /// The work that follows runs synchronously on the UI thread, so Refresh is needed to paint
        /// the wait cursor and the yellow "Please wait..." before the thread blocks.
        /// </summary>
        private void StartAction()
        {
            this.Cursor = Cursors.WaitCursor;
            toolStripStatusLabelEmpty.BackColor = System.Drawing.Color.Yellow;
            toolStripStatusLabelEmpty.Text = "Please wait...";
            buttonRefresh.Enabled = false;
            // Both Refresh buttons share one state and one handler.
            buttonRefresh2.Enabled = buttonRefresh.Enabled;
            this.Refresh();
        }
        /// <summary>
        /// Undoes StartAction and enables both Refresh buttons again.
        /// </summary>
        private void EndAction()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            toolStripStatusLabelEmpty.BackColor = System.Drawing.SystemColors.Control;
            toolStripStatusLabelEmpty.Text = string.Empty;
            buttonRefresh.Enabled = true;
            buttonRefresh2.Enabled = buttonRefresh.Enabled;
            this.Refresh();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns the first error record's ErrorDetails message, or its exception message when
        /// there are no details. Returns an empty string when the error stream is empty.
        /// </summary>
        private string CreateErrMsg(System.Management.Automation.PowerShell ps)
        {
            string sErrMsg = string.Empty;
            if (ps.Streams.Error.Count > 0)
            {
                if (ps.Streams.Error[0].ErrorDetails != null)
                {
                    sErrMsg = ps.Streams.Error[0].ErrorDetails.Message;
                }
                else
                {
                    if (ps.Streams.Error[0].Exception.Message != null)
                    {
                        sErrMsg = ps.Streams.Error[0].Exception.Message;
                    }
                }
            }
            return sErrMsg;
        }

        /// <summary>
        /// Reloads as on opening, so a sign-in or load error closes the form the same way.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            Form1_Load(sender, e);
        }

        /// <summary>
        /// Failures while closing or disposing the runspace are ignored so the window can still
        /// close.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (rs != null)
            {
                try
                {
                    rs.Close();
                }
                catch { }
                try
                {
                    rs.Dispose();
                }
                catch { }
            }
        }

        /// <summary>
        /// Recomputes the counts in the labels and which buttons are enabled. The assignments at
        /// the end decide the final state. Example: with 1 address and 0 domains, the labels show
        /// [1], [0] and total 1, and Add is enabled. With 2 addresses, Add turns off.
        /// </summary>
        private void resetbuttons()
        {
            int iCnt1 = listBox1.Items.Count;
            labelAllowedSenderAddresses.Text = "Allowed sender addresses [" + iCnt1.ToString().Trim() + "]:";
            labelAllowedSenderAddresses.Refresh();
            // Delete needs exactly one selected entry, because DeleteOne removes only
            // SelectedIndex.
            buttonDeleteAddress.Enabled = listBox1.SelectedItems.Count == 1;
            buttonDeleteAllAddresses.Enabled = iCnt1 > 0;

            int iCnt2 = listBox2.Items.Count;
            labelAllowedSenderDomains.Text = "Allowed sender domains [" + iCnt2.ToString().Trim() + "]:";
            labelAllowedSenderDomains.Refresh();

            int iCnt = iCnt2 + iCnt1;
            buttonAddAddress.Enabled = iCnt < 31;
            labelTotalNumber.Text = "Total number of addresses and domains: " + iCnt.ToString().Trim();

            //demo version: only 2 allowed addresses and no allowed domain
            buttonAddAddress.Enabled = iCnt1 < 2;
            buttonAddDomain.Enabled = false;
            buttonDeleteDomain.Enabled = false;
            buttonAddDomain.Enabled = false;
        }

        private void buttonEnable_Click(object sender, EventArgs e)
        {
            // The button text was set by GetExternalInOutlook, so it lowercases to "enable" or
            // "disable".
            ToggleExternalInOutlook(buttonEnable.Text.ToLower());
        }

        /// <summary>
        /// Any state other than "disable" sends Enabled true. The confirmation defaults to No, so
        /// pressing Enter does not change anything.
        /// </summary>
        private async void ToggleExternalInOutlook(string sState)
        {
            DialogResult r = System.Windows.Forms.DialogResult.No;
            string sPrompt = "Are you sure you want to " + sState + " external sender identification?";
            string sEnabled = "true";
            if (sState == "disable")
            {
                sEnabled = "false";
            }

            r = MessageBox.Show(sPrompt, "SetExternalInOutlook", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question,
                System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (r == System.Windows.Forms.DialogResult.Yes)
            {
                StartAction();
                // This call also reloads the form. If that reload fails, the form warns and closes
                // before control returns here.
                string sErr = await setExternalInOutlookState(sEnabled);
                resetbuttons();
                EndAction();
                // When the reload failed too, the window has already warned and closed.
                if (!string.IsNullOrEmpty(sErr) && !IsDisposed)
                {
                    MessageBox.Show(sErr, Program.sAppName + " -  Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Runs the command synchronously and wraps the result in an already completed Task. It
        /// needs connectionInfo from an earlier load if rs is null. The Enabled parameter is passed
        /// as a boolean.
        /// </summary>
        private Task<string> setExternalInOutlookState(string sEnabled)
        {
            string sErrMsg = string.Empty;
            if (rs == null)
            {
                rs = System.Management.Automation.Runspaces.RunspaceFactory.CreateRunspace(connectionInfo);
                rs.Open();
            }

            if (rs != null)
            {
                using (System.Management.Automation.Runspaces.Pipeline pl = rs.CreatePipeline())
                {
                    System.Management.Automation.Runspaces.Command cmd = new Command("Set-ExternalinOutlook");
                    cmd.Parameters.Add("Enabled", (sEnabled == "true"));
                    pl.Commands.Add(cmd);
                    (sErrMsg, _) = runInvoke(pl);
                }
            }
            // The reload brings the status label and button text in line with the server.
            buttonRefresh_Click(null,null);

            return Task.FromResult(sErrMsg);

        }

        /// <summary>
        /// Reads column 0 of each row in the Form3 grid and keeps values that pass
        /// Form3.IsValidEmail. Duplicates are skipped without regard to case, and the allow list is
        /// written once at the end if anything was added. Example: with 1 address stored and 3 new
        /// valid rows, the first row is added, the second shows the warning and stops the loop, and
        /// 2 addresses are written.
        /// </summary>
        private void buttonAddAddress_Click(object sender, EventArgs e)
        {
            Form3 f3 = new Form3();
            DialogResult dr = f3.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                bool blnChanged = false;
                foreach (DataGridViewRow dr3 in f3.dataGridView1.Rows)
                {
                    if (dr3.Cells[0].Value != null)
                    {
                        string sEmail = string.Empty;
                        try
                        {
                            // A cell value whose ToString fails leaves sEmail empty, so the
                            // validation check rejects it.
                            sEmail = dr3.Cells[0].Value.ToString();
                        }
                        catch
                        {
                        }

                        if (f3.IsValidEmail(sEmail))
                        {
                            bool blnFound = false;
                            foreach (var item in listBox1.Items)
                            {
                                if (String.Compare(item.ToString(), sEmail, true) == 0) //already there
                                {
                                    blnFound = true;
                                    break;
                                }
                            }
                            if (!blnFound)
                            {
                                // More than 1 means two addresses are already listed, so the loop
                                // stops instead of adding a third.
                                if (listBox1.Items.Count > 1)
                                {
                                    MessageBox.Show(@"You are running a demo version, so you  unable to place more than 2 allowed sender addresses to the list.", this.Text + " (DEMO)",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                }

                                listBox1.Items.Add(sEmail);
                                blnChanged = true;
                            }
                        }
                    }
                }
                if (blnChanged)
                {
                    setAllowList();
                }
            }
        }

        /// <summary>
        /// Works like buttonAddAddress with the Form4 grid and Form4.IsValidDomain, but with no
        /// limit on the number of entries.
        /// </summary>
        private void buttonAddDomain_Click(object sender, EventArgs e)
        {
            Form4 f4 = new Form4();
            DialogResult dr = f4.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                bool blnChanged = false;
                foreach (DataGridViewRow dr4 in f4.dataGridView1.Rows)
                {
                    if (dr4.Cells[0].Value != null)
                    {
                        string sDomain = string.Empty;
                        try
                        {
                            sDomain = dr4.Cells[0].Value.ToString();
                        }
                        catch
                        {
                        }

                        if (f4.IsValidDomain(sDomain))
                        {
                            bool blnFound = false;
                            foreach (var item in listBox2.Items)
                            {
                                if (String.Compare(item.ToString(), sDomain, true) == 0) //already there
                                {
                                    blnFound = true;
                                    break;
                                }
                            }
                            if (!blnFound)
                            {
                                listBox2.Items.Add(sDomain);
                                blnChanged = true;
                            }
                        }
                    }
                }
                if (blnChanged)
                {
                    setAllowList();
                }
            }
        }

        /// <summary>
        /// Reads the current AllowList, returns it through sPreviousAddr, and removes all of its
        /// entries at once. The entries are passed in a hashtable under the key "remove", the
        /// PowerShell syntax for taking values out of a multivalued property. sPreviousAddr stays
        /// null when nothing was read, and an empty list causes no write.
        /// </summary>
        private Task<string> clearAllowList(out string[] sPreviousAddr)
        {
            sPreviousAddr = null;
            string sErrMsg = string.Empty;
            Collection<System.Management.Automation.PSObject> results1 = null;

            // Uses rs directly, so a runspace opened by an earlier load is needed here.
            using (System.Management.Automation.Runspaces.Pipeline pl = rs.CreatePipeline())
            {
                System.Management.Automation.Runspaces.Command cmd = new Command("Get-ExternalInOutlook");
                pl.Commands.Add(cmd);
                (sErrMsg, results1) = runInvoke(pl);
            }
            if (results1 != null && results1.Count > 0)
            {
                PSObject p = results1[0];
                if (p != null)
                {
                    //get result 
                    PSMemberInfoCollection<PSMemberInfo> mbc = p.Members;
                    string[] sAllowedArr = mbc["AllowList"].Value.ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    sPreviousAddr = sAllowedArr;

                    if (sAllowedArr.Length > 0)
                    {
                        System.Collections.Hashtable hash = new System.Collections.Hashtable();
                        hash.Add("remove", sAllowedArr);

                        if (rs == null)
                        {
                            rs = System.Management.Automation.Runspaces.RunspaceFactory.CreateRunspace(connectionInfo);
                            rs.Open();
                        }

                        if (rs != null)
                        {
                            System.Management.Automation.Runspaces.Command cmd1 = new Command("Set-ExternalinOutlook");
                            cmd1.Parameters.Add("AllowList", hash);
                            using (System.Management.Automation.Runspaces.Pipeline pl = rs.CreatePipeline())
                            {
                                pl.Commands.Clear();
                                pl.Commands.Add(cmd1);
                                (sErrMsg, _) = runInvoke(pl);
                            }
                        }
                    }
                    p = null;
                }
                results1 = null;
            }
            return Task.FromResult(sErrMsg);
        }

        /// <summary>
        /// Clears the remote list, then writes both list boxes as one array. If the service rejects
        /// it, the previous list is written back. In every case where a runspace exists, the form
        /// then reloads from the server. The Task returned by clearAllowList is not awaited, but
        /// the method runs synchronously, so the clear is finished before the write.
        /// </summary>
        private Task<string> setAllowList()
        {
            string[] sPrevious = null;
            clearAllowList(out sPrevious);
            string sErrMsg = string.Empty;
            // Nothing is written when both lists are empty. More than 30 entries are refused by the
            // service, and the previous list is written back below.
            if (listBox1.Items.Count > 0 || listBox2.Items.Count > 0)
            {
                List<string> lst = new List<string>();
                foreach (var item in listBox1.Items)
                {
                    // Entries containing spaces are skipped because a list read back is split on
                    // spaces.
                    if (!string.IsNullOrEmpty((string)item) && !((string)item).Contains(" "))
                    {
                        lst.Add((string)item);
                    }
                }
                foreach (var item in listBox2.Items)
                {
                    if (!string.IsNullOrEmpty((string)item) && !((string)item).Contains(" "))
                    {
                        lst.Add((string)item);
                    }
                }
                string[] sAddresses = new string[] { };
                if (lst.Count > 0)
                {
                    sAddresses = lst.ToArray();
                }

                if (rs == null)
                {
                    rs = System.Management.Automation.Runspaces.RunspaceFactory.CreateRunspace(connectionInfo);
                    rs.Open();
                }

                if (rs != null)
                {
                    System.Management.Automation.Runspaces.Command cmd1 = new Command("Set-ExternalinOutlook");
                    cmd1.Parameters.Add("AllowList", sAddresses);
                    using (System.Management.Automation.Runspaces.Pipeline pl = rs.CreatePipeline())
                    {
                        pl.Commands.Clear();
                        pl.Commands.Add(cmd1);
                        (sErrMsg, _) = runInvoke(pl);
                    }

                    if (!string.IsNullOrEmpty(sErrMsg))
                    {
                        // The restore write replaces sErrMsg, so the error returned is from the
                        // restore, not from the rejected write.
                        MessageBox.Show("Invalid address(es) or domain(s).\n\nAfter clicking OK, the original list will be restored.", this.Text + " - input validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (sPrevious != null)
                        {
                            if (sPrevious.Length > 0)
                            {
                                cmd1 = new Command("Set-ExternalinOutlook");
                                cmd1.Parameters.Add("AllowList", sPrevious);
                                using (System.Management.Automation.Runspaces.Pipeline pl = rs.CreatePipeline())
                                {
                                    pl.Commands.Clear();
                                    pl.Commands.Add(cmd1);
                                    (sErrMsg, _) = runInvoke(pl);
                                }
                            }
                        }
                    }
                    // Reloading replaces the list boxes with what the server now holds, so local
                    // edits that were rejected disappear.
                    buttonRefresh_Click(null, null);
                }
            }
            // Also runs when both lists are empty and nothing was written, so the counts still
            // update.
            resetbuttons();
            return Task.FromResult(sErrMsg);
        }


        private void buttonDeleteAddress_Click(object sender, EventArgs e)
        {
            DeleteOne(listBox1);
        }

        private void buttonDeleteDomain_Click(object sender, EventArgs e)
        {
            DeleteOne(listBox2);
        }

        /// <summary>
        /// Removes the selected entry from the given box and rewrites the whole allow list. The
        /// control name tells an address from a domain for the prompt, and the prompt defaults to
        /// No.
        /// </summary>
        private void DeleteOne(ListBox lb)
        {
            if (lb.SelectedItems.Count == 1)
            {
                string sObj = "address";
                if (lb.Name == "listBox2") sObj = "domain";
                string sPrompt = "Are you sure you want to delete selected " + sObj + "?";
                DialogResult r = MessageBox.Show(sPrompt, "SetExternalInOutlook", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (r == System.Windows.Forms.DialogResult.Yes)
                {
                    lb.Items.RemoveAt(lb.SelectedIndex);
                    setAllowList();
                }
            }
        }

        private void buttonDeleteAllAddresses_Click(object sender, EventArgs e)
        {
            DeleteAll(listBox1);
        }

        private void buttonDeleteAllDomains_Click(object sender, EventArgs e)
        {
            DeleteAll(listBox2);
        }

        /// <summary>
        /// Empties only the given box. setAllowList then writes back the other box's entries.
        /// Example: with 2 addresses and 0 domains, deleting all addresses clears the remote list,
        /// and nothing is written after that.
        /// </summary>
        private void DeleteAll(ListBox lb)
        {
            if (lb.Items.Count > 0)
            {
                string sObj = "addresses";
                if (lb.Name == "listBox2") sObj = "domains";
                string sPrompt = "Are you sure you want to delete all " + sObj + "?";
                DialogResult r = MessageBox.Show(sPrompt, "SetExternalInOutlook", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (r == System.Windows.Forms.DialogResult.Yes)
                {
                    lb.Items.Clear();
                    setAllowList();
                }
            }
        }

        /// <summary>
        /// Both list boxes share this handler, so a selection in either one recomputes every
        /// button.
        /// </summary>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            resetbuttons();
        }

        /// <summary>
        /// Copies the raw tenant ID or user name, kept in the label's Tag after sign-in.
        /// </summary>
        private void labelCopy_Click(object sender, EventArgs e)
        {
            // The "as" cast gives null when Tag is unset, so nothing is copied before a successful
            // sign-in.
            string sTag = ((Label)sender).Tag as string;
            if (!string.IsNullOrEmpty(sTag))
            {
                Clipboard.SetText(sTag);
            }
        }

        private void toolStripStatusLabel6_Click(object sender, EventArgs e)
        {
            // Opens the target stored in the label's Tag with the system's default handler.
            System.Diagnostics.Process.Start(toolStripStatusLabel6.Tag.ToString());
        }
    }
}
