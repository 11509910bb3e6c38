/*
 * Tests GostParser on small inline pages. The first test feeds a page to LoadAndParsePage and
 * expects the title from the link inside the h1, and page codes only from pageK values of links
 * inside HTML comments, in page order. The second test captures what UpdateDB writes to the
 * console for a two-item catalogue and compares the written lines.
 */
using System;
using System.IO;
using System.Linq;
using extObjects;
using Xunit;

namespace GhostSaver.Tests
{
    public class GostParserTests
    {
        [Fact]
        public void LoadAndParsePage_ReadsTitleAndPageCodesFromComments()
        {
            // The uncommented OUT link and the h1 inside the script string are decoys: the asserts
            // show both are ignored. The two comments quote the href with double and single
            // quotes, so both forms must yield a code.
            string page = "<html><body>\n" +
                          "<h1>ГОСТ <a href=\"/doc\">ГОСТ 2.105-95 ЕСКД</a></h1>\n" +
                          "<a href=\"v.aspx?control=8&pageK=OUT\">out</a>\n" +
                          "<script type=\"text/javascript\">var s = '<h1><a>no</a></h1>';</script>\n" +
                          "<!-- <a href=\"v.aspx?control=8&pageK=P1\">1</a> -->\n" +
                          "<!-- <a href='v.aspx?control=8&pageK=P2'>2</a> -->\n" +
                          "</body></html>";
            GostParser parser = new GostParser();

            parser.LoadAndParsePage(page);

            Assert.Equal("ГОСТ 2.105-95 ЕСКД", parser.DocTitle);
            Assert.Equal(new[] { "P1", "P2" }, parser.PageCodes.Cast<string>().ToArray());
        }

        [Fact]
        public void UpdateDB_WritesTextOfMixedNodes()
        {
            string catalogue = "<html><body><ul>\n" +
                               "<li><a href=\"d1\">ГОСТ 1.0-2015</a> Межгосударственная система стандартизации</li>\n" +
                               "<li><p>ГОСТ 2.001-2013<br>ЕСКД. Общие положения</p></li>\n" +
                               "</ul></body></html>";
            // Console output is redirected into a buffer and restored in finally, so a throwing
            // UpdateDB cannot leave later tests writing into this buffer.
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new GostParser().UpdateDB(catalogue);
            }
            finally
            {
                Console.SetOut(stdout);
            }

            // Empty lines are dropped before comparing. The expected lines leave out the link text
            // ГОСТ 1.0-2015, carry no leading space, and split the paragraph at the br into two
            // lines.
            string[] lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "Межгосударственная система стандартизации", "ГОСТ 2.001-2013", "ЕСКД. Общие положения" }, lines);
        }
    }
}
