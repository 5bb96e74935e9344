// Stand-in for the MIME builder the dialog's SendeMailCloudMessage uses (Mime, MimeEntity,
// AddressList, MailboxAddress and the _enum types), whose library no registry here serves. Only the
// members the dialog calls: they collect the entity tree, and Mime.ToFile writes it as a message
// file through MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MimeKit;

namespace Paravit
{
    public enum MediaType_enum
    {
        Text_plain,
        Text_html,
        Multipart_mixed,
        Application_octet_stream
    }

    public enum ContentDisposition_enum
    {
        Attachment,
        Inline
    }

    public enum ContentTransferEncoding_enum
    {
        Base64,
        QuotedPrintable
    }

    public class AddressList : InternetAddressList
    {
    }

    public class MailboxAddress : MimeKit.MailboxAddress
    {
        public MailboxAddress(string address) : base("", address)
        {
        }

        public MailboxAddress(string displayName, string address) : base(displayName, address)
        {
        }
    }

    public class Mime
    {
        public MimeEntity MainEntity { get; } = new MimeEntity();

        public void ToFile(string fileName)
        {
            var message = new MimeMessage();
            if (MainEntity.From != null) message.From.AddRange(MainEntity.From);
            if (MainEntity.To != null) message.To.AddRange(MainEntity.To);
            if (MainEntity.Cc != null) message.Cc.AddRange(MainEntity.Cc);
            if (MainEntity.Bcc != null) message.Bcc.AddRange(MainEntity.Bcc);

            if (MainEntity.Date != default(DateTime)) message.Date = MainEntity.Date;
            if (MainEntity.Subject != null) message.Subject = MainEntity.Subject;
            message.Body = MainEntity.ToMimeKit();
            message.WriteTo(fileName);
        }
    }

    public class MimeEntity
    {
        private byte[] data;

        public AddressList To { get; set; }

        public AddressList From { get; set; }

        public AddressList Cc { get; set; }

        public AddressList Bcc { get; set; }

        public DateTime Date { get; set; }

        public string Subject { get; set; }

        // Unset, a part is text/plain, the MIME default.
        public MediaType_enum ContentType { get; set; }

        public ContentDisposition_enum? ContentDisposition { get; set; }

        public ContentTransferEncoding_enum? ContentTransferEncoding { get; set; }

        public string ContentDisposition_FileName { get; set; }

        public string DataText
        {
            set { data = Encoding.UTF8.GetBytes(value); }
        }

        public MimeEntityCollection ChildEntities { get; } = new MimeEntityCollection();

        public void DataFromFile(string fileName)
        {
            data = File.ReadAllBytes(fileName);
        }

        internal MimeKit.MimeEntity ToMimeKit()
        {
            var type = ContentType.ToString().ToLowerInvariant().Split(new[] {'_'}, 2);
            if (type[0] == "multipart")
            {
                var multipart = new Multipart(type[1]);
                foreach (var child in ChildEntities) multipart.Add(child.ToMimeKit());
                return multipart;
            }

            var part = new MimePart(type[0], type[1].Replace('_', '-'));
            if (type[0] == "text") part.ContentType.Charset = "utf-8";
            if (ContentDisposition != null)
                part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition.ToString().ToLowerInvariant());
            if (ContentDisposition_FileName != null) part.FileName = ContentDisposition_FileName;
            if (ContentTransferEncoding != null)
                part.ContentTransferEncoding =
                    (ContentEncoding) Enum.Parse(typeof(ContentEncoding), ContentTransferEncoding.ToString());
            if (data != null) part.Content = new MimeContent(new MemoryStream(data));
            return part;
        }
    }

    public class MimeEntityCollection : List<MimeEntity>
    {
        public MimeEntity Add()
        {
            var entity = new MimeEntity();
            Add(entity);
            return entity;
        }
    }
}
