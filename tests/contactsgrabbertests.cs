using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = webmail.server.Start(port, accountsFile);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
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

        [Fact]
        public void IndiainfoReturnsTheAddressBookOrTheInvalidEntry()
        {
            contactsgrabber grabber = new contactsgrabber();
            Assert.Equal(Expected, grabber.GetContacts_indiainfo("meera@indiainfo.com", webmailfixture.Password).Select(c => c.name + " <" + c.email + ">"));
            Assert.Equal(Invalid, grabber.GetContacts_indiainfo("meera", "a&b+c").Select(c => c.name + " <" + c.email + ">"));
        }

        [Fact]
        public void EoliiReturnsTheAddressBookOrTheInvalidEntry()
        {
            contactsgrabber grabber = new contactsgrabber();
            Assert.Equal(Expected, grabber.GetContacts_eolii("meera@eolii.com", webmailfixture.Password).Select(c => c.name + " <" + c.email + ">"));
            Assert.Equal(Invalid, grabber.GetContacts_eolii("meera", "a&b+c").Select(c => c.name + " <" + c.email + ">"));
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
