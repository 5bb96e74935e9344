using System.Windows.Forms;

namespace Paravit
{
    /// <summary>
    /// The product the dialog works for; its title captions the message boxes.
    /// </summary>
    public class Product
    {
        public string pd_title { get; set; }
    }

    /// <summary>
    /// One local folder handed to the dialog, as its node in the folder tree.
    /// </summary>
    public class clsFolderList
    {
        public TreeNode TreeNode { get; set; }
    }

    /// <summary>
    /// One progress row of the upload: the folder and how many of its messages were loaded and saved.
    /// </summary>
    public class savingLogProgress
    {
        public string folder_path { get; set; }

        public int loaded_message_count { get; set; }

        public int saved_message_count { get; set; }
    }
}
