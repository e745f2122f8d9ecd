/*
 * Drives Form1 through its own controls and private members against a local organisation kept in a
 * state file. The constructor points STANDIN_EXCHANGE_FILE at a fresh temp file and
 * STANDIN_SIGNIN_ACCOUNT at one account before each test. Start seeds the state lines and shows
 * the form, actions go through buttons or reflection, and Stored reads back what was written.
 * Answer closes the modal dialogs an action opens and records their captions. Dispose closes every
 * open form and deletes the file, so no test sees another's windows or state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using SetExternalInOutlook;
using Xunit;

// The tests share environment variables and windows, and Mono's GDI+ can't draw from two threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Form1Tests : IDisposable
{
    private const string Account = "admin@contoso.onmicrosoft.com";
    /// <summary>
    /// GetTempFileName creates an empty file, and an empty file reads as a disabled organisation
    /// with an empty allow list.
    /// </summary>
    private readonly string stateFile = Path.GetTempFileName();

    public Form1Tests()
    {
        // Environment variables are process-wide, so they are reset here before each test,
        // including after tests that clear the sign-in account.
        Environment.SetEnvironmentVariable("STANDIN_EXCHANGE_FILE", stateFile);
        Environment.SetEnvironmentVariable("STANDIN_SIGNIN_ACCOUNT", Account);
    }

    public void Dispose()
    {
        // ToList copies the forms first, because closing a form changes Application.OpenForms
        // while it is being enumerated.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
        {
            form.Close();
        }
        File.Delete(stateFile);
    }

    /// <summary>Writes the organisation's state, then opens Form1 as Program.Main does.</summary>
    private Form1 Start(params string[] state)
    {
        // The state is written before the form is created, because Show raises Load, which reads
        // it.
        File.WriteAllLines(stateFile, state);
        Form1 form = new Form1();
        form.Show();
        return form;
    }

    private string[] Stored()
    {
        return File.ReadAllLines(stateFile);
    }

    private static T Get<T>(Form1 form, string field)
    {
        // Reads a private instance field by name; a renamed field makes GetField return null and
        // the test fail with a NullReferenceException.
        return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    private static void Call(object target, string method, params object[] args)
    {
        // GetType finds inherited protected members too, such as a control's OnClick; an exception
        // thrown by the method arrives wrapped in a TargetInvocationException.
        target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
    }

    private static string[] Items(Form1 form, string listBox)
    {
        return Get<ListBox>(form, listBox).Items.Cast<string>().ToArray();
    }

    /// <summary>
    /// Runs the action and answers each message box or dialog it opens with the result, after
    /// fill has had the dialog; returns their captions in order.
    /// </summary>
    private static List<string> Answer(DialogResult result, Action action, Action<Form> fill = null)
    {
        List<string> captions = new List<string>();
        // A Windows Forms timer ticks on the UI thread through the message loop that a modal
        // dialog runs, so Tick fires while action is still blocked inside the dialog.
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (sender, e) =>
            {
                // Only modal forms still at DialogResult.None are answered, so a dialog that was
                // answered but has not yet closed is not counted twice.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
                {
                    captions.Add(box.Text);
                    // fill runs before the result is set, because setting DialogResult on a modal
                    // form closes it.
                    fill?.Invoke(box);
                    box.DialogResult = result;
                }
            };
            timer.Start();
            action();
        }
        return captions;
    }

    [Fact]
    public void Load_ShowsTheStateAndBothLists()
    {
        // One entry with "@" and one without: the assertions expect it split into the address list
        // and the domain list, so the total is 1 + 1 = 2.
        Form1 form = Start("Enabled=True", "AllowList=alice@contoso.com", "AllowList=fabrikam.com");
        Assert.Equal("SetExternalInOutlook (DEMO)", form.Text);
        Assert.Equal("ENABLED", Get<Label>(form, "labelStatus").Text);
        Assert.Equal("Disable", Get<Button>(form, "buttonEnable").Text);
        Assert.Equal(new[] { "alice@contoso.com" }, Items(form, "listBox1"));
        Assert.Equal(new[] { "fabrikam.com" }, Items(form, "listBox2"));
        Assert.Equal("Allowed sender addresses [1]:", Get<Label>(form, "labelAllowedSenderAddresses").Text);
        Assert.Equal("Total number of addresses and domains: 2", Get<Label>(form, "labelTotalNumber").Text);
        Assert.Equal("Logged in user: " + Account, Get<Label>(form, "labelCurrentUser").Text);
    }

    [Fact]
    public void Load_Failures_CloseTheWindow()
    {
        // A cancelled sign-in closes the window without a warning; a new cache has nobody to sign in silently.
        Environment.SetEnvironmentVariable("STANDIN_SIGNIN_ACCOUNT", null);
        Form1 form = new Form1();
        // TokenCache.DefaultShared is static and keeps accounts stored by earlier sign-ins for the
        // whole run; a new TokenCache is empty, so the silent sign-in throws, and with no account
        // the interactive one is cancelled too.
        typeof(Form1).GetField("_authContext", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(form, new AuthenticationContext("https://login.microsoftonline.com/common", new TokenCache()));
        // No dialog opens, so Answer returns an empty list of captions.
        Assert.Empty(Answer(DialogResult.OK, form.Show));
        Assert.True(form.IsDisposed);

        // An error from the service brings a warning, then the window closes.
        Environment.SetEnvironmentVariable("STANDIN_SIGNIN_ACCOUNT", Account);
        // A line without "=" makes the organisation's state unreadable, so Get-ExternalInOutlook
        // throws InvalidDataException.
        File.WriteAllText(stateFile, "damaged");
        form = new Form1();
        Assert.Equal(new[] { "SetExternalInOutlook -  Warning" }, Answer(DialogResult.OK, form.Show));
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void Enable_AfterYes_SetsTheFlagAndShowsIt()
    {
        Form1 form = Start("Enabled=False");
        Button button = Get<Button>(form, "buttonEnable");
        Assert.Equal("Enable", button.Text);
        // Yes answers the confirmation that the click opens.
        Answer(DialogResult.Yes, button.PerformClick);
        // The allow list is empty, so only the Enabled line is written.
        Assert.Equal(new[] { "Enabled=True" }, Stored());
        Assert.Equal("ENABLED", Get<Label>(form, "labelStatus").Text);
        Assert.Equal("Disable", button.Text);
    }

    [Fact]
    public void Refresh_ReloadsTheChangedState()
    {
        Form1 form = Start("Enabled=False");
        // The state changes behind the open form, so the list can only show bob after a refresh
        // runs Get-ExternalInOutlook again.
        File.WriteAllLines(stateFile, new[] { "Enabled=True", "AllowList=bob@contoso.com" });
        Get<Button>(form, "buttonRefresh2").PerformClick();
        Assert.Equal("ENABLED", Get<Label>(form, "labelStatus").Text);
        Assert.Equal(new[] { "bob@contoso.com" }, Items(form, "listBox1"));

        // A sign-in cancelled during a refresh closes the window, as on loading.
        Environment.SetEnvironmentVariable("STANDIN_SIGNIN_ACCOUNT", null);
        typeof(Form1).GetField("_authContext", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(form, new AuthenticationContext("https://login.microsoftonline.com/common", new TokenCache()));
        Get<Button>(form, "buttonRefresh").PerformClick();
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void AddAddress_StoresValidNewAddressesUpToTheDemoLimit()
    {
        Form1 form = Start("Enabled=True", "AllowList=fabrikam.com");
        // Trace: alice is new; "not an address" fails for its spaces; ALICE matches alice
        // regardless of case and is not counted; bob is the second new address and carol, the
        // third, is refused.
        List<string> captions = Answer(DialogResult.OK, Get<Button>(form, "buttonAddAddress").PerformClick, box =>
        {
            if (box is Form3)
            {
                foreach (string s in new[] { "alice@contoso.com", "not an address", "ALICE@contoso.com", "bob@contoso.com", "carol@contoso.com" })
                {
                    // The grid has one column, so each row holds one candidate address.
                    box.Controls.OfType<DataGridView>().Single().Rows.Add(s);
                }
            }
        });
        // The third new address brings the demo warning and is not stored.
        Assert.Equal(new[] { "Add allowed sender addresses", "SetExternalInOutlook (DEMO) (DEMO)" }, captions);
        // Addresses are stored ahead of the domains, in the order they were added.
        Assert.Equal(new[] { "Enabled=True", "AllowList=alice@contoso.com", "AllowList=bob@contoso.com", "AllowList=fabrikam.com" }, Stored());
        Assert.Equal(new[] { "alice@contoso.com", "bob@contoso.com" }, Items(form, "listBox1"));
    }

    [Fact]
    public void DeleteAddress_RemovesTheSelectedOne()
    {
        Form1 form = Start("Enabled=True", "AllowList=alice@contoso.com", "AllowList=bob@contoso.com", "AllowList=fabrikam.com");
        // The button deletes the list box's selected item, so it is selected first.
        Get<ListBox>(form, "listBox1").SelectedItem = "bob@contoso.com";
        Answer(DialogResult.Yes, Get<Button>(form, "buttonDeleteAddress").PerformClick);
        Assert.Equal(new[] { "Enabled=True", "AllowList=alice@contoso.com", "AllowList=fabrikam.com" }, Stored());
        Assert.Equal(new[] { "alice@contoso.com" }, Items(form, "listBox1"));
    }

    [Fact]
    public void DeleteAllAddresses_KeepsTheDomains()
    {
        Form1 form = Start("Enabled=True", "AllowList=alice@contoso.com", "AllowList=bob@contoso.com", "AllowList=fabrikam.com");
        Answer(DialogResult.Yes, Get<Button>(form, "buttonDeleteAllAddresses").PerformClick);
        Assert.Equal(new[] { "Enabled=True", "AllowList=fabrikam.com" }, Stored());
        Assert.Empty(Items(form, "listBox1"));
        Assert.Equal(new[] { "fabrikam.com" }, Items(form, "listBox2"));
    }

    [Fact]
    public void SetAllowList_SkipsSpacesAndWritesBackARefusedList()
    {
        Form1 form = Start("Enabled=True", "AllowList=alice@contoso.com");
        ListBox addresses = Get<ListBox>(form, "listBox1");
        // Added straight to the list box, so it skips the dialog's address check.
        addresses.Items.Add("bob smith@contoso.com");
        Call(form, "setAllowList");
        Assert.Equal(new[] { "Enabled=True", "AllowList=alice@contoso.com" }, Stored());

        // Over 1 KB in all: the service refuses it.
        addresses.Items.Add(new string('x', 1100) + "@contoso.com");
        Assert.Equal(new[] { "SetExternalInOutlook (DEMO) - input validation" }, Answer(DialogResult.OK, () => Call(form, "setAllowList")));
        Assert.Equal(new[] { "Enabled=True", "AllowList=alice@contoso.com" }, Stored());
        Assert.Equal(new[] { "alice@contoso.com" }, Items(form, "listBox1"));

        // More than 30 entries: refused and written back too, not left cleared.
        Get<ListBox>(form, "listBox2").Items.AddRange(Enumerable.Range(1, 30).Select(i => "domain" + i + ".com").ToArray());
        Assert.Equal(new[] { "SetExternalInOutlook (DEMO) - input validation" }, Answer(DialogResult.OK, () => Call(form, "setAllowList")));
        Assert.Equal(new[] { "Enabled=True", "AllowList=alice@contoso.com" }, Stored());
    }

    [Fact]
    public void ClickOnTenantId_CopiesIt()
    {
        Form1 form = Start("Enabled=False");
        Label tenant = Get<Label>(form, "labelTenantID");
        // OnClick raises the label's Click event without a mouse.
        Call(tenant, "OnClick", EventArgs.Empty);
        Assert.Equal(tenant.Text, "Tenant ID: " + Clipboard.GetText());
    }

    [Fact]
    public void Exit_ClosesTheRemoteSession()
    {
        Form1 form = Start("Enabled=False");
        // The runspace is kept so that it can be used after the form is gone.
        Runspace rs = Get<Runspace>(form, "rs");
        Get<Button>(form, "buttonExit").PerformClick();
        Assert.True(form.IsDisposed);
        // Exit closes the runspace, so Invoke finds it not open and throws.
        Pipeline pl = rs.CreatePipeline();
        pl.Commands.Add(new Command("Get-ExternalInOutlook"));
        Assert.Throws<InvalidOperationException>(() => pl.Invoke());
    }

    [Fact]
    public void IsValidEmail_TakesOneWellFormedAddress()
    {
        Form3 f3 = new Form3();
        Assert.True(f3.IsValidEmail("alice@contoso.com"));
        Assert.False(f3.IsValidEmail(""));
        Assert.False(f3.IsValidEmail("alice smith@contoso.com"));
        Assert.False(f3.IsValidEmail("contoso.com"));
        // MailAddress accepts the display name form, but its Address is only the part in angle
        // brackets, which differs from the text.
        Assert.False(f3.IsValidEmail("Alice <alice@contoso.com>"));
    }

    [Fact]
    public void IsValidDomain_TakesADnsNameWithADot()
    {
        Form4 f4 = new Form4();
        Assert.True(f4.IsValidDomain("fabrikam.com"));
        Assert.False(f4.IsValidDomain("fabrikam"));
        // An "@" is not allowed in a DNS host name, so CheckHostName does not return Dns.
        Assert.False(f4.IsValidDomain("alice@fabrikam.com"));
        Assert.False(f4.IsValidDomain("fab rikam.com"));
        // This has dots, but CheckHostName reports it as IPv4, not Dns.
        Assert.False(f4.IsValidDomain("10.0.0.1"));
    }
}
