using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Net;
using renvilin;

namespace garvivo
{
    public class contactsgrabber
    {
        
        #region Fields
        string username = string.Empty;
        string password = string.Empty;
        #endregion

        #region indiainfo mail
        public List<indiainfodetails> GetContacts_indiainfo(string strUserName, string strPassword)
        {
            #region Contact importer of indiainfo.com


            List<indiainfodetails> Contacts = new List<indiainfodetails>();
            if (strUserName.Contains("@"))
            {
                string[] split_username;
                split_username = strUserName.Split('@');
                strUserName = split_username[0];
            }

            string MainUrl = "http://mail.indiainfo.com";

            HttpWebRequest MainRequest = (HttpWebRequest)WebRequest.Create(MainUrl);
            MainRequest.Method = helper.Get;
            MainRequest.KeepAlive = true;
            MainRequest.AllowAutoRedirect = true;
            MainRequest.UseDefaultCredentials = false;
            MainRequest.CookieContainer = new CookieContainer();
            MainRequest.UserAgent = helper.UserAgent;
            HttpWebResponse MainResponse = (HttpWebResponse)MainRequest.GetResponse();
            //constructs cookiecollection from response header
            CookieCollection MainCookies = new CookieCollection();
            if (MainResponse.Headers[helper.SetCookie] != null)
            {
                MainCookies.Add(helper.GetAllCookiesFromHeader(MainResponse.Headers[helper.SetCookie], MainResponse.ResponseUri.Host));
            }

            //get response stream
            StreamReader MainStreamReader = new StreamReader(MainResponse.GetResponseStream());

            string MainBuffer = MainStreamReader.ReadToEnd();
            MainStreamReader.Close();

            string MainResponseUri = MainResponse.ResponseUri.ToString();

            MainResponse.Close();
            MainRequest.Abort();

            string MainPageUrl = helper.GetRegExParsedValue2("<form.*?id=\"gaia_loginform\".*?action=\"(?<RetVal>.*?)\".*?>", MainBuffer);

            string FormPostData = "show_frame=Enter&action=login&login=" + Uri.EscapeDataString(strUserName) + "@indiainfo.com&login1=" + Uri.EscapeDataString(strUserName) + "&domains=indiainfo.com&password=" + Uri.EscapeDataString(strPassword ?? "") + "&mail_language=us";

            //Log in with Credentials  ================================================================================================

            HttpWebRequest HomeRequest = (HttpWebRequest)WebRequest.Create("http://mail.indiainfo.com/scripts/common/proxy.main");

            HomeRequest.KeepAlive = true;
            HomeRequest.Method = helper.Post;
            HomeRequest.AllowAutoRedirect = true;
            HomeRequest.UseDefaultCredentials = false;
            HomeRequest.Referer = "http://mail.indiainfo.com/scripts/common/index.main?signin=1&lang=us";
            HomeRequest.UserAgent = "\tMozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.9.2.7) Gecko/20100713 Firefox/3.6.7 ( .NET CLR 3.5.30729)";
            HomeRequest.ContentType = helper.ContentTypeUrlEncoded;
            HomeRequest.CookieContainer = new CookieContainer();

            HomeRequest.CookieContainer.Add(MainCookies);
            HomeRequest.ContentLength = FormPostData.Length;

            //post requested formdata to the requested url
            StreamWriter HomeStreamWriter = new StreamWriter(HomeRequest.GetRequestStream());
            HomeStreamWriter.Write(FormPostData);
            HomeStreamWriter.Close();

            HttpWebResponse HomeResponse = (HttpWebResponse)HomeRequest.GetResponse();

            //get cookies from the currently executed url
            HomeResponse.Cookies = HomeRequest.CookieContainer.GetCookies(HomeRequest.RequestUri);

            //get stream from response
            StreamReader HomeStreamReader = new StreamReader(HomeResponse.GetResponseStream());

            String HomeBuffer = HomeStreamReader.ReadToEnd();
            HomeStreamReader.Close();

            //construct cookie collection from response
            CookieCollection HomeCookies = new CookieCollection();
            HomeCookies.Add(HomeResponse.Cookies);


            string HomeResponseUri = HomeResponse.ResponseUri.ToString();


            HomeResponse.Close();
            HomeRequest.Abort();

            if (HomeBuffer.Contains("Existing User") || !HomeBuffer.Contains(".ob"))
            {
                indiainfodetails conttd = new indiainfodetails();
                {
                    conttd.name = "Invalid username & password";
                    conttd.email = "Invalid username & password";
                };
                Contacts.Add(conttd);
                return Contacts;
            }



            int linkStart = HomeBuffer.IndexOf(".ob");
            int linkEnd = HomeBuffer.IndexOf("\"", linkStart);
            string url = HomeBuffer.Substring(linkStart, linkEnd - linkStart);
            url = "http://mymail.indiainfo.com/scripts/addr/external.cgi?" + url + "&gab=1";

            string FormPostData1 = "showexport=showexport&action=export&login=" + Uri.EscapeDataString(strUserName) + ":indiainfo.com&format=csv";
            HttpWebRequest BackRequest = (HttpWebRequest)WebRequest.Create(url);
            BackRequest.KeepAlive = true;
            BackRequest.Method = helper.Post;
            BackRequest.AllowAutoRedirect = true;
            BackRequest.UseDefaultCredentials = false;
            BackRequest.Referer = url;
            BackRequest.UserAgent = "\tMozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.9.2.7) Gecko/20100713 Firefox/3.6.7 ( .NET CLR 3.5.30729)";
            BackRequest.ContentType = helper.ContentTypeUrlEncoded;

            BackRequest.CookieContainer = new CookieContainer();

            BackRequest.CookieContainer.Add(HomeCookies);
            BackRequest.CookieContainer.Add(MainCookies);

            BackRequest.ContentLength = FormPostData1.Length;

            //post requested formdata to the requested url
            StreamWriter BackStreamWriter = new StreamWriter(BackRequest.GetRequestStream());
            BackStreamWriter.Write(FormPostData1);
            BackStreamWriter.Close();

            HttpWebResponse BackResponse = (HttpWebResponse)BackRequest.GetResponse();

            //get cookies from the currently executed url
            BackResponse.Cookies = BackRequest.CookieContainer.GetCookies(BackRequest.RequestUri);

            //get stream from response
            StreamReader BackStreamReader = new StreamReader(BackResponse.GetResponseStream());

            String BackBuffer = BackStreamReader.ReadToEnd();
            BackStreamReader.Close();

            //construct cookie collection from response
            CookieCollection BackCookies = new CookieCollection();
            BackCookies.Add(BackResponse.Cookies);


            BackResponse.Close();

            BackRequest.Abort();
            Contacts = helper.ConvertCSVIntoDataTable_indiainfo(BackBuffer.Replace("'", ""));



            return Contacts;
            #endregion
        }
        #endregion



