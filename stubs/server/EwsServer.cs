// Stand-in for the Exchange / Office 365 server: an HttpListener on localhost that answers the
// requests of the EWS client stand-in (stubs/client/Ews.cs) for one account. The mailbox is a
// folder tree on disk: its directory is the message root, a folder is a directory whose class is
// kept beside it in NAME.class, and a saved message is a .eml file holding its MIME bytes. A folder
// id is the folder's path below the root, "/" for the root itself.
// Run: mono EwsServer.exe MAILBOX_DIR USER PASSWORD PORT
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace ExchangeStandIn
{
    public class EwsServer
    {
        private readonly HttpListener listener = new HttpListener();

        private readonly string root;

        private readonly string authorization;

        public EwsServer(string mailboxDirectory, string user, string password, int port)
        {
            root = Directory.CreateDirectory(mailboxDirectory).FullName;
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            // Listens on plain HTTP for any path under the port, so the /EWS/Exchange.asmx path
            // the tests use is accepted like any other. A real Exchange server answers SOAP
            // requests at that path instead of these query-string operations.
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(Serve) {IsBackground = true}.Start();
        }

        public static void Main(string[] args)
        {
            new EwsServer(args[0], args[1], args[2], int.Parse(args[3]));
            Console.WriteLine("EWS stand-in for " + args[1] + " on http://localhost:" + args[3] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                var request = context.Request;
                var query = request.QueryString;
                // The requested version is only logged and never changes an answer, unlike
                // Exchange, which shapes its responses by the version a request asks for.
                Console.WriteLine("{0} {1} {2}", query["op"], query["folder"], query["version"]);
                var status = 200;
                string answer;
                try
                {
                    if (request.Headers["Authorization"] != authorization)
                    {
                        status = 401;
                        context.Response.AddHeader("WWW-Authenticate", "Basic");
                        answer = "401 Unauthorized: the user name or password is wrong.";
                    }
                    else
                    {
                        answer = Answer(request);
                    }
                }
                catch (Exception ex)
                {
                    status = 500;
                    answer = ex.Message;
                }

                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Answer(HttpListenerRequest request)
        {
            var query = request.QueryString;
            var id = query["folder"] == "MsgFolderRoot" ? "/" : query["folder"] == "Inbox" ? "/Inbox" : query["folder"];
            var directory = Path.Combine(root, id.Trim('/'));
            if (!Directory.Exists(directory)) throw new Exception("The folder " + id + " does not exist.");
            switch (query["op"])
            {
                case "bind":
                    return Describe(directory);
                case "find":
                    return string.Concat(Directory.GetDirectories(directory).OrderBy(d => d)
                        .Take(int.Parse(query["max"])).Select(Describe));
                case "create":
                    var folder = Path.Combine(directory, query["name"]);
                    if (Directory.Exists(folder)) throw new Exception("A folder " + query["name"] + " exists already.");
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(folder + ".class", query["class"]);
                    return IdOf(folder);
                case "save":
                    var message = Path.Combine(directory, Directory.GetFiles(directory, "*.eml").Length + 1 + ".eml");
                    using (var file = File.Create(message)) request.InputStream.CopyTo(file);
                    return Path.GetFileName(message);
                default:
                    throw new Exception("Unknown operation " + query["op"] + ".");
            }
        }

        private string IdOf(string directory)
        {
            return "/" + directory.Substring(root.Length).Trim(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
        }

        // One folder line: id, display name and class, tab-separated.
        private string Describe(string directory)
        {
            var classFile = directory + ".class";
            return IdOf(directory) + "\t" + Path.GetFileName(directory) + "\t" +
                   (File.Exists(classFile) ? File.ReadAllText(classFile) : "") + "\n";
        }
    }
}
