// Stand-in for the Windows Mobile device assembly Microsoft.WindowsMobile.PocketOutlook, which exists only on
// the device: contacts and text messages, with the members the program calls. Contacts are kept in
// Contacts.txt and sent messages in SentSms.txt, in the program's folder, where a run can see them.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Contact
    {
        public string FirstName, LastName, Email1Address, MobileTelephoneNumber, HomeAddressCity,
            HomeAddressCountry, HomeAddressState, HomeAddressPostalCode, JobTitle, CompanyName, Picture;
        public DateTime Birthday;
        public Uri WebPage;

        public string FileAs
        {
            // FileAs is always computed here from the first and last name plus the mobile number
            // and has no setter, unlike Pocket Outlook, where FileAs is a stored contact property
            // that can be set.
            get { return (FirstName + " " + LastName).Trim() + " " + MobileTelephoneNumber; }
        }

        public void SetPicture(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException(path);
            Picture = path;
        }

        internal string[] Fields()
        {
            return new string[] { FirstName, LastName, Email1Address, MobileTelephoneNumber, HomeAddressCity,
                HomeAddressCountry, HomeAddressState, HomeAddressPostalCode, JobTitle, CompanyName, Picture,
                Birthday == DateTime.MinValue ? "" : Birthday.ToString("s"), WebPage == null ? "" : WebPage.ToString() };
        }

        internal static Contact Parse(string line)
        {
            string[] f = line.Split('\t');
            Contact c = new Contact();
            c.FirstName = f[0]; c.LastName = f[1]; c.Email1Address = f[2]; c.MobileTelephoneNumber = f[3];
            c.HomeAddressCity = f[4]; c.HomeAddressCountry = f[5]; c.HomeAddressState = f[6];
            c.HomeAddressPostalCode = f[7]; c.JobTitle = f[8]; c.CompanyName = f[9]; c.Picture = f[10];
            if (f[11] != "") c.Birthday = DateTime.Parse(f[11]);
            if (f[12] != "") c.WebPage = new Uri(f[12]);
            return c;
        }
    }

    public class ContactCollection : IEnumerable<Contact>
    {
        internal static string StorePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Contacts.txt"); }
        }

        public void Add(Contact contact)
        {
            File.AppendAllText(StorePath, string.Join("\t", Array.ConvertAll(contact.Fields(),
                delegate(string v) { return (v ?? "").Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' '); })) + "\n");
        }

        public IEnumerator<Contact> GetEnumerator()
        {
            if (!File.Exists(StorePath))
                yield break;
            foreach (string line in File.ReadAllLines(StorePath))
                if (line != "")
                    yield return Contact.Parse(line);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ContactFolder
    {
        public readonly ContactCollection Items = new ContactCollection();
    }

    public class OutlookSession
    {
        public readonly ContactFolder Contacts = new ContactFolder();
    }

    public class Recipient
    {
        public readonly string Address;

        public Recipient(string address)
        {
            Address = address;
        }
    }

    public class SmsMessage
    {
        public readonly List<Recipient> To = new List<Recipient>();
        public string Body;

        internal static string OutboxPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SentSms.txt"); }
        }

        public void Send()
        {
            if (To.Count == 0)
                throw new InvalidOperationException("No recipient");
            foreach (Recipient r in To)
                File.AppendAllText(OutboxPath, r.Address + "\t" + (Body ?? "").Replace("\r", " ").Replace("\n", " ") + "\n");
        }
    }
}
