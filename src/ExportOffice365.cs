/*
 * Uploads message files from checked local folders into an Exchange mailbox, either on an
 * on-premises server or in the cloud, through the Exchange Web Services managed API. The connect
 * button checks the input fields and calls userauthenticate, which runs exchangecnn on a separate
 * thread to build the shared static service and set validate. When validate is true, a
 * BackgroundWorker runs LoadData; the add button can also start LoadData. For each checked folder,
 * LoadData maps the folder's tree path to a mailbox folder, stores it in serverRootfolder, and
 * sends each matching file through savemessagefile and exchangesave. Cancelling or closing the
 * form sets stop, which LoadData checks between files and between folders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Microsoft.Exchange.WebServices.Data;
using Paravit;

namespace NorviNia
{
    /// <summary>
    /// FolderList must be set before a run starts, because LoadData reads it directly and a null
    /// list ends the run in LoadData's outer catch. The pd title is used as the caption of the
    /// validation messages in btn_connectOrDisconnect_Click.
    /// </summary>
    public class ExportOffice365 : Form
    {
        /// <summary>
        /// The constructor and Activation_Click fill this from the string table. button_add_Click
        /// only starts an upload while it is non-empty; otherwise the add button just closes the
        /// form.
        /// </summary>
        private string regcode;

        private string productKey;

        /// <summary>
        /// Only pd_title is read here, as the caption of the connection validation messages.
        /// </summary>
        public Product pd { get; set; }

        /// <summary>
        /// Holds one of two string table values, one for on-premises Exchange and one for the
        /// cloud. exchangecnntest compares against both to choose how the service is built.
        /// ExportOffice365_Load reads it, and the radio button handler rewrites it.
        /// </summary>
        public string SERVER { get; set; }

        public TreeView treeView { get; set; }

        /// <summary>
        /// When this differs from one table value, button_add_Click shows a notice and LoadData
        /// uploads at most 30 matching files per folder.
        /// </summary>
        public string SoftwareAs { get; set; }

        public string DestinationStoreName { get; set; }

        public string SourceFolderPath { get; set; }

        /// <summary>
        /// Each entry's TreeNode supplies both the local directory, through FullPath, and whether
        /// it is selected, through Checked. The first entry's FullPath is the base that LoadData
        /// strips off to get the mailbox-relative path.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }

        public string tempPath { get; set; }

        private Mime message;

        /// <summary>
        /// Cancel and form closing try to suspend this thread when its state reads Running. Both do
        /// so inside a try whose catch swallows every exception.
        /// </summary>
        private Thread startthread;

        private ThreadStart startoperation;

        private PersonalStorage store;

        private PersonalStorage destinationPST;

        private FolderInfo destinationRootfolder;

        private string sourceName;

        private int checkfrom;

        private string sourceFormat;

        private string message_from;

        /// <summary>
        /// 0 lets a run proceed and 1 stops it. button_add_Click and btn_connectOrDisconnect_Click
        /// reset it to 0; cancel and FormClosing set it to 1.
        /// </summary>
        private int stop = 0;

        private int k = 0;

        private string errorfilename = "";

        private StreamWriter swErrors;

        /// <summary>
        /// userauthenticate fills these fields because exchangecnn is started as a parameterless
        /// thread method and can only read its inputs from fields. EmailAddress is also used in the
        /// connection failure message.
        /// </summary>
        private string EmailAddress;

        private string mailboxemailId;

        private string mailboxpassword;

        private string mailboxVersion;

        private string mailboxserver;

        /// <summary>
        /// Result of the last connection test. LoadData processes folders only while it is true.
        /// </summary>
        private bool validate = false;

        /// <summary>
        /// Target mailbox folder for the local folder LoadData is currently processing.
        /// savemessagefile reads it for every file, so it must be assigned before that folder's
        /// files are sent.
        /// </summary>
        private Folder serverRootfolder;

        /// <summary>
        /// Replaced with an empty list at the start of each LoadData run.
        /// </summary>
        private List<savingLogProgress> arrayofLog;

        /// <summary>
        /// Progress row for the current folder. The list view shows it, and the per-file code
        /// updates its counts in place.
        /// </summary>
        private savingLogProgress sobj;

        /// <summary>
        /// Static, so every instance of the form shares one connection. exchangecnn clears it,
        /// exchangecnntest replaces it, and the folder and save methods call through whatever it
        /// holds at that moment.
        /// </summary>
        private static ExchangeService service = new ExchangeService();

        private IContainer components;

        private Button button_add;

        private Button button_delete;

        private ProgressBar progressBar;

        private Label lbl_progress;

        private FolderBrowserDialog fbd;

        private Label label1;

        private Label label2;

        private FastObjectListView olvAddedFiles;

        private OLVColumn colFileName;

        private OLVColumn olvColumn1;

        private OLVColumn olvColumn2;

        private Label lbl_heading;

        private GroupBox groupBox1;

        private Label label4;

        private ComboBox cmbExchangeVersion;

        private TextBox txt_HostName;

        private Label label6;

        private RadioButton rbtn_exchangeServer;

        private RadioButton rbtn_office365;

        private TextBox txt_Password;

        private TextBox txt_UserName;

        private Label label9;

        private Label label10;

        private Button btn_connectOrDisconnect;

        private Label lbl_connstate;

        private Label lbl_constitle;

        /// <summary>
        /// regcode starts from a table value, so whether the add button uploads or closes depends
        /// on that entry until Activation_Click replaces it.
        /// </summary>
        public ExportOffice365()
        {
            regcode = StringTable.Get(3072);
            sourceName = "";
            EmailAddress = "";
            mailboxemailId = "";
            mailboxpassword = "";
            mailboxVersion = "";
            mailboxserver = "";
            InitializeComponent();
        }

        /// <summary>
        /// Only changes regcode. The new value is tested on the next add button click.
        /// </summary>
        private void Activation_Click(object sender, EventArgs e)
        {
            regcode = StringTable.Get(3082);
        }

        /// <summary>
        /// Starts an upload only when regcode is non-empty and the button still shows its initial
        /// table text. LoadData changes that text at the end of a run, so a later click takes the
        /// Close branch unless the two table strings are equal.
        /// </summary>
        private void button_add_Click(object sender, EventArgs e)
        {
            try
            {
                // Reset so that a cancel from an earlier run does not stop this one at its first
                // check.
                stop = 0;
                if (regcode != "" && button_add.Text == StringTable.Get(3092))
                {
                    // This is only a notice; the upload still starts, and LoadData applies the
                    // 30-file limit for this case.
                    if (SoftwareAs != StringTable.Get(3118))
                    {
                        MessageBox.Show(StringTable.Get(3130));
                    }

                    try
                    {
                        // The worker runs LoadData on a pool thread, and the click handler returns
                        // at once. Exceptions inside LoadData are handled by its own catches, not
                        // here.
                        var backgroundWorker = new BackgroundWorker();
                        backgroundWorker.DoWork += LoadData;
                        backgroundWorker.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    Close();
                }
            }
            catch (Exception at)
            {
                MessageBox.Show(at.Message);
            }
        }

        /// <summary>
        /// This runs on a BackgroundWorker thread, so every control access goes through Invoke when
        /// it is required. Invoke is synchronous, so the delegates read the current sobj before the
        /// loop moves on. If validate is false, no folder is processed, but the controls are still
        /// reset and the completion message is still shown. A confirmed cancel or a closed form sets
        /// stop, and the run then uploads no further file or folder.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Any exception that escapes the per-folder and per-file catches lands in the outer
            // catch at the end. The run then stops without the final control reset and without a
            // message.
            try
            {
                // The add button stays disabled until the reset block after the folder loop.
                if (button_add.InvokeRequired)
                    button_add.Invoke((MethodInvoker) delegate { button_add.Enabled = false; });
                else
                    button_add.Enabled = false;
                // A new list per run, so progress rows from an earlier run are not reused here.
                arrayofLog = new List<savingLogProgress>();
                if (validate)
                {
                    // stop is tested before each folder, so a cancel prevents any later folder
                    // from starting, including its mailbox folder lookup.
                    foreach (var fol in FolderList)
                        if (fol.TreeNode.Checked && stop == 0)
                        {
                            // One row per checked folder. Both counts start at 0 and are updated
                            // as that folder's files are sent.
                            sobj = new savingLogProgress();
                            sobj.folder_path = fol.TreeNode.FullPath;
                            sobj.loaded_message_count = 0;
                            sobj.saved_message_count = 0;
                            // progressBar.InvokeRequired stands in for every control here, since
                            // all controls are created on the same UI thread as the form.
                            if (progressBar.InvokeRequired)
                                progressBar.Invoke((MethodInvoker) delegate
                                {
                                    var sobj1 = sobj;
                                    if (sobj1 != null)
                                    {
                                        olvAddedFiles.AddObject(sobj1);
                                        olvAddedFiles.RefreshObject(sobj1);
                                        olvAddedFiles.EnsureVisible(olvAddedFiles.GetItemCount() - 1);
                                    }
                                });
                            else
                            {
                                var sobj1 = sobj;
                                if (sobj1 != null)
                                {
                                    olvAddedFiles.AddObject(sobj1);
                                    olvAddedFiles.RefreshObject(sobj1);
                                    olvAddedFiles.EnsureVisible(olvAddedFiles.GetItemCount() - 1);
                                }
                            }

                            // Example: if the first entry is C:\Mail and this folder is
                            // C:\Mail\Inbox\Work, strUrl becomes \Inbox\Work. The leading
                            // separator produces an empty first segment, which
                            // exchangegetorcreatefolder skips. The base folder itself maps to an
                            // empty path and therefore to the mailbox message root.
                            var text = FolderList[0].TreeNode.FullPath;
                            var fullPath = fol.TreeNode.FullPath;
                            var strUrl = fullPath.Replace(text, "");
                            // If this returns null, savemessagefile saves nothing for this folder, and the
                            // files are counted as loaded but not as saved.
                            serverRootfolder = exchangecreatefolderorgetfolderfrompath(strUrl, StringTable.Get(3238));
                            try
                            {
                                var directoryInfo = new DirectoryInfo(fol.TreeNode.FullPath);
                                // GetFiles lists only the top-level files of this directory. A
                                // subfolder is uploaded only if it has its own checked entry in
                                // FolderList.
                                if (directoryInfo.GetFiles().Count() > 0)
                                {
                                    var countfile = directoryInfo.GetFiles().Count();
                                    if (lbl_progress.InvokeRequired)
                                        lbl_progress.Invoke((MethodInvoker) delegate
                                        {
                                            // The maximum counts all files, but the bar is
                                            // advanced only for matching ones. Example: 50 files
                                            // with 40 matching gives Maximum 70, and the value
                                            // reaches 40, so it never exceeds the maximum.
                                            progressBar.Maximum = countfile + 20;
                                            lbl_progress.Text = StringTable.Get(3258) +
                                                                fol.TreeNode.FullPath;
                                        });
                                    else
                                    {
                                        progressBar.Maximum = countfile + 20;
                                        lbl_progress.Text = StringTable.Get(3258) +
                                                            fol.TreeNode.FullPath;
                                    }

                                    if (countfile > 0)
                                    {
                                        var counti = 0;
                                        foreach (var messageFileInfo in directoryInfo.GetFiles())
                                        {
                                            // Checked before each file, so the upload already in
                                            // progress finishes, but no further file starts after
                                            // a cancel.
                                            if (stop == 1)
                                                break;
                                            var extension = messageFileInfo.Extension;
                                            // FileInfo.Extension includes the leading dot, and ==
                                            // compares ordinally with case. Files whose extension
                                            // differs only in letter case are skipped and not
                                            // counted.
                                            if (extension == StringTable.Get(3282))
                                            {
                                                counti++;
                                                // counti counts only matching files. Example: with
                                                // the limit active, the 31st matching file makes
                                                // counti 31, and the loop breaks before sending it,
                                                // so loaded_message_count stays at 30.
                                                if (SoftwareAs != StringTable.Get(3118) && counti > 30)
                                                    break;
                                                try
                                                {
                                                    var saved = savemessagefile(StringTable.Get(3294), messageFileInfo.FullName);
                                                    // Every attempt counts as loaded, and only a
                                                    // message the server stored counts as saved.
                                                    sobj.loaded_message_count = counti;
                                                    if (saved) sobj.saved_message_count++;
                                                    if (progressBar.InvokeRequired)
                                                        progressBar.Invoke((MethodInvoker) delegate
                                                        {
                                                            var sobj1 = sobj;
                                                            if (sobj1 != null) olvAddedFiles.RefreshObject(sobj1);
                                                        });
                                                    else
                                                    {
                                                        var sobj1 = sobj;
                                                        if (sobj1 != null) olvAddedFiles.RefreshObject(sobj1);
                                                    }

                                                    // The progress value is set inside the marshalled
                                                    // delegate, because the ProgressBar belongs to the
                                                    // UI thread.
                                                    if (lbl_progress.InvokeRequired)
                                                        lbl_progress.Invoke((MethodInvoker) delegate
                                                        {
                                                            progressBar.Value = counti;
                                                            try
                                                            {
                                                                lbl_progress.Text = messageFileInfo.FullName;
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        });
                                                    else
                                                        try
                                                        {
                                                            lbl_progress.Text = messageFileInfo.FullName;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                }

                // Reached when the folder loop ends, whether it finished, was cut short by stop,
                // or was skipped because validate was false. Invoke is synchronous, so the worker
                // waits here until the completion message box is closed.
                if (button_add.InvokeRequired)
                    button_add.Invoke((MethodInvoker) delegate
                    {
                        button_add.Enabled = true;
                        progressBar.Value = 0;
                        lbl_progress.Text = StringTable.Get(3314);
                        button_add.Text = StringTable.Get(3384);
                        MessageBox.Show(StringTable.Get(3406), StringTable.Get(3468));
                    });
                else
                {
                    button_add.Enabled = true;
                    progressBar.Value = 0;
                    lbl_progress.Text = StringTable.Get(3314);
                    button_add.Text = StringTable.Get(3384);
                    MessageBox.Show(StringTable.Get(3406), StringTable.Get(3468));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks each path segment starting from the mailbox message root. At each level it picks a
        /// child whose DisplayName matches, and the last match wins if there are duplicates. If
        /// none matches, it creates a folder of the mapped class under the current folder. A
        /// segment that throws ends the walk with null, so no later segment ends up under a
        /// shallower folder.
        /// </summary>
        private Folder exchangegetorcreatefolder(string strUrl, string containerClass)
        {
            try
            {
                // Splits on Path.DirectorySeparatorChar. This matches the relative path only when
                // the tree's path separator is the same character; empty segments are skipped
                // below.
                var array = strUrl.Split(Path.DirectorySeparatorChar);
                // Each branch folds two accepted input values into one folder class. Any other
                // input falls back to the same table value that LoadData passes in.
                if (containerClass == StringTable.Get(3486) ||
                    containerClass == StringTable.Get(3512))
                    containerClass = StringTable.Get(3532);
                else if (containerClass == StringTable.Get(3566) ||
                         containerClass == StringTable.Get(3586))
                    containerClass = StringTable.Get(3604);
                else if (containerClass == StringTable.Get(3632) ||
                         containerClass == StringTable.Get(3644))
                    containerClass = StringTable.Get(3656);
                else if (containerClass == StringTable.Get(3676) ||
                         containerClass == StringTable.Get(3690))
                    containerClass = StringTable.Get(3702);
                else if (containerClass == StringTable.Get(3734) ||
                         containerClass == StringTable.Get(3752))
                    containerClass = StringTable.Get(3770);
                else
                    containerClass = StringTable.Get(3238);
                // The walk restarts from the message root on every call, so each folder costs one
                // bind plus one FindFolders per path segment.
                var folder = Folder.Bind(service, WellKnownFolderName.MsgFolderRoot);
                foreach (var text in array)
                    if (!string.IsNullOrEmpty(text) && service != null)
                        try
                        {
                            // FolderView with int.MaxValue asks for every child folder in a single
                            // page, so a match is not missed because of paging.
                            var folders = service.FindFolders(folder.Id, new FolderView(int.MaxValue));
                            var flag = false;
                            // The loop does not stop at the first match. With two children of the
                            // same name, the one listed later becomes the parent for the next
                            // segment.
                            foreach (var folder2 in folders)
                                if (folder2.DisplayName == text)
                                {
                                    flag = true;
                                    folder = folder2;
                                }

                            if (!flag)
                            {
                                // containerClass is not reset between segments. A class chosen
                                // here for one created folder also applies to any folders created
                                // for later segments of the same path.
                                if (containerClass == "")
                                {
                                    if (text == StringTable.Get(3796))
                                        containerClass = StringTable.Get(3238);
                                    else if (text == StringTable.Get(3810))
                                        containerClass = StringTable.Get(3770);
                                    else if (text == StringTable.Get(3830))
                                        containerClass = StringTable.Get(3532);
                                    else if (text == StringTable.Get(3850))
                                        containerClass = StringTable.Get(3604);
                                    else if (text == StringTable.Get(3676))
                                        containerClass = StringTable.Get(3702);
                                    else if (text == StringTable.Get(3868))
                                        containerClass = StringTable.Get(3656);
                                    else
                                        containerClass = StringTable.Get(3238);
                                }

                                // Save creates the folder on the server under the current folder.
                                // The next segment then searches inside it, so a missing chain
                                // such as Work\Archive is created one level at a time.
                                var folder3 = new Folder(service);
                                folder3.DisplayName = text;
                                folder3.FolderClass = containerClass;
                                folder3.Save(folder.Id);
                                folder = folder3;
                            }
                        }
                        catch (Exception)
                        {
                            return null;
                        }

                return folder;
            }
            catch (Exception)
            {
                // If binding the message root fails, the caller gets null rather than an
                // exception, as it does when a segment fails.
                return null;
            }
        }

        /// <summary>
        /// Passes through the folder or null that exchangegetorcreatefolder returns. The Inbox bind
        /// runs only for an exception that reaches this wrapper.
        /// </summary>
        private Folder exchangecreatefolderorgetfolderfrompath(string strUrl, string containerClass)
        {
            try
            {
                return exchangegetorcreatefolder(strUrl, containerClass);
            }
            catch (Exception)
            {
                return Folder.Bind(service, WellKnownFolderName.Inbox);
            }
        }

        /// <summary>
        /// Returns true only when exchangesave stored the message. A null serverRootfolder, or any
        /// exception, gives false, which LoadData counts as loaded but not saved.
        /// </summary>
        private bool savemessagefile(string savedDirPath, string messagefilename)
        {
            try
            {
                if (serverRootfolder != null)
                    try
                    {
                        return exchangesave(serverRootfolder.Id, messagefilename);
                    }
                    catch (Exception)
                    {
                    }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// The whole file is sent as MIME content. Read, conversion and save errors are all
        /// swallowed, and the result tells whether the message was stored.
        /// </summary>
        private bool exchangesave(FolderId folderId, string messagefilename)
        {
            var result = false;
            try
            {
                var emailMessage = new EmailMessage(service);
                // The whole file is read into memory and sent as-is, so its bytes must already
                // form a complete MIME message.
                var array = File.ReadAllBytes(messagefilename);
                emailMessage.MimeContent = new MimeContent(StringTable.Get(3882), array);
                // The extended property is set on the new item before Save, so the server receives
                // it in the same create request as the MIME content.
                var extendedPropertyDefinition = new ExtendedPropertyDefinition(3591, MapiPropertyType.Integer);
                emailMessage.SetExtendedProperty(extendedPropertyDefinition, 1);
                try
                {
                    emailMessage.Save(folderId);
                    result = true;
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// StreamReader detects a byte order mark and otherwise decodes as UTF-8. An empty array
        /// gives an empty string.
        /// </summary>
        private static string GetStringFromBytes(byte[] bytes)
        {
            using (var memoryStream = new MemoryStream(bytes))
            {
                using (var streamReader = new StreamReader(memoryStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Two ordinal, case-sensitive string replacements in sequence. Whatever the name suggests,
        /// no other conversion is done, and a null argument throws.
        /// </summary>
        private string Converthtmltortf(string htmlChar)
        {
            htmlChar = htmlChar.Replace(StringTable.Get(3896), "");
            return htmlChar.Replace(StringTable.Get(600), string.Empty);
        }

        /// <summary>
        /// Returns false instead of throwing. The stream is closed on every path.
        /// </summary>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                // FileMode.Create overwrites an existing file of the same name. The using block
                // closes the stream even when Write throws.
                using (var fileStream =
                    new FileStream(_FileName, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(_ByteArray, 0, _ByteArray.Length);
                    fileStream.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                // The table string is used as a composite format string, and the exception text
                // fills its first placeholder.
                Console.WriteLine(StringTable.Get(3902), ex.ToString());
            }

            return false;
        }

        /// <summary>
        /// Builds a multipart/mixed MIME message and writes it to savedDirPath. Each header group
        /// and each part is filled inside its own try, so a failure in one is skipped and the rest
        /// are still written. The path is returned whether or not the write succeeded.
        /// </summary>
        private string SendeMailCloudMessage(string savedDirPath, string htmlText, string contenttype,
            string attachments, string inlineAttachments, string mailTo, string mailFrom, string mailCc,
            string mailBcc, string sentDate, string subject)
        {
            try
            {
                var mime = new Mime();
                var mainEntity = mime.MainEntity;
                mainEntity.To = new AddressList();
                // Trim runs outside the inner try. A null mailTo throws here, is caught by the
                // outer catch, and the method returns the path without writing a file.
                mailTo = mailTo.Trim();
                if (mailTo != "")
                    try
                    {
                        var array = Regex.Split(mailTo, StringTable.Get(3970));
                        foreach (var text in array)
                        {
                            // Empty entries, such as the one a trailing separator leaves, are
                            // skipped.
                            if (text == "")
                                continue;
                            var array2 = Regex.Split(text, StringTable.Get(3976));
                            var num = array2.Length;
                            var displayName = "";
                            var address = "";
                            if (num == 1)
                            {
                                mainEntity.To.Add(new MailboxAddress(text));
                            }
                            else
                            {
                                if (num > 1)
                                {
                                    displayName = array2[0];
                                    address = array2[1];
                                    address = address.Replace(StringTable.Get(3982),
                                        StringTable.Get(600));
                                }

                                if (displayName == address)
                                    mainEntity.To.Add(new MailboxAddress(displayName));
                                else
                                    mainEntity.To.Add(new MailboxAddress(displayName, address));
                            }
                        }
                    }
                    catch
                    {
                    }

                // From is tested for empty before trimming. A whitespace-only value therefore
                // creates an empty From list, because the trimmed string splits into one empty
                // entry that is skipped.
                if (mailFrom != "")
                {
                    try
                    {
                        mainEntity.From = new AddressList();
                        mailFrom = mailFrom.Trim();
                        var array3 = Regex.Split(mailFrom, StringTable.Get(3970));
                        foreach (var s2 in array3)
                        {
                            if (s2 == "")
                                continue;
                            var array5 = Regex.Split(s2, StringTable.Get(3976));
                            var num2 = array5.Length;
                            if (num2 == 1)
                            {
                                mainEntity.From.Add(new MailboxAddress(s2));
                            }
                            else
                            {
                                var s3 = "";
                                var text3 = "";
                                if (num2 > 1)
                                {
                                    s3 = array5[0];
                                    text3 = array5[1];
                                    text3 = text3.Replace(StringTable.Get(3982),
                                        StringTable.Get(600));
                                }

                                if (s3 == text3)
                                    mainEntity.From.Add(new MailboxAddress(s3));
                                else
                                    mainEntity.From.Add(new MailboxAddress(s3, text3));
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Same parsing as the To list. Each address that splits into a single piece is
                // added as a bare address and skips the rest of the loop body.
                if (mailCc != "")
                    try
                    {
                        mainEntity.Cc = new AddressList();
                        mailCc = mailCc.Trim();
                        var array7 = Regex.Split(mailCc, StringTable.Get(3970));
                        foreach (var s5 in array7)
                        {
                            if (s5 == "")
                                continue;
                            var array8 = Regex.Split(s5, StringTable.Get(3976));
                            var num3 = array8.Length;
                            if (num3 == 1)
                            {
                                mainEntity.Cc.Add(new MailboxAddress(s5));
                                continue;
                            }

                            var s6 = "";
                            var text4 = "";
                            if (num3 > 1)
                            {
                                s6 = array8[0];
                                text4 = array8[1];
                                text4 = text4.Replace(StringTable.Get(3982),
                                    StringTable.Get(600));
                            }

                            if (s6 == text4)
                                mainEntity.Cc.Add(new MailboxAddress(s6));
                            else
                                mainEntity.Cc.Add(new MailboxAddress(s6, text4));
                        }
                    }
                    catch
                    {
                    }

                // Same parsing as Cc. An exception partway through keeps the Bcc addresses already
                // added.
                if (mailBcc != "")
                    try
                    {
                        mainEntity.Bcc = new AddressList();
                        mailBcc = mailBcc.Trim();
                        var array9 = Regex.Split(mailBcc, StringTable.Get(3970));
                        foreach (var text5 in array9)
                        {
                            if (text5 == "")
                                continue;
                            var array10 = Regex.Split(text5, StringTable.Get(3976));
                            var num4 = array10.Length;
                            if (num4 == 1)
                            {
                                mainEntity.Bcc.Add(new MailboxAddress(text5));
                                continue;
                            }

                            var text6 = "";
                            var text7 = "";
                            if (num4 > 1)
                            {
                                text6 = array10[0];
                                text7 = array10[1];
                                text7 = text7.Replace(StringTable.Get(3982),
                                    StringTable.Get(600));
                            }

                            if (text6 == text7)
                                mainEntity.Bcc.Add(new MailboxAddress(text6));
                            else
                                mainEntity.Bcc.Add(new MailboxAddress(text6, text7));
                        }
                    }
                    catch
                    {
                    }

                // DateTime.Parse uses the current culture. A value it cannot parse is skipped, and
                // the entity's default date is kept.
                if (sentDate != null && sentDate != "")
                    try
                    {
                        mainEntity.Date = DateTime.Parse(sentDate);
                    }
                    catch
                    {
                    }

                if (subject != null)
                    mainEntity.Subject = subject;
                try
                {
                    // Attachment parts are added before the body part, so in the written message
                    // they come first among the child parts.
                    mainEntity.ContentType = MediaType_enum.Multipart_mixed;
                    if (attachments != "")
                    {
                        var array12 = Regex.Split(attachments, StringTable.Get(3988));
                        foreach (var text8 in array12)
                            if (text8 != "")
                            {
                                // Only the file name goes into the disposition header.
                                // DataFromFile reads the file at the full path, and a missing file
                                // abandons the remaining attachments, because the try wraps the
                                // whole loop.
                                var fileName = Path.GetFileName(text8);
                                var mimeEntity = mainEntity.ChildEntities.Add();
                                mimeEntity.ContentType = MediaType_enum.Application_octet_stream;
                                mimeEntity.ContentDisposition = ContentDisposition_enum.Attachment;
                                mimeEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                mimeEntity.ContentDisposition_FileName = fileName;
                                mimeEntity.DataFromFile(text8);
                            }
                    }
                }
                catch
                {
                }

                try
                {
                    // The body part is added before its type is checked. A contenttype matching
                    // neither table value leaves an empty child part in the message.
                    var mimeEntity2 = mainEntity.ChildEntities.Add();
                    if (contenttype == StringTable.Get(3994))
                    {
                        mimeEntity2.ContentType = MediaType_enum.Text_plain;
                        mimeEntity2.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        mimeEntity2.ContentDisposition = ContentDisposition_enum.Inline;
                        mimeEntity2.DataText = htmlText;
                    }
                    else if (contenttype == StringTable.Get(4004))
                    {
                        mimeEntity2.ContentType = MediaType_enum.Text_html;
                        mimeEntity2.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        mimeEntity2.ContentDisposition = ContentDisposition_enum.Inline;
                        mimeEntity2.DataText = htmlText;
                    }
                }
                catch
                {
                }

                // mime.ToFile writes the finished message to savedDirPath; an exception here is
                // swallowed by the outer catch, and the method still returns the path.
                mime.ToFile(savedDirPath);
            }
            catch
            {
            }

            return savedDirPath;
        }

        /// <summary>
        /// Takes a file path, not markup. It opens the file with BOM detection and UTF-8 as the
        /// default, and copies every character except U+0000, one character at a time.
        /// </summary>
        private static string Converthtmltotext(string src)
        {
            var text2 = "";
            var streamReader = new StreamReader(src, Encoding.UTF8, true);
            do
            {
                var c = (char) streamReader.Read();
                if (Convert.ToInt32(c) != 0)
                    text2 += c;
            } while (!streamReader.EndOfStream);

            streamReader.Close();
            streamReader.Dispose();
            return text2;
        }

        /// <summary>
        /// Applies a fixed sequence of ordinal replacements and case-insensitive regex replacements
        /// taken from the string table. Order matters, because each step works on the previous
        /// step's output. A null source throws at the first Replace.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            var text = source.Replace(StringTable.Get(4016), StringTable.Get(600));
            text = text.Replace(StringTable.Get(4022), StringTable.Get(600));
            text = text.Replace(StringTable.Get(4028), string.Empty);
            text = Regex.Replace(text, StringTable.Get(4034), StringTable.Get(600));
            text = Regex.Replace(text, StringTable.Get(4046), StringTable.Get(4084),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4100), StringTable.Get(4150),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4168), string.Empty, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4210), StringTable.Get(4252),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4272), StringTable.Get(4326),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4348), string.Empty, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4398), StringTable.Get(4438),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4456), StringTable.Get(4508),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4528), string.Empty, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4574), StringTable.Get(4028),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4608), StringTable.Get(4636),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4644), StringTable.Get(4636),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4672), StringTable.Get(4708),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4720), StringTable.Get(4708),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4754), StringTable.Get(4786),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4794), string.Empty, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4812), StringTable.Get(600),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4828), StringTable.Get(4844),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4854), StringTable.Get(3976),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4874), StringTable.Get(3982),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4894), StringTable.Get(4912),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4924), StringTable.Get(4942),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(3976), StringTable.Get(3976),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(3982), StringTable.Get(3982),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4948), StringTable.Get(4964),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4974), StringTable.Get(4988),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(4998), string.Empty, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(5022), StringTable.Get(4786),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(5046), StringTable.Get(5070),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(5078), StringTable.Get(5102),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(5110), StringTable.Get(5134),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(5142), StringTable.Get(4786),
                RegexOptions.IgnoreCase);
            text = Regex.Replace(text, StringTable.Get(5166), StringTable.Get(5134),
                RegexOptions.IgnoreCase);
            // Each pass replaces the current forms of text2 and text3, then lengthens both by one
            // more table string. Example: on pass 0, text2 is its start value; on pass 2, it is
            // the start value followed by two copies of the appended string.
            var text2 = StringTable.Get(5184);
            var text3 = StringTable.Get(5194);
            // text.Length is read again on each pass. Replacements that shorten text also shorten
            // the loop.
            for (var i = 0; i < text.Length; i++)
            {
                text = text.Replace(text2, StringTable.Get(4786));
                text = text.Replace(text3, StringTable.Get(5208));
                text2 += StringTable.Get(4016);
                text3 += StringTable.Get(4028);
            }

            return text;
        }

        /// <summary>
        /// Every match of one table pattern is replaced by the same table string used as a
        /// replacement elsewhere in this class. RegexOptions.Compiled only affects how the pattern
        /// runs, not what it matches.
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, StringTable.Get(5220), StringTable.Get(600),
                RegexOptions.Compiled);
        }

        /// <summary>
        /// Convert.FromBase64String throws FormatException on invalid input. The decoded bytes are
        /// read as UTF-8.
        /// </summary>
        private string Base64Decode(string base64EncodedData)
        {
            var bytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// A null argument gives a table default. Any other value must be an object array with a
        /// non-null first element; otherwise the cast, the index, or ToString throws.
        /// </summary>
        private static string GetArraystr(object o)
        {
            if (o == null) return StringTable.Get(5254);
            return ((object[]) o)[0].ToString();
        }

        /// <summary>
        /// Depth-first search in tree order. It returns the first node whose FullPath equals path
        /// exactly, case-sensitive, or null when none matches.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode result = null;
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode.FullPath == path) return treeNode;
                // A subtree's result is returned at once when found. Otherwise the search moves on
                // to the next sibling.
                if (treeNode.Nodes.Count > 0) result = GetNodeFromPath(treeNode.Nodes, path);
                if (result != null) return result;
            }

            return null;
        }

        /// <summary>
        /// A Yes answer stops the upload before the next file, but the file being sent finishes
        /// first.
        /// </summary>
        private void button_delete_Click(object sender, EventArgs e)
        {
            var dialogResult = MessageBox.Show(StringTable.Get(5266), StringTable.Get(5314),
                MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                stop = 1;
                try
                {
                    if (startthread.ThreadState.ToString() == ThreadState.Running.ToString() && startthread != null)
                    {
                        startthread.Suspend();
                        startoperation = null;
                    }
                }
                catch
                {
                }

                // Close also raises FormClosing, which sets stop again and repeats the thread
                // check.
                Close();
            }
        }

        /// <summary>
        /// Runs on every close, including closes from button_add_Click and button_delete_Click, so
        /// a running LoadData stops before its next file or folder.
        /// </summary>
        private void ExportOffice365_FormClosing(object sender, FormClosingEventArgs e)
        {
            stop = 1;
            try
            {
                if (startthread.ThreadState.ToString() == ThreadState.Running.ToString() && startthread != null)
                {
                    startthread.Suspend();
                    startoperation = null;
                }
            }
            catch
            {
            }
        }

        private void ExportOffice365_Load(object sender, EventArgs e)
        {
            // Checking the on-premises radio button fires its CheckedChanged handler. That enables
            // the host name and version fields and writes SERVER back from the radio state.
            if (SERVER == StringTable.Get(5342))
            {
                rbtn_exchangeServer.Checked = true;
                return;
            }

            // The cloud radio button is already checked by InitializeComponent, so no
            // CheckedChanged event fires here, and SERVER keeps the value it was given.
            rbtn_office365.Checked = true;
        }

        /// <summary>
        /// The host name and version fields only serve the Exchange server login, and the connection
        /// type follows the checked radio button.
        /// </summary>
        private void rbtn_exchangeServer_CheckedChanged(object sender, EventArgs e)
        {
            label4.Enabled = cmbExchangeVersion.Enabled = txt_HostName.Enabled = label6.Enabled = rbtn_exchangeServer.Checked;
            // Only this radio button has a handler. Because both radio buttons share groupBox1,
            // checking either one changes this button's state and raises the event.
            SERVER = rbtn_exchangeServer.Checked ? StringTable.Get(5342) : StringTable.Get(5354);
        }

        private bool IsValidEmail(string strIn)
        {
            try
            {
                var mailAddress = new MailAddress(strIn);
                return mailAddress.Address == strIn;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Blocks the calling click handler until the connection test finishes. DoEvents keeps the
        /// UI repainting meanwhile, which means other clicks can also be handled during the wait,
        /// so the connect button is disabled until the test ends. Callers read validate after this
        /// returns.
        /// </summary>
        private void userauthenticate(string emailId, string password, string version, string server)
        {
            // exchangecnn is a parameterless thread method, so its inputs are passed through these
            // fields.
            mailboxemailId = emailId;
            mailboxpassword = password;
            mailboxVersion = version;
            mailboxserver = server;
            // Cleared first, so a test that fails before assigning validate cannot leave an
            // earlier success in place.
            validate = false;
            EmailAddress = emailId;
            btn_connectOrDisconnect.Enabled = false;
            // The test runs off the UI thread, so any error message box from exchangecnntest is
            // shown from that worker thread.
            var thread = new Thread(exchangecnn);
            thread.Start();
            while (thread.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }

            btn_connectOrDisconnect.Enabled = true;
        }

        /// <summary>
        /// Runs on the thread that userauthenticate starts. Any exception is swallowed, which
        /// leaves validate false.
        /// </summary>
        private void exchangecnn()
        {
            try
            {
                // Clearing the shared service first means no connection from an earlier login
                // survives a new attempt.
                service = null;
                validate = exchangecnntest(mailboxemailId, mailboxpassword, mailboxserver);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Both branches prove the login by listing the child folders of the message root. Any
        /// failure shows its message and leaves validate false. The result is written straight to
        /// validate as well as returned.
        /// </summary>
        private bool exchangecnntest(string emailId, string password, string server)
        {
            validate = false;
            try
            {
                // The cloud path uses the default ExchangeService version and a fixed endpoint, which the
                // OFFICE365_URL setting replaces when set.
                // The on-premises path below builds the URL around the host name and maps the
                // version from the combo text.
                if (SERVER == StringTable.Get(5354))
                {
                    service = new ExchangeService();
                    service.Credentials = new WebCredentials(emailId, password);
                    // The environment value is used only when the variable is unset. A set but
                    // malformed value throws in the Uri constructor, and the outer catch reports
                    // it.
                    service.Url = new Uri(Environment.GetEnvironmentVariable("OFFICE365_URL") ?? StringTable.Get(5364));
                    try
                    {
                        var view = new FolderView(int.MaxValue);
                        service.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        validate = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        validate = false;
                    }
                }

                if (SERVER == StringTable.Get(5342))
                {
                    var exchangeVersion = Convertmailboxversion(mailboxVersion);
                    service = new ExchangeService(exchangeVersion);
                    // Turned off so that only the supplied credentials are sent to the on-premises
                    // server.
                    service.UseDefaultCredentials = false;
                    service.Credentials = new WebCredentials(emailId, password);
                    // The host name text is inserted as typed. A value that does not form a valid
                    // URI throws here, and the outer catch shows the message.
                    service.Url =
                        new Uri(StringTable.Get(5462) + server +
                                StringTable.Get(5482));
                    try
                    {
                        var view2 = new FolderView(int.MaxValue);
                        service.FindFolders(WellKnownFolderName.MsgFolderRoot, view2);
                        validate = true;
                    }
                    catch (Exception ex2)
                    {
                        MessageBox.Show(ex2.Message);
                        validate = false;
                    }
                }
            }
            catch (Exception ex3)
            {
                MessageBox.Show(ex3.Message);
                validate = false;
            }

            return validate;
        }

        /// <summary>
        /// The combo box lists the same six table strings, so any selection maps to a specific
        /// version. Empty or unknown text falls back to Exchange2010_SP1.
        /// </summary>
        private static ExchangeVersion Convertmailboxversion(string mailboxVersion)
        {
            var result = ExchangeVersion.Exchange2007_SP1;
            if (mailboxVersion == StringTable.Get(5522))
                result = ExchangeVersion.Exchange2007_SP1;
            else if (mailboxVersion == StringTable.Get(5558))
                result = ExchangeVersion.Exchange2010;
            else if (mailboxVersion == StringTable.Get(5586))
                result = ExchangeVersion.Exchange2010_SP1;
            else if (mailboxVersion == StringTable.Get(5622))
                result = ExchangeVersion.Exchange2010_SP2;
            else if (mailboxVersion == StringTable.Get(5658))
                result = ExchangeVersion.Exchange2013;
            else if (mailboxVersion == StringTable.Get(5686))
                result = ExchangeVersion.Exchange2013_SP1;
            else
                result = ExchangeVersion.Exchange2010_SP1;
            return result;
        }

        private void btn_connectOrDisconnect_Click(object sender, EventArgs e)
        {
            // Reset so that a cancel from an earlier run does not stop the run this click may
            // start.
            stop = 0;
            if (rbtn_office365.Checked)
            {
                if (string.IsNullOrEmpty(txt_UserName.Text))
                {
                    MessageBox.Show(StringTable.Get(5714), pd.pd_title);
                    txt_UserName.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(txt_Password.Text))
                {
                    MessageBox.Show(StringTable.Get(5778), pd.pd_title);
                    txt_Password.Focus();
                    return;
                }

                // Only the cloud path requires the user name to be a bare email address.
                if (!IsValidEmail(txt_UserName.Text))
                {
                    MessageBox.Show(StringTable.Get(5832), pd.pd_title);
                    txt_UserName.Focus();
                    return;
                }

                lbl_connstate.Visible = true;
                // The cloud login ignores the version and host arguments; the host is passed as an
                // empty string.
                userauthenticate(txt_UserName.Text, txt_Password.Text, cmbExchangeVersion.Text, "");
                if (validate)
                {
                    lbl_connstate.Text = StringTable.Get(5914);
                    // Disabling the group keeps the connection fields and the connect button
                    // unchanged while LoadData uses the shared service.
                    groupBox1.Enabled = false;
                    try
                    {
                        var backgroundWorker = new BackgroundWorker();
                        backgroundWorker.DoWork += LoadData;
                        backgroundWorker.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                    }

                    return;
                }

                lbl_connstate.Text = StringTable.Get(5936);
                // userauthenticate sets EmailAddress to the address it tried.
                MessageBox.Show(StringTable.Get(5966) + EmailAddress + StringTable.Get(6028),
                    pd.pd_title);
            }
            else
            {
                // The on-premises path requires a host name and a version, but not an email-shaped
                // user name.
                if (string.IsNullOrEmpty(txt_HostName.Text))
                {
                    MessageBox.Show(this, StringTable.Get(6036), StringTable.Get(6114),
                        MessageBoxButtons.OK);
                    txt_HostName.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(cmbExchangeVersion.Text))
                {
                    MessageBox.Show(StringTable.Get(6154), pd.pd_title);
                    cmbExchangeVersion.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(txt_UserName.Text))
                {
                    MessageBox.Show(StringTable.Get(6244), pd.pd_title);
                    txt_UserName.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(txt_Password.Text))
                {
                    MessageBox.Show(StringTable.Get(6276), pd.pd_title);
                    txt_Password.Focus();
                    return;
                }

                userauthenticate(txt_UserName.Text, txt_Password.Text, cmbExchangeVersion.Text, txt_HostName.Text);
                if (validate)
                {
                    lbl_connstate.Text = StringTable.Get(5914);
                    groupBox1.Enabled = false;
                    try
                    {
                        var backgroundWorker2 = new BackgroundWorker();
                        backgroundWorker2.DoWork += LoadData;
                        backgroundWorker2.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                    }

                    return;
                }

                // Unlike the cloud path, a failure here leaves the connection label text
                // unchanged.
                MessageBox.Show(StringTable.Get(5966) + EmailAddress + StringTable.Get(6028),
                    pd.pd_title);
            }
        }

        /// <summary>
        /// Disposes the component container when disposing is true, then lets the base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets fixed pixel positions, and wires the Click, CheckedChanged,
        /// Load and FormClosing handlers. The list view runs in virtual mode with three columns,
        /// and each column's AspectName string selects what it reads from the row objects. The host
        /// name and version controls start disabled, and button_add starts with the text that
        /// button_add_Click tests for.
        /// </summary>
        private void InitializeComponent()
        {
            var componentResourceManager = new ComponentResourceManager(typeof(ExportOffice365));
            button_add = new Button();
            button_delete = new Button();
            progressBar = new ProgressBar();
            lbl_progress = new Label();
            fbd = new FolderBrowserDialog();
            label1 = new Label();
            label2 = new Label();
            olvAddedFiles = new FastObjectListView();
            colFileName = new OLVColumn();
            olvColumn1 = new OLVColumn();
            olvColumn2 = new OLVColumn();
            lbl_heading = new Label();
            groupBox1 = new GroupBox();
            label4 = new Label();
            cmbExchangeVersion = new ComboBox();
            txt_HostName = new TextBox();
            label6 = new Label();
            rbtn_exchangeServer = new RadioButton();
            rbtn_office365 = new RadioButton();
            txt_Password = new TextBox();
            txt_UserName = new TextBox();
            label9 = new Label();
            label10 = new Label();
            btn_connectOrDisconnect = new Button();
            lbl_connstate = new Label();
            lbl_constitle = new Label();
            ((ISupportInitialize) olvAddedFiles).BeginInit();
            groupBox1.SuspendLayout();
            SuspendLayout();
            button_add.FlatStyle = FlatStyle.Flat;
            button_add.ImageAlign = ContentAlignment.MiddleLeft;
            button_add.Location = new Point(214, 563);
            button_add.Name = StringTable.Get(6308);
            button_add.Size = new Size(120, 32);
            button_add.TabIndex = 14;
            button_add.Text = StringTable.Get(3092);
            button_add.TextImageRelation = TextImageRelation.ImageBeforeText;
            button_add.UseVisualStyleBackColor = true;
            button_add.Click += button_add_Click;
            button_delete.FlatStyle = FlatStyle.Flat;
            button_delete.Location = new Point(340, 563);
            button_delete.Name = StringTable.Get(6326);
            button_delete.Size = new Size(85, 33);
            button_delete.TabIndex = 15;
            button_delete.Text = StringTable.Get(1952);
            button_delete.TextImageRelation = TextImageRelation.ImageBeforeText;
            button_delete.UseVisualStyleBackColor = true;
            button_delete.Click += button_delete_Click;
            progressBar.Location = new Point(10, 533);
            progressBar.Name = StringTable.Get(6344);
            progressBar.Size = new Size(601, 18);
            progressBar.TabIndex = 17;
            lbl_progress.BackColor = Color.Transparent;
            lbl_progress.Font = new Font(StringTable.Get(6372), 9.75f, FontStyle.Regular,
                GraphicsUnit.Point, 0);
            lbl_progress.Location = new Point(198, 509);
            lbl_progress.Name = StringTable.Get(2594);
            lbl_progress.Size = new Size(372, 16);
            lbl_progress.TabIndex = 18;
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font(StringTable.Get(6384), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(10, 17);
            label1.Name = StringTable.Get(1648);
            label1.Size = new Size(101, 14);
            label1.TabIndex = 23;
            label1.Text = StringTable.Get(6402);
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Font = new Font(StringTable.Get(6384), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(7, 264);
            label2.Name = StringTable.Get(1816);
            label2.Size = new Size(37, 14);
            label2.TabIndex = 26;
            label2.Text = StringTable.Get(6434);
            olvAddedFiles.AllColumns.Add(colFileName);
            olvAddedFiles.AllColumns.Add(olvColumn1);
            olvAddedFiles.AllColumns.Add(olvColumn2);
            olvAddedFiles.AllowColumnReorder = true;
            olvAddedFiles.AllowDrop = true;
            olvAddedFiles.BorderStyle = BorderStyle.FixedSingle;
            olvAddedFiles.CellEditUseWholeCell = false;
            olvAddedFiles.Columns.AddRange(new ColumnHeader[] {colFileName, olvColumn1, olvColumn2});
            olvAddedFiles.Cursor = Cursors.Default;
            olvAddedFiles.FullRowSelect = true;
            olvAddedFiles.GridLines = true;
            olvAddedFiles.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            olvAddedFiles.HeaderUsesThemes = true;
            olvAddedFiles.HeaderWordWrap = true;
            olvAddedFiles.HideSelection = false;
            olvAddedFiles.HighlightBackgroundColor = Color.Empty;
            olvAddedFiles.HighlightForegroundColor = Color.Empty;
            olvAddedFiles.IncludeColumnHeadersInCopy = true;
            olvAddedFiles.Location = new Point(10, 281);
            olvAddedFiles.Name = StringTable.Get(6446);
            olvAddedFiles.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.Submenu;
            olvAddedFiles.ShowGroups = false;
            olvAddedFiles.ShowImagesOnSubItems = true;
            olvAddedFiles.Size = new Size(601, 214);
            olvAddedFiles.TabIndex = 25;
            olvAddedFiles.UseCompatibleStateImageBehavior = false;
            olvAddedFiles.UseExplorerTheme = true;
            olvAddedFiles.UseFiltering = true;
            olvAddedFiles.View = View.Details;
            olvAddedFiles.VirtualMode = true;
            colFileName.AspectName = StringTable.Get(6488);
            colFileName.FillsFreeSpace = true;
            colFileName.Text = StringTable.Get(6514);
            colFileName.Width = 281;
            olvColumn1.AspectName = StringTable.Get(6540);
            olvColumn1.Text = StringTable.Get(6584);
            olvColumn1.Width = 150;
            olvColumn2.AspectName = StringTable.Get(6614);
            olvColumn2.Text = StringTable.Get(6656);
            olvColumn2.Width = 100;
            lbl_heading.AutoSize = true;
            lbl_heading.BackColor = Color.Transparent;
            lbl_heading.Font = new Font(StringTable.Get(6384), 12.25f, FontStyle.Regular,
                GraphicsUnit.Pixel, 0);
            lbl_heading.Location = new Point(6, 509);
            lbl_heading.Name = StringTable.Get(2726);
            lbl_heading.Size = new Size(186, 16);
            lbl_heading.TabIndex = 27;
            lbl_heading.Text = StringTable.Get(6692);
            groupBox1.BackColor = Color.Transparent;
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(cmbExchangeVersion);
            groupBox1.Controls.Add(txt_HostName);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(rbtn_exchangeServer);
            groupBox1.Controls.Add(rbtn_office365);
            groupBox1.Controls.Add(txt_Password);
            groupBox1.Controls.Add(txt_UserName);
            groupBox1.Controls.Add(label9);
            groupBox1.Controls.Add(label10);
            groupBox1.Controls.Add(btn_connectOrDisconnect);
            groupBox1.Location = new Point(13, 44);
            groupBox1.Name = StringTable.Get(6746);
            groupBox1.Size = new Size(598, 207);
            groupBox1.TabIndex = 31;
            groupBox1.TabStop = false;
            groupBox1.Text = StringTable.Get(600);
            label4.AutoSize = true;
            label4.Enabled = false;
            label4.Location = new Point(20, 82);
            label4.Name = StringTable.Get(2742);
            label4.Size = new Size(93, 13);
            label4.TabIndex = 12;
            label4.Text = StringTable.Get(6768);
            cmbExchangeVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbExchangeVersion.Enabled = false;
            cmbExchangeVersion.FormattingEnabled = true;
            cmbExchangeVersion.Items.AddRange(new object[]
            {
                StringTable.Get(5522),
                StringTable.Get(5558),
                StringTable.Get(5586),
                StringTable.Get(5622),
                StringTable.Get(5658),
                StringTable.Get(5686)
            });
            cmbExchangeVersion.Location = new Point(151, 80);
            cmbExchangeVersion.Name = StringTable.Get(6804);
            cmbExchangeVersion.Size = new Size(429, 21);
            cmbExchangeVersion.TabIndex = 11;
            txt_HostName.Enabled = false;
            txt_HostName.Location = new Point(151, 53);
            txt_HostName.Name = StringTable.Get(6844);
            txt_HostName.Size = new Size(429, 20);
            txt_HostName.TabIndex = 10;
            label6.AutoSize = true;
            label6.Enabled = false;
            label6.Location = new Point(20, 55);
            label6.Name = StringTable.Get(2658);
            label6.Size = new Size(98, 13);
            label6.TabIndex = 9;
            label6.Text = StringTable.Get(6874);
            rbtn_exchangeServer.AutoSize = true;
            rbtn_exchangeServer.Location = new Point(358, 29);
            rbtn_exchangeServer.Name = StringTable.Get(6912);
            rbtn_exchangeServer.Size = new Size(107, 17);
            rbtn_exchangeServer.TabIndex = 7;
            rbtn_exchangeServer.Text = StringTable.Get(6934);
            rbtn_exchangeServer.UseVisualStyleBackColor = true;
            rbtn_exchangeServer.CheckedChanged += rbtn_exchangeServer_CheckedChanged;
            rbtn_office365.AutoSize = true;
            rbtn_office365.Checked = true;
            rbtn_office365.Location = new Point(151, 29);
            rbtn_office365.Name = StringTable.Get(6968);
            rbtn_office365.Size = new Size(117, 17);
            rbtn_office365.TabIndex = 6;
            rbtn_office365.TabStop = true;
            rbtn_office365.Text = StringTable.Get(6990);
            rbtn_office365.UseVisualStyleBackColor = true;
            txt_Password.Location = new Point(151, 138);
            txt_Password.Name = StringTable.Get(7030);
            txt_Password.Size = new Size(429, 20);
            txt_Password.TabIndex = 5;
            txt_Password.UseSystemPasswordChar = true;
            txt_UserName.Location = new Point(151, 109);
            txt_UserName.Name = StringTable.Get(7074);
            txt_UserName.Size = new Size(429, 20);
            txt_UserName.TabIndex = 4;
            label9.AutoSize = true;
            label9.Location = new Point(20, 140);
            label9.Name = StringTable.Get(2684);
            label9.Size = new Size(62, 13);
            label9.TabIndex = 3;
            label9.Text = StringTable.Get(7112);
            label10.AutoSize = true;
            label10.Location = new Point(20, 111);
            label10.Name = StringTable.Get(1764);
            label10.Size = new Size(116, 13);
            label10.TabIndex = 2;
            label10.Text = StringTable.Get(7138);
            btn_connectOrDisconnect.Location = new Point(151, 164);
            btn_connectOrDisconnect.Name = StringTable.Get(7186);
            btn_connectOrDisconnect.Size = new Size(224, 32);
            btn_connectOrDisconnect.TabIndex = 0;
            btn_connectOrDisconnect.Text = StringTable.Get(7204);
            btn_connectOrDisconnect.UseVisualStyleBackColor = true;
            btn_connectOrDisconnect.Click += btn_connectOrDisconnect_Click;
            lbl_connstate.AutoSize = true;
            lbl_connstate.BackColor = Color.Transparent;
            lbl_connstate.Font = new Font(StringTable.Get(2550), 10.25f, FontStyle.Bold, GraphicsUnit.Pixel,
                0);
            lbl_connstate.ForeColor = Color.Green;
            lbl_connstate.Location = new Point(501, 9);
            lbl_connstate.Name = StringTable.Get(7262);
            lbl_connstate.Size = new Size(92, 13);
            lbl_connstate.TabIndex = 33;
            lbl_connstate.Text = StringTable.Get(5936);
            lbl_constitle.AutoSize = true;
            lbl_constitle.BackColor = Color.Transparent;
            lbl_constitle.Font = new Font(StringTable.Get(2550), 10.25f, FontStyle.Bold, GraphicsUnit.Pixel,
                0);
            lbl_constitle.ForeColor = SystemColors.ActiveCaptionText;
            lbl_constitle.Location = new Point(415, 9);
            lbl_constitle.Name = StringTable.Get(7292);
            lbl_constitle.Size = new Size(90, 13);
            lbl_constitle.TabIndex = 32;
            lbl_constitle.Text = StringTable.Get(7308);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(623, 613);
            Controls.Add(lbl_connstate);
            Controls.Add(lbl_constitle);
            Controls.Add(groupBox1);
            Controls.Add(lbl_heading);
            Controls.Add(label2);
            Controls.Add(olvAddedFiles);
            Controls.Add(label1);
            Controls.Add(lbl_progress);
            Controls.Add(progressBar);
            Controls.Add(button_delete);
            Controls.Add(button_add);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon) componentResourceManager.GetObject(StringTable.Get(1968));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.Get(7342);
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterParent;
            Text = StringTable.Get(7376);
            Load += ExportOffice365_Load;
            FormClosing += ExportOffice365_FormClosing;
            ((ISupportInitialize) olvAddedFiles).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