        #region eolii mail
        public List<eoliidetails> GetContacts_eolii(string strUserName, string strPassword)
        {
            #region Contact importer of eolii.com


            List<eoliidetails> Contacts = new List<eoliidetails>();
            if (strUserName.Contains("@"))
            {
                string[] split_username;
                split_username = strUserName.Split('@');
                strUserName = split_username[0];
            }

            string MainUrl = "http://mail.eolii.com/";

            HttpWebRequest MainRequest = (HttpWebRequest)WebRequest.Create(MainUrl);
            MainRequest.Method = helper.Get;
            MainRequest.KeepAlive = true;
            MainRequest.AllowAutoRedirect = true;
            MainRequest.UseDefaultCredentials = false;
            MainRequest.CookieContainer = new CookieContainer();
            MainRequest.UserAgent = helper.UserAgent;
            HttpWebResponse MainResponse = (HttpWebResponse)MainRequest.GetResponse();
            //constructs cookiecollection from response header
            CookieCollection MainCookies = new CookieCollection();
            if (MainResponse.Headers[helper.SetCookie] != null)
            {
                MainCookies.Add(helper.GetAllCookiesFromHeader(MainResponse.Headers[helper.SetCookie], MainResponse.ResponseUri.Host));
            }

            //get response stream
            StreamReader MainStreamReader = new StreamReader(MainResponse.GetResponseStream());

            string MainBuffer = MainStreamReader.ReadToEnd();
            MainStreamReader.Close();

            string MainResponseUri = MainResponse.ResponseUri.ToString();

            MainResponse.Close();
            MainRequest.Abort();

            string MainPageUrl = helper.GetRegExParsedValue2("<form.*?id=\"gaia_loginform\".*?action=\"(?<RetVal>.*?)\".*?>", MainBuffer);

            string FormPostData = "did=1&skin=1&skin1=1&skin2=&login_id=" + Uri.EscapeDataString(strUserName) + "&login_pwd=" + Uri.EscapeDataString(strPassword ?? "") + "&submit.x=30&submit.y=1";

            //Log in with Credentials  ================================================================================================

            string HomeUrl = "http://mail.eolii.com/home/dologin.php";

            HttpWebRequest HomeRequest = (HttpWebRequest)WebRequest.Create(HomeUrl);
            HomeRequest.KeepAlive = true;
            HomeRequest.Method = helper.Post;
            HomeRequest.AllowAutoRedirect = true;
            HomeRequest.UseDefaultCredentials = false;
            HomeRequest.Referer = "http://mail.eolii.com/";
            HomeRequest.UserAgent = helper.UserAgent;
            HomeRequest.ContentType = helper.ContentTypeUrlEncoded;
            HomeRequest.CookieContainer = new CookieContainer();

            HomeRequest.CookieContainer.Add(MainCookies);
            HomeRequest.ContentLength = FormPostData.Length;

            //post requested formdata to the requested url
            StreamWriter HomeStreamWriter = new StreamWriter(HomeRequest.GetRequestStream());
            HomeStreamWriter.Write(FormPostData);
            HomeStreamWriter.Close();

            HttpWebResponse HomeResponse = (HttpWebResponse)HomeRequest.GetResponse();

            //get cookies from the currently executed url
            HomeResponse.Cookies = HomeRequest.CookieContainer.GetCookies(HomeRequest.RequestUri);

            //get stream from response
            StreamReader HomeStreamReader = new StreamReader(HomeResponse.GetResponseStream());

            String HomeBuffer = HomeStreamReader.ReadToEnd();
            HomeStreamReader.Close();

            //construct cookie collection from response
            CookieCollection HomeCookies = new CookieCollection();
            HomeCookies.Add(HomeResponse.Cookies);


            string HomeResponseUri = HomeResponse.ResponseUri.ToString();


            HomeResponse.Close();
            HomeRequest.Abort();

            if (HomeBuffer.Contains("dologin.php") || !HomeBuffer.Contains("../"))
            {
                eoliidetails conttd = new eoliidetails();
                {
                    conttd.name = "Invalid username & password";
                    conttd.email = "Invalid username & password";
                };
                Contacts.Add(conttd);
                return Contacts;
            }



            int linkStart = HomeBuffer.IndexOf("../");
            int linkEnd = HomeBuffer.IndexOf("\"", linkStart);
            string url = HomeBuffer.Substring(linkStart + 2, linkEnd - (linkStart + 2));

            url = "http://mail.eolii.com" + url;


            //Grab csv
            HttpWebRequest CsvRequest = (HttpWebRequest)WebRequest.Create(url);
            CsvRequest.KeepAlive = true;
            CsvRequest.Method = helper.Get;
            CsvRequest.AllowAutoRedirect = true;
            CsvRequest.UseDefaultCredentials = false;
            CsvRequest.Accept = helper.AcceptAll;
            CsvRequest.UserAgent = helper.UserAgent;
            CsvRequest.CookieContainer = new CookieContainer();

            CsvRequest.CookieContainer.Add(HomeCookies);
            CsvRequest.CookieContainer.Add(MainCookies);

            CookieCollection CsvCookies = new CookieCollection();
            HttpWebResponse CsvResponse = (HttpWebResponse)CsvRequest.GetResponse();



            //get stream from response
            StreamReader CsvStreamReader = new StreamReader(CsvResponse.GetResponseStream());

            String CsvBuffer = CsvStreamReader.ReadToEnd();
            CsvStreamReader.Close();

            CsvResponse.Close();

            CsvRequest.Abort();

            string FormPostData1 = "action=csv&export=1";

            HttpWebRequest SortKeyRequest = (HttpWebRequest)WebRequest.Create("http://mail.eolii.com/home/addressbook.php?csvview=1");


            SortKeyRequest.KeepAlive = true;
            SortKeyRequest.Method = helper.Post;
            SortKeyRequest.AllowAutoRedirect = true;
            SortKeyRequest.UseDefaultCredentials = false;
            SortKeyRequest.Referer = "http://mail.eolii.com/home/addressbook.php?csvview=1";
            SortKeyRequest.UserAgent = helper.UserAgent;
            SortKeyRequest.ContentType = helper.ContentTypeUrlEncoded;

            SortKeyRequest.CookieContainer = new CookieContainer();
            SortKeyRequest.CookieContainer.Add(HomeCookies);
            SortKeyRequest.CookieContainer.Add(MainCookies);




            SortKeyRequest.ContentLength = FormPostData1.Length;


            //post requested formdata to the requested url
            StreamWriter SortKeyWriter1 = new StreamWriter(SortKeyRequest.GetRequestStream());
            SortKeyWriter1.Write(FormPostData1);
            SortKeyWriter1.Close();

            HttpWebResponse SortKeyResponse1 = (HttpWebResponse)SortKeyRequest.GetResponse();

            //get cookies from the currently executed url
            SortKeyResponse1.Cookies = SortKeyRequest.CookieContainer.GetCookies(SortKeyRequest.RequestUri);

            //get stream from response
            StreamReader SortKeyStreamReader = new StreamReader(SortKeyResponse1.GetResponseStream());

            String SortKeyBuffer1 = SortKeyStreamReader.ReadToEnd();
            SortKeyStreamReader.Close();

            CookieCollection SortKeyCookies1 = new CookieCollection();
            SortKeyCookies1.Add(SortKeyResponse1.Cookies);
            SortKeyResponse1.Close();

            SortKeyRequest.Abort();


            Contacts = helper.ConvertCSVIntoDataTable_eolii(SortKeyBuffer1.Replace("'", ""));



            return Contacts;
            #endregion
        }
        #endregion

    }


}
