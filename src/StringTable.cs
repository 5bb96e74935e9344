// Placeholder for the program's hidden string table: the real strings are hidden from the reader
// and stay so. Get returns "#" and the id, so each id keeps one text of its own.
namespace Paravit
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return "#" + id;
        }
    }
}
