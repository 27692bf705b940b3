using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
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


    public class indiainfodetails
    {
        public string name { get; set; }
        public string email { get; set; }
    }

    public class eoliidetails
    {
        public string name { get; set; }
        public string email { get; set; }
    }

    public static class helper
    {
        public const string Get = "GET";
        public const string Post = "POST";
        public const string SetCookie = "Set-Cookie";
        public const string ContentTypeUrlEncoded = "application/x-www-form-urlencoded";
        public const string AcceptAll = "*/*";
        public const string UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:115.0) Gecko/20100101 Firefox/115.0";

        public static string GetRegExParsedValue2(string pattern, string text)
        {
            Match match = Regex.Match(text, pattern, RegexOptions.Singleline);
            return match.Success ? match.Groups["RetVal"].Value : string.Empty;
        }

        public static CookieCollection GetAllCookiesFromHeader(string header, string host)
        {
            CookieCollection cookies = new CookieCollection();
            //a comma inside an expires= date is followed by no name=
            foreach (string part in Regex.Split(header, @",(?=\s*[^;=\s,]+=)"))
            {
                string[] pairs = part.Split(';');
                int equals = pairs[0].IndexOf('=');
                if (equals < 0)
                {
                    continue;
                }
                Cookie cookie = new Cookie(pairs[0].Substring(0, equals).Trim(), pairs[0].Substring(equals + 1).Trim(), "/", host);
                foreach (string pair in pairs.Skip(1))
                {
                    string[] attribute = pair.Split(new[] { '=' }, 2);
                    string value = attribute.Length > 1 ? attribute[1].Trim() : string.Empty;
                    switch (attribute[0].Trim().ToLowerInvariant())
                    {
                        case "path": cookie.Path = value; break;
                        case "domain": cookie.Domain = value; break;
                    }
                }
                cookies.Add(cookie);
            }
            return cookies;
        }

        public static List<indiainfodetails> ConvertCSVIntoDataTable_indiainfo(string csv)
        {
            return ConvertCSVIntoDataTable(csv).Rows.Cast<DataRow>().Select(row => new indiainfodetails { name = row[ContactFields.Name].ToString(), email = row[ContactFields.Email].ToString() }).ToList();
        }

        public static List<eoliidetails> ConvertCSVIntoDataTable_eolii(string csv)
        {
            return ConvertCSVIntoDataTable(csv).Rows.Cast<DataRow>().Select(row => new eoliidetails { name = row[ContactFields.Name].ToString(), email = row[ContactFields.Email].ToString() }).ToList();
        }

        //first line names the columns; a quoted field may hold commas, line breaks and doubled quotes
        static DataTable ConvertCSVIntoDataTable(string csv)
        {
            DataTable table = new DataTable();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i <= csv.Length; i++)
            {
                char c = i < csv.Length ? csv[i] : '\n';
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < csv.Length && csv[i + 1] == '"') field.Append(csv[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
                else if (c == '\n')
                {
                    fields.Add(field.ToString().TrimEnd('\r'));
                    field.Clear();
                    if (fields.Count > 1 || fields[0] != "")
                    {
                        if (table.Columns.Count == 0) fields.ForEach(name => table.Columns.Add(name));
                        else table.Rows.Add(fields.Take(table.Columns.Count).ToArray());
                    }
                    fields.Clear();
                }
                else field.Append(c);
            }
            return table;
        }
    }

    #endregion
}
