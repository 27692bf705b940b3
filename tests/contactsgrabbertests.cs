using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using garvivo;
using renvilin;
using Xunit;

namespace tests
{
    public class webmailfixture : IDisposable
    {
        public const string Password = "a&b+c d";
        readonly string accountsFile = Path.GetTempFileName();
        readonly webmail.server server;

        public webmailfixture()
        {
            File.WriteAllLines(accountsFile, new[] { "indiainfo.com", "eolii.com" }.SelectMany(site => new[]
            {
                site + "\tmeera\t" + Password + "\tAnil Mehta\tanil@example.com",
                site + "\tmeera\t" + Password + "\tDesai, Kavita\tkavita@example.org",
                site + "\tmeera\t" + Password + "\tSunil \"Sunny\" Nair\tsunny@example.net",
            }));
            int port = FreePort();
            server = webmail.server.Start(port, accountsFile);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        public void Dispose()
        {
            server.Stop();
            File.Delete(accountsFile);
        }
    }

    public class contactsgrabbertests : IClassFixture<webmailfixture>
    {
        static readonly string[] Expected = { "Anil Mehta <anil@example.com>", "Desai, Kavita <kavita@example.org>", "Sunil \"Sunny\" Nair <sunny@example.net>" };
        static readonly string[] Invalid = { "Invalid username & password <Invalid username & password>" };

        //runs grab against a site whose every page is a plain notice, with no sign-in form and no address book link
        static List<T> FromAPlainPage<T>(Func<List<T>> grab)
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            int port = webmailfixture.FreePort();
            HttpListener site = new HttpListener();
            site.Prefixes.Add("http://*:" + port + "/");
            site.Start();
            Task.Run(() =>
            {
                byte[] page = Encoding.UTF8.GetBytes("<html><body><h1>Down for maintenance</h1></body></html>");
                while (true)
                {
                    HttpListenerContext context = site.GetContext();
                    context.Request.InputStream.CopyTo(Stream.Null);
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                }
            });
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            try
            {
                return grab();
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                site.Close();
            }
        }

        [Fact]
        public void IndiainfoReturnsTheAddressBookOrTheInvalidEntry()
        {
            contactsgrabber grabber = new contactsgrabber();
            Assert.Equal(Expected, grabber.GetContacts_indiainfo("meera@indiainfo.com", webmailfixture.Password).Select(c => c.name + " <" + c.email + ">"));
            Assert.Equal(Invalid, grabber.GetContacts_indiainfo("meera", "a&b+c").Select(c => c.name + " <" + c.email + ">"));
            Assert.Equal(Invalid, FromAPlainPage(() => grabber.GetContacts_indiainfo("meera", webmailfixture.Password)).Select(c => c.name + " <" + c.email + ">"));
        }

        [Fact]
        public void EoliiReturnsTheAddressBookOrTheInvalidEntry()
        {
            contactsgrabber grabber = new contactsgrabber();
            Assert.Equal(Expected, grabber.GetContacts_eolii("meera@eolii.com", webmailfixture.Password).Select(c => c.name + " <" + c.email + ">"));
            Assert.Equal(Invalid, grabber.GetContacts_eolii("meera", "a&b+c").Select(c => c.name + " <" + c.email + ">"));
            Assert.Equal(Invalid, FromAPlainPage(() => grabber.GetContacts_eolii("meera", webmailfixture.Password)).Select(c => c.name + " <" + c.email + ">"));
        }

        [Fact]
        public void HelperReadsCookieHeadersAndCsv()
        {
            Cookie[] cookies = helper.GetAllCookiesFromHeader("sid=1; expires=Sat, 19 Dec 2026 10:00:00 GMT; path=/a; domain=.site.com, lang=us", "mail.site.com").Cast<Cookie>().ToArray();
            Assert.Equal(new[] { "sid=1 /a .site.com", "lang=us / mail.site.com" }, cookies.Select(c => c.Name + "=" + c.Value + " " + c.Path + " " + c.Domain));

            Assert.Empty(helper.ConvertCSVIntoDataTable_eolii(""));
            Assert.Equal(new[] { "A \"B\"\nC|a@b.c", "D|" }, helper.ConvertCSVIntoDataTable_eolii("Email,Name\r\n\r\na@b.c,\"A \"\"B\"\"\nC\"\r\n,D").Select(c => c.name + "|" + c.email));
        }
    }
}
