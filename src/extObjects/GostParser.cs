/*
 * Reads HTML pages in two separate ways. UpdateDB loads a list page with HtmlAgilityPack and
 * writes chosen text fragments to the console without touching GostDb. LoadAndParsePage walks a
 * page chunk by chunk with the Majestic12 parser. It uses two flags for being inside an h1 and an
 * a element, so text inside both becomes DocTitle, and it re-parses comment bodies to collect page
 * codes from attribute values. Application.DoEvents between chunks lets the Windows Forms message
 * queue run during long parses.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using Majestic12;
using StringExtensionMethodsEx;

namespace extObjects
{
    public class GostParser
    {
        public AppParameters AppParams;
        public StringCollection PageCodes = new StringCollection();
        public string WebPageEncoding;
        public bool fDocSaved = true;
        public PageRangeParser pgRangeParser;
        public string srcURL;
        public string destFilePath;
        public string DocTitle;
        public string cfgPath;
        public List<int> Pages;
        public GostDB GostDb;

        public GostParser()
        {
            GostDb = new GostDB();
        }

        public void UpdateDB(string GostListHTML)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(GostListHTML);
            // Keeps leaf nodes whose text is not blank, as judged by the IsNullOrWhiteSpace
            // extension.
            var nodes = from n in doc.DocumentNode.DescendantNodes()
                        where ((!n.HasChildNodes) && (!n.InnerText.IsNullOrWhiteSpace()))
                        select n;
            // Keeps only text whose parent has other children too, for example text next to a <b>
            // inside the same cell.
            var mixedNodes = from n in nodes where n.ParentNode.ChildNodes.Count != 1 select n;

            foreach (var n in mixedNodes)
            {
                System.Console.WriteLine(n.InnerText.Trim());
            }
        }

        /// <summary>
        /// Sets flags but never clears them, and only compares the lowercase and all-uppercase
        /// spellings of the tag.
        /// </summary>
        private static void HandleOpenTag(HTMLchunk chunk, ref bool fh1, ref bool fa)
        {
            Application.DoEvents();
            if (chunk.bHashMode)
            {
                if (chunk.sTag == "h1" || chunk.sTag == "H1") fh1 = true;
                if (chunk.sTag == "a" || chunk.sTag == "A") fa = true;
            }
        }

        public void LoadAndParsePage(string destHTML)
        {
            HTMLparser p = new HTMLparser(destHTML);
            HTMLchunk chunk = null;
            HTMLchunk innerchunk = null;
            bool fh1 = false, fa = false;
            // ParseNext returns null at the end of the input, which ends the walk.
            while ((chunk = p.ParseNext()) != null)
            {
                Application.DoEvents();
                switch (chunk.oType)
                {
                    case HTMLchunkType.OpenTag:
                        HandleOpenTag(chunk, ref fh1, ref fa);
                        break;

                    case HTMLchunkType.CloseTag:
                        if (chunk.sTag == "h1" || chunk.sTag == "H1") fh1 = false;
                        if (chunk.sTag == "a" || chunk.sTag == "A") fa = false;
                        // A closing chunk that carries parameters also goes through HandleOpenTag,
                        // which can set a flag again right after it was cleared.
                        if (chunk.iParams > 0) HandleOpenTag(chunk, ref fh1, ref fa);
                        break;

                    case HTMLchunkType.Script:
                        if (!p.bAutoKeepScripts && !p.bKeepRawHTML)
                            p.SetRawHTML(chunk);

                        if (chunk.iParams > 0) HandleOpenTag(chunk, ref fh1, ref fa);
                        break;

                    case HTMLchunkType.Comment:
                        // Comment bodies are scanned only when the parser keeps raw HTML or
                        // comments; otherwise the comment is skipped.
                        if (!p.bKeepRawHTML && !p.bAutoKeepComments) break;
                        HTMLparser innerparser = new HTMLparser(chunk.oHTML);
                        while ((innerchunk = innerparser.ParseNext()) != null)
                        {
                            Application.DoEvents();
                            switch (innerchunk.oType)
                            {
                                case HTMLchunkType.OpenTag:

                                    if (innerchunk.bHashMode)
                                    {
                                        if (innerchunk.oParams.Count > 0)
                                        {
                                            foreach (string k in innerchunk.oParams.Keys)
                                            {
                                                string par = innerchunk.oParams[k].ToString();
                                                // Only attribute values that mention both "v.aspx"
                                                // and "pageK=" count as page links.
                                                if (par.Length > 0 && par.Contains("v.aspx") && par.Contains("pageK="))
                                                {
                                                    // The +6 skips "pageK=": for "v.aspx?pageK=AB12" the
                                                    // stored code is "AB12", and anything after it, such
                                                    // as "&x=1", stays attached.
                                                    PageCodes.Add(par.Substring(par.IndexOf("pageK") + 6));
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }

                        break;

                    case HTMLchunkType.Text:
                        // Text counts only while both flags are set, and each match overwrites
                        // DocTitle, so the last matching text wins.
                        if (fh1)
                        {
                            if (fa)
                                DocTitle = chunk.oHTML.Trim();
                        }
                        break;
                }
            }
        }
    }
}
