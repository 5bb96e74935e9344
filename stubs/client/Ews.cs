// Stand-in for the Exchange Web Services client (Microsoft.Exchange.WebServices.Data), which no
// registry here serves. Only the members the dialog calls. Each call is one HTTP POST to
// ExchangeService.Url with Basic credentials, the requested version and the operation in the query;
// the server stand-in (stubs/server) answers it, and a refused or failed call throws with the
// server's message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013,
        Exchange2013_SP1
    }

    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        Inbox
    }

    public enum MapiPropertyType
    {
        Integer
    }

    public class WebCredentials
    {
        internal readonly string User;

        internal readonly string Password;

        public WebCredentials(string user, string password)
        {
            User = user;
            Password = password;
        }
    }

    public class FolderView
    {
        internal readonly int PageSize;

        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }
    }

    public class FolderId
    {
        internal readonly string UniqueId;

        internal FolderId(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public static implicit operator FolderId(WellKnownFolderName name)
        {
            return new FolderId(name.ToString());
        }
    }

    public class ExchangeService
    {
        public ExchangeService() : this(ExchangeVersion.Exchange2013_SP1)
        {
        }

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            RequestedServerVersion = requestedServerVersion;
        }

        public ExchangeVersion RequestedServerVersion { get; }

        public WebCredentials Credentials { get; set; }

        /// <summary>
        /// Stored only: Send always signs the request with Credentials as Basic authorization. In
        /// the EWS Managed API, setting this true makes the service use the credentials of the
        /// Windows user who is logged on.
        /// </summary>
        public bool UseDefaultCredentials { get; set; }

        public Uri Url { get; set; }

        /// <summary>
        /// Returns a plain List, unlike the EWS Managed API, whose FindFolders gives a
        /// FindFoldersResults with paging members such as MoreAvailable. Here the server answers
        /// with one folder per line, and the view only sets the max value in the query.
        /// </summary>
        public List<Folder> FindFolders(FolderId parentFolderId, FolderView view)
        {
            return Send("find", parentFolderId, "&max=" + view.PageSize, null)
                .Split(new[] {'\n'}, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => new Folder(this, line)).ToList();
        }

        internal string Send(string operation, FolderId folderId, string query, byte[] body)
        {
            var request = WebRequest.Create(Url + "?op=" + operation + "&folder=" +
                                            Uri.EscapeDataString(folderId.UniqueId) + "&version=" +
                                            RequestedServerVersion + query);
            request.Method = "POST";
            request.Headers[HttpRequestHeader.Authorization] = "Basic " +
                Convert.ToBase64String(Encoding.UTF8.GetBytes(Credentials.User + ":" + Credentials.Password));
            body = body ?? new byte[0];
            using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            try
            {
                using (var response = request.GetResponse())
                    return new StreamReader(response.GetResponseStream()).ReadToEnd();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                throw new Exception(new StreamReader(ex.Response.GetResponseStream()).ReadToEnd(), ex);
            }
        }
    }

    public class Folder
    {
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        // A folder as the server lists it: id, display name and class, tab-separated.
        internal Folder(ExchangeService service, string line) : this(service)
        {
            var fields = line.Split('\t');
            Id = new FolderId(fields[0]);
            DisplayName = fields[1];
            FolderClass = fields[2];
        }

        public FolderId Id { get; private set; }

        public string DisplayName { get; set; }

        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, FolderId id)
        {
            return new Folder(service, service.Send("bind", id, "", null).TrimEnd('\n'));
        }

        public void Save(FolderId parentFolderId)
        {
            Id = new FolderId(service.Send("create", parentFolderId, "&name=" + Uri.EscapeDataString(DisplayName) +
                                                                     "&class=" + Uri.EscapeDataString(FolderClass), null));
        }
    }

    public class MimeContent
    {
        internal readonly byte[] Content;

        /// <summary>
        /// The character set is dropped, unlike the EWS Managed API, whose MimeContent keeps it in
        /// CharacterSet.
        /// </summary>
        public MimeContent(string characterSet, byte[] content)
        {
            Content = content;
        }
    }

    public class ExtendedPropertyDefinition
    {
        internal readonly int Tag;

        internal readonly MapiPropertyType Type;

        public ExtendedPropertyDefinition(int tag, MapiPropertyType type)
        {
            Tag = tag;
            Type = type;
        }
    }

    public class EmailMessage
    {
        private readonly ExchangeService service;

        private readonly Dictionary<ExtendedPropertyDefinition, object> properties =
            new Dictionary<ExtendedPropertyDefinition, object>();

        public EmailMessage(ExchangeService service)
        {
            this.service = service;
        }

        public MimeContent MimeContent { get; set; }

        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
        {
            properties[definition] = value;
        }

        // The extended properties travel in the query as property.TAG.TYPE=VALUE.
        public void Save(FolderId parentFolderId)
        {
            service.Send("save", parentFolderId,
                string.Concat(properties.Select(p => "&property." + p.Key.Tag + "." + p.Key.Type + "=" + p.Value)),
                MimeContent.Content);
        }
    }
}
