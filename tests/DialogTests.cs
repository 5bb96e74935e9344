using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExchangeStandIn;
using Microsoft.Exchange.WebServices.Data;
using NorviNia;
using Paravit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the real dialog against the server stand-in, started here on a free localhost port. Each
/// message box is closed by a timer on the test's thread, which keeps its text in shown.
/// </summary>
public class DialogTests : IDisposable
{
    private const string User = "user@example.com";

    private const string Password = "secret";

    private readonly string work = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    private readonly string local;

    private readonly string mailbox;

    private readonly EwsServer server;

    private readonly StringWriter requests = new StringWriter();

    private readonly List<string> shown = new List<string>();

    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer {Interval = 50};

    private DialogResult answer = DialogResult.OK;

    public DialogTests()
    {
        local = Path.Combine(work, "mail");
        mailbox = Path.Combine(work, "mailbox");
        Directory.CreateDirectory(Path.Combine(local, "A", "B", "C"));
        Directory.CreateDirectory(Path.Combine(local, "D"));
        // Port 0 lets the system pick a free loopback port; the probe is stopped at once so the
        // server can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint) probe.LocalEndpoint).Port;
        probe.Stop();
        // Redirected before the server starts, so every line Serve logs per request lands in
        // requests; the tests that expect it empty rely on this.
        Console.SetOut(requests);
        server = new EwsServer(mailbox, User, Password, port);
        Environment.SetEnvironmentVariable("OFFICE365_URL", "http://localhost:" + port + "/EWS/Exchange.asmx");
        // A Windows Forms timer ticks on the UI thread, so it also runs inside a modal box's own
        // message loop and inside DoEvents. Each box is closed by setting its DialogResult within
        // about 50 ms. Its text is read first from the private msgbox_text field. The list is
        // copied first because closing a box changes OpenForms.
        timer.Tick += (sender, e) =>
        {
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                shown.Add((string) box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.DialogResult = answer;
            }
        };
        timer.Start();
    }

    /// <summary>
    /// The timer is stopped first so no box is answered during teardown. Stopping the server makes
    /// its waiting GetContext fail, which ends Serve.
    /// </summary>
    public void Dispose()
    {
        timer.Dispose();
        foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
        server.Stop();
        Directory.Delete(work, true);
    }

    /// <summary>
    /// CreateDialog sets SERVER itself, so the connection type is overwritten afterwards. DoEvents
    /// lets the messages queued by showing the form run before the test touches its controls.
    /// </summary>
    private ExportOffice365 Open(string connectionType)
    {
        var dialog = Program.CreateDialog(local);
        dialog.SERVER = connectionType;
        dialog.Show();
        Application.DoEvents();
        return dialog;
    }

    /// <summary>
    /// Searches all nested controls by the name StringTable.Get gives for the id. Single throws
    /// when no control or more than one carries it, so a wrong id fails the test at once.
    /// </summary>
    private static T Find<T>(Form dialog, int nameId) where T : Control
    {
        return (T) dialog.Controls.Find(StringTable.Get(nameId), true).Single();
    }

    private void Login(Form dialog, string user, string password)
    {
        Find<TextBox>(dialog, 7074).Text = user;
        Find<TextBox>(dialog, 7030).Text = password;
        Find<Button>(dialog, 7186).PerformClick();
    }

    /// <summary>
    /// Keeps the message loop running every 20 ms, so the timer can close boxes, until the text for
    /// id has been shown or 30 seconds pass. The final Assert turns a timeout into a failure.
    /// </summary>
    private void PumpUntilShown(int id)
    {
        var deadline = DateTime.Now.AddSeconds(30);
        while (!shown.Contains(StringTable.Get(id)) && DateTime.Now < deadline)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }

