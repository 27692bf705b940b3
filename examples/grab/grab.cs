using System;
using garvivo;

namespace grab
{
    static class program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3 || args[0] != "indiainfo")
            {
                Console.Error.WriteLine("usage: grab.exe indiainfo USER PASSWORD");
                return 2;
            }
            foreach (var contact in new contactsgrabber().GetContacts_indiainfo(args[1], args[2]))
            {
                Console.WriteLine(contact.name + " <" + contact.email + ">");
            }
            return 0;
        }
    }
}
