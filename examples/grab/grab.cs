using System;
using System.Linq;
using garvivo;

namespace grab
{
    static class program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3 || (args[0] != "indiainfo" && args[0] != "eolii"))
            {
                Console.Error.WriteLine("usage: grab.exe indiainfo|eolii USER PASSWORD");
                return 2;
            }
            contactsgrabber grabber = new contactsgrabber();
            var contacts = args[0] == "indiainfo"
                ? grabber.GetContacts_indiainfo(args[1], args[2]).Select(contact => contact.name + " <" + contact.email + ">")
                : grabber.GetContacts_eolii(args[1], args[2]).Select(contact => contact.name + " <" + contact.email + ">");
            foreach (string contact in contacts)
            {
                Console.WriteLine(contact);
            }
            return 0;
        }
    }
}
