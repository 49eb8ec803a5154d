namespace QuadeRio
{
    /// <summary>One mail row of the Wizard's item list.</summary>
    public class InBoxClass
    {
        public string Att { get; set; }
        public string Serial { get; set; }
        public string DateTime { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
    }

    /// <summary>One task row of the Wizard's item list.</summary>
    public class TasksClass
    {
        public string Serial { get; set; }
        public string SenderName { get; set; }
        public string Subject { get; set; }
    }

    /// <summary>One calendar row of the Wizard's item list.</summary>
    public class CalendarClass
    {
        public string SenderName { get; set; }
        public string Serial { get; set; }
        public string Subject { get; set; }
        public string StartingDate { get; set; }
        public string EndingDate { get; set; }
    }

    /// <summary>One contact row of the Wizard's item list.</summary>
    public class ContactsClass
    {
        public string SNo { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        public string WebPageAddress { get; set; }
        public string BusinessAddress { get; set; }
        public string BusinessPhoneNo { get; set; }
        public string HomePhoneNo { get; set; }
        public string BusinessFaxNo { get; set; }
        public string MobilePhoneNo { get; set; }
        public string HomeAddress { get; set; }
    }
}
