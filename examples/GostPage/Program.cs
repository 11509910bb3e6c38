/*
 * Command-line example that downloads the page at the URL given as the first argument, hands its
 * HTML to GostParser, and prints the document title and each page code it found. If a second
 * argument is given, it is parsed as a page range and the resulting page numbers are printed
 * comma-separated. Bad range text is reported by printing the exception message, so the program
 * still exits normally.
 */
using System;
using extObjects;

namespace GhostSaver
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("GostPage URL [RANGE]");
                return;
            }

            GostParser parser = new GostParser();
            parser.srcURL = ObjLoader.StripURLChars(args[0]);
            parser.pgRangeParser = new PageRangeParser();

            WebClientExtended client = new WebClientExtended();
            parser.LoadAndParsePage(client.DownloadString(parser.srcURL));

            Console.WriteLine(parser.DocTitle);
            foreach (string code in parser.PageCodes)
            {
                Console.WriteLine(code);
            }

            if (args.Length > 1)
            {
                try
                {
                    // The range is parsed only after the page is loaded and printed, so a bad
                    // range still leaves the title and codes shown.
                    parser.Pages = parser.pgRangeParser.parsePageNumbers(args[1]);
                    Console.WriteLine(string.Join(",", parser.Pages));
                }
                catch (InvalidOperationException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }
    }
}
