// Stand-in for Aspose.Email (a paid library, not served here): MapiContact, read from a vCard by a
// small own reader of the fields QuadeRio reads (no vCard package restores here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email.Mapi
{
    public enum ContactSaveFormat { Eml }

    public class MapiContactNamePropertySet { public string DisplayName { get; set; } }
    public class MapiContactProfessionalPropertySet { public string CompanyName { get; set; } public string Title { get; set; } }
    public class MapiContactPersonalInfoPropertySet { public string BusinessHomePage { get; set; } }
    public class MapiContactElectronicAddress { public string EmailAddress { get; set; } public string FaxNumber { get; set; } }
    public class MapiContactPhysicalAddress { public string Address { get; set; } }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; set; }
        public MapiContactElectronicAddress Email2 { get; set; }
        public MapiContactElectronicAddress Email3 { get; set; }
        public MapiContactElectronicAddress BusinessFax { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress WorkAddress { get; set; }
        public MapiContactPhysicalAddress HomeAddress { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
    }

    public class MapiContact : IMapiMessageItem
    {
        public MapiContactNamePropertySet NameInfo { get; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; } = new MapiContactTelephonePropertySet();

        public static MapiContact FromVCard(string path)
        {
            return FromVCard(path, Encoding.UTF8);
        }

        /// <summary>Reads the first vCard of the file; a file without one is refused.</summary>
        public static MapiContact FromVCard(string path, Encoding encoding)
        {
            string text = Regex.Replace(File.ReadAllText(path, encoding), @"\r?\n[ \t]", "");
            if (text.IndexOf("BEGIN:VCARD", StringComparison.OrdinalIgnoreCase) < 0)
                throw new FormatException("The file holds no vCard.");
            MapiContact contact = new MapiContact();
            List<string> emails = new List<string>();
            foreach (string line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0)
                    continue;
                string[] head = line.Substring(0, colon).ToUpperInvariant().Split(';');
                string value = line.Substring(colon + 1).Replace("\\,", ",").Replace("\\;", ";").Replace("\\n", "\n");
                string types = string.Join(";", head.Skip(1));
                // Only the properties handled below are read, and every other line is dropped;
                // Aspose maps many more vCard properties, such as structured names, notes and
                // photos.
                switch (head[0])
                {
                    case "FN": contact.NameInfo.DisplayName = value; break;
                    case "ORG": contact.ProfessionalInfo.CompanyName = value.Split(';')[0]; break;
                    case "TITLE": contact.ProfessionalInfo.Title = value; break;
                    case "URL": contact.PersonalInfo.BusinessHomePage = value; break;
                    case "EMAIL": emails.Add(value); break;
                    case "ADR":
                        MapiContactPhysicalAddress address = new MapiContactPhysicalAddress { Address = string.Join(" ", value.Split(';').Where(p => p.Length > 0)) };
                        if (types.Contains("HOME")) contact.PhysicalAddresses.HomeAddress = address;
                        else contact.PhysicalAddresses.WorkAddress = address;
                        break;
                    case "TEL":
                        MapiContactTelephonePropertySet tel = contact.Telephones;
                        if (types.Contains("FAX")) contact.ElectronicAddresses.BusinessFax = new MapiContactElectronicAddress { FaxNumber = value };
                        else if (types.Contains("CELL")) tel.MobileTelephoneNumber = value;
                        else if (types.Contains("HOME")) { if (tel.HomeTelephoneNumber == null) tel.HomeTelephoneNumber = value; else tel.Home2TelephoneNumber = value; }
                        else if (tel.BusinessTelephoneNumber == null) tel.BusinessTelephoneNumber = value;
                        else tel.Business2TelephoneNumber = value;
                        break;
                }
            }
            MapiContactElectronicAddress[] slots = emails.Take(3).Select(e => new MapiContactElectronicAddress { EmailAddress = e }).ToArray();
            contact.ElectronicAddresses.Email1 = slots.ElementAtOrDefault(0);
            contact.ElectronicAddresses.Email2 = slots.ElementAtOrDefault(1);
            contact.ElectronicAddresses.Email3 = slots.ElementAtOrDefault(2);
            return contact;
        }

        /// <summary>Writes the contact as a mail from its address, titled with its name, listing its details.</summary>
        public void Save(string path, ContactSaveFormat format)
        {
            MailMessage mail = new MailMessage { Subject = NameInfo.DisplayName ?? string.Empty };
            string email = ElectronicAddresses.Email1?.EmailAddress;
            if (!string.IsNullOrEmpty(email))
                mail.From = new MailAddress(email, NameInfo.DisplayName);
            mail.Body = string.Join("\r\n", new[] { NameInfo.DisplayName, ProfessionalInfo.CompanyName, ProfessionalInfo.Title, email,
                Telephones.BusinessTelephoneNumber, Telephones.MobileTelephoneNumber, PhysicalAddresses.WorkAddress?.Address }.Where(v => !string.IsNullOrEmpty(v)));
            mail.Save(path);
        }
    }
}