        Assert.Contains(StringTable.Get(id), shown);
    }

    /// <summary>
    /// Lists every directory below the mailbox as a relative path, sorted; Length + 1 also drops
    /// the separator. The NAME.class files the server writes are files and so are not listed.
    /// </summary>
    private string[] MailboxFolders()
    {
        return Directory.GetDirectories(mailbox, "*", SearchOption.AllDirectories)
            .Select(d => d.Substring(mailbox.Length + 1)).OrderBy(d => d).ToArray();
    }

    [Fact]
    public void StartOpensTheDialogOnTheCheckedFolderTree()
    {
        var dialog = Program.CreateDialog(local);
        // AddFolder goes depth first with subfolders sorted by name, giving root, A, A/B, A/B/C,
        // D. The root node's text is the full path, so each FullPath is absolute, for example
        // local + "/A/B/C". The expected paths are written with '/', the value
        // Path.DirectorySeparatorChar has on Unix.
        Assert.Equal(new[] {"", "A", "A/B", "A/B/C", "D"}.Select(p => Path.Combine(local, p).TrimEnd('/')),
            dialog.FolderList.Select(f => f.TreeNode.FullPath));
        Assert.All(dialog.FolderList, f => Assert.True(f.TreeNode.Checked));
        Assert.Same(dialog.treeView.Nodes[0], dialog.FolderList[0].TreeNode);
        dialog.Show();
        Assert.True(Find<RadioButton>(dialog, 6968).Checked);
        Assert.False(Find<TextBox>(dialog, 6844).Enabled);
        Assert.Null(dialog.SoftwareAs);
    }

    [Fact]
    public void GoodLoginMirrorsEveryCheckedFolderThroughTheChosenRadio()
    {
        var dialog = Open(StringTable.Get(5342));
        // Unchecking the last node leaves four checked folders: the root, A, A/B and A/B/C. The
        // list view expects one row for each of them, while only A and the folders below it appear
        // in the mailbox.
        dialog.FolderList.Last().TreeNode.Checked = false;
        var onPremises = new Control[]
            {Find<TextBox>(dialog, 6844), Find<ComboBox>(dialog, 6804), Find<Label>(dialog, 2742), Find<Label>(dialog, 2658)};
        Assert.True(Find<RadioButton>(dialog, 6912).Checked);
        Assert.All(onPremises, c => Assert.True(c.Enabled));
        Find<RadioButton>(dialog, 6968).Checked = true;
        Assert.All(onPremises, c => Assert.False(c.Enabled));

        Login(dialog, User, Password);
        PumpUntilShown(3406);
        Assert.Equal(StringTable.Get(5914), Find<Label>(dialog, 7262).Text);
        Assert.False(Find<GroupBox>(dialog, 6746).Enabled);
        Assert.Equal(new[] {"A", "A/B", "A/B/C"}, MailboxFolders());
        Assert.Equal(4, Find<ObjectListView>(dialog, 6446).GetItemCount());

        // The message file extension is hidden, so the run uploads none: the save it calls is run here,
        // and it tells whether the message was stored.
        var message = Path.Combine(local, "A", "B", "C", "1.eml");
        File.WriteAllText(message, "Subject: one\r\n\r\nbody\r\n");
        var save = typeof(ExportOffice365).GetMethod("savemessagefile", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(true, save.Invoke(dialog, new object[] {"", message}));
        // The stored copy is named 1.eml because the server numbers a folder's .eml files from its
        // count plus one, and A/B/C was empty. Equal bytes show that the message's MIME content
        // reaches the mailbox unchanged.
        Assert.Equal(File.ReadAllBytes(message), File.ReadAllBytes(Path.Combine(mailbox, "A", "B", "C", "1.eml")));
        Assert.Equal(false, save.Invoke(dialog, new object[] {"", message + ".missing"}));
    }

    [Fact]
    public void RefusedLoginShowsTheServersErrorAndTheAddress()
    {
        var dialog = Open(StringTable.Get(5354));
        Login(dialog, User, "wrong");
        // Only two boxes: the first is the server's 401 answer text passed on by the client, the
        // second the message built around the user's address. No folder is made.
        Assert.Equal(2, shown.Count);
        Assert.StartsWith("401", shown[0]);
        Assert.Equal(StringTable.Get(5966) + User + StringTable.Get(6028), shown[1]);
        Assert.Equal(StringTable.Get(5936), Find<Label>(dialog, 7262).Text);
        Assert.Empty(MailboxFolders());
    }

    [Fact]
    public void CloudLoginChecksItsFieldsBeforeAnyRequest()
    {
        var dialog = Open(StringTable.Get(5354));
        Login(dialog, "", Password);
        Login(dialog, User, "");
        Login(dialog, "user@", Password);
        Assert.Equal(new[] {StringTable.Get(5714), StringTable.Get(5778), StringTable.Get(5832)}, shown);
        // Each of the three logins is refused with one box. An empty requests log proves that no
        // HTTP request reached the server, since the server logs one line for each.
        Assert.Equal("", requests.ToString());
    }

    [Fact]
    public void ExchangeServerLoginChecksItsFieldsAndMapsTheVersion()
    {
        var dialog = Open(StringTable.Get(5342));
        var host = Find<TextBox>(dialog, 6844);
        var version = Find<ComboBox>(dialog, 6804);
        Login(dialog, User, Password);
        host.Text = "mail.example.org";
        Login(dialog, User, Password);
        version.SelectedIndex = 3;
        Login(dialog, "", Password);
        Login(dialog, User, "");
        // Each of these four logins is refused with one box before any request. The host is filled
        // in after the first, the version is chosen after the second, and then the user and the
        // password are each left empty once.
        Assert.Equal(new[] {6036, 6154, 6244, 6276}.Select(StringTable.Get), shown);

        // The address around the host is hidden, so the login ends in the address error.
        shown.Clear();
        Login(dialog, User, Password);
        Assert.Equal(StringTable.Get(5966) + User + StringTable.Get(6028), shown.Last());
        Assert.Equal("", requests.ToString());

        var convert = typeof(ExportOffice365).GetMethod("Convertmailboxversion", BindingFlags.NonPublic | BindingFlags.Static);
        // Convertmailboxversion maps the combo box items in order to the enum values in
        // declaration order: item 0 to Exchange2007_SP1, through item 5 to Exchange2013_SP1. An
        // empty text maps to Exchange2010_SP1.
        Assert.Equal(Enum.GetValues(typeof(ExchangeVersion)).Cast<object>().Concat(new object[] {ExchangeVersion.Exchange2010_SP1}),
            version.Items.Cast<string>().Concat(new[] {""}).Select(text => convert.Invoke(null, new object[] {text})));
    }

    [Fact]
    public void StartButtonRunsWithTheTrialNoticeThenCloses()
    {
        var dialog = Open(StringTable.Get(5354));
        var start = Find<Button>(dialog, 6308);
        start.PerformClick();
        PumpUntilShown(3406);
        Assert.Equal(new[] {StringTable.Get(3130), StringTable.Get(3406)}, shown);
        // After the run the button's text changes, and the next click closes and disposes the
        // dialog instead of starting again.
        Assert.Equal(StringTable.Get(3384), start.Text);
        start.PerformClick();
        Assert.True(dialog.IsDisposed);
    }

    [Fact]
    public void CancelButtonAsksAndClosesOnYes()
    {
        var dialog = Open(StringTable.Get(5354));
        // Both clicks show the same confirmation box; only the Yes answer closes the dialog.
        answer = DialogResult.No;
        Find<Button>(dialog, 6326).PerformClick();
        Assert.False(dialog.IsDisposed);
        answer = DialogResult.Yes;
        Find<Button>(dialog, 6326).PerformClick();
        Assert.Equal(new[] {StringTable.Get(5266), StringTable.Get(5266)}, shown);
        Assert.True(dialog.IsDisposed);

        // Cancelled while the run shows the root folder's files, the run mirrors no folder after it, even
        // while the form is kept open.
        File.WriteAllText(Path.Combine(local, "note.txt"), "");
        var running = Open(StringTable.Get(5354));
        // answer is still Yes from above, so the confirmation is accepted. Cancelling FormClosing
        // keeps the form open, so the run can go on to its closing box, which PumpUntilShown waits
        // for.
        running.FormClosing += (sender, e) => e.Cancel = true;
        Find<Label>(running, 2594).TextChanged += (sender, e) => Find<Button>(running, 6326).PerformClick();
        Login(running, User, Password);
        PumpUntilShown(3406);
        Assert.Empty(MailboxFolders());
    }

    [Fact]
    public void GetNodeFromPathFindsNestedNodesOnly()
    {
        var dialog = Program.CreateDialog(local);
        var path = Path.Combine(local, "A", "B");
        Assert.Equal(path, dialog.GetNodeFromPath(dialog.treeView.Nodes, path).FullPath);
        // Matching uses the full path, so B is found only under A; local/B is no node and gives
        // null.
        Assert.Null(dialog.GetNodeFromPath(dialog.treeView.Nodes, Path.Combine(local, "B")));
    }

    [Fact]
    public void ByteArrayToFileWritesTheBytesOrReturnsFalse()
    {
        var dialog = new ExportOffice365();
        var file = Path.Combine(work, "bytes");
        Assert.True(dialog.ByteArrayToFile(file, new byte[] {1, 2, 3}));
        Assert.Equal(new byte[] {1, 2, 3}, File.ReadAllBytes(file));
        // A file in a directory that does not exist cannot be created, and the method returns
        // false instead of throwing.
        Assert.False(dialog.ByteArrayToFile(Path.Combine(work, "missing", "bytes"), new byte[] {1}));
    }
}
