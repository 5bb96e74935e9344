// Stand-in for the PST library's storage types: the dialog only declares fields of them and calls
// no member. The real package needs a paid licence, so it is not used.
namespace Aspose.Email.Storage.Pst
{
    public class PersonalStorage
    {
    }

    public class FolderInfo
    {
    }
}
