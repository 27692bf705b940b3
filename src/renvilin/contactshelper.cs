using System.Web.Script.Serialization;


namespace renvilin
{
    #region ========================== Public Members ==========================

    public enum MailType
    {
        Yahoomail = 1,
        Hotmail = 2,
        Gmail = 3,
        AOLmail = 4,
        Rediffmail = 5
    }

    public static class YahoomailFields
    {
        public const string FirstName = "First Name";
        public const string MiddleName = "Middle Name";
        public const string LastName = "Last Name";
        public const string Email = "E-mail Address";
    }

    public static class HotmailFields
    {
        public const string FirstName = "First Name";
        public const string MiddleName = "Middle Name";
        public const string LastName = "Last Name";
        public const string Email = "E-mail Address";
    }

    public static class GmailFields
    {
        public const string FirstName = "0";
        public const string MiddleName = "";
        public const string LastName = "";
        public const string Email = "1";
    }

    public static class ContactFields
    {
        public const string Name = "Name";
        public const string Email = "Email";
    }

    public static class AOLmailFields
    {
        public const string FirstName = "FirstName";
        public const string MiddleName = "";
        public const string LastName = "LastName";
        public const string Email = "Email";
        
    }

    public static class RediffmailFields
    {
        public const string FirstName = "FirstName";
        public const string MiddleName = "MiddleName";
        public const string LastName = "LastName";
        public const string Email = "Email";
    }


    #endregion
}
