// Stand-in for the Majestic12 HTML parser, which no package registry here serves.
// A small working replacement written from what GostParser calls: it splits a page
// into text, tags, scripts and comments, in order. Only those members are here.
using System;
using System.Collections;

namespace Majestic12
{
    public enum HTMLchunkType
    {
        Text,
        OpenTag,
        CloseTag,
        Script,
        Comment
    }

    public class HTMLchunk
    {
        public HTMLchunkType oType;
        public string sTag = "";
        public bool bHashMode;
        public int iParams;
        public Hashtable oParams = new Hashtable();
        public string oHTML = "";

        internal string sRawHTML = "";
    }

    public class HTMLparser
    {
        public bool bKeepRawHTML = false;
        public bool bAutoKeepComments = true;
        public bool bAutoKeepScripts = false;

        private readonly string sHTML;
        private int iCurPos;

        public HTMLparser(string html)
        {
            sHTML = html ?? "";
        }

        public void SetRawHTML(HTMLchunk chunk)
        {
            chunk.oHTML = chunk.sRawHTML;
        }

        public HTMLchunk ParseNext()
        {
            if (iCurPos >= sHTML.Length) return null;

            HTMLchunk chunk = new HTMLchunk();
            int start = iCurPos;
            if (!IsTagStart(start))
            {
                iCurPos = start + 1;
                while (iCurPos < sHTML.Length && !IsTagStart(iCurPos)) iCurPos++;
                chunk.oType = HTMLchunkType.Text;
                chunk.oHTML = sHTML.Substring(start, iCurPos - start);
                return chunk;
            }

            if (string.CompareOrdinal(sHTML, start, "<!--", 0, 4) == 0)
            {
                chunk.oType = HTMLchunkType.Comment;
                chunk.sRawHTML = ReadUpTo(start + 4, "-->");
                if (bAutoKeepComments || bKeepRawHTML) chunk.oHTML = chunk.sRawHTML;
                return chunk;
            }

            int pos = start + 1;
            bool close = sHTML[pos] == '/';
            if (close) pos++;
            int nameStart = pos;
            pos = ScanTo(pos, ">/");
            chunk.sTag = sHTML.Substring(nameStart, pos - nameStart).ToLowerInvariant();
            chunk.bHashMode = true;

            bool selfClosing = false;
            while (pos < sHTML.Length && sHTML[pos] != '>')
            {
                char c = sHTML[pos];
                if (char.IsWhiteSpace(c) || c == '/')
                {
                    selfClosing = c == '/';
                    pos++;
                    continue;
                }
                selfClosing = false;
                int attrStart = pos;
                pos = ScanTo(pos, "=>/");
                string name = sHTML.Substring(attrStart, pos - attrStart).ToLowerInvariant();
                pos = SkipSpace(pos);
                string value = "";
                if (pos < sHTML.Length && sHTML[pos] == '=')
                {
                    pos = SkipSpace(pos + 1);
                    if (pos < sHTML.Length && (sHTML[pos] == '"' || sHTML[pos] == '\''))
                    {
                        int end = sHTML.IndexOf(sHTML[pos], pos + 1);
                        if (end < 0) end = sHTML.Length;
                        value = sHTML.Substring(pos + 1, end - pos - 1);
                        pos = Math.Min(end + 1, sHTML.Length);
                    }
                    else
                    {
                        int valueStart = pos;
                        pos = ScanTo(pos, ">");
                        value = sHTML.Substring(valueStart, pos - valueStart);
                    }
                }
                if (!close) chunk.oParams[name] = value;
            }
            iCurPos = Math.Min(pos + 1, sHTML.Length);
            chunk.iParams = chunk.oParams.Count;

            if (close)
            {
                chunk.oType = HTMLchunkType.CloseTag;
            }
            else if (chunk.sTag == "script" && !selfClosing)
            {
                chunk.oType = HTMLchunkType.Script;
                chunk.sRawHTML = ReadUpTo(iCurPos, "</script");
                if (iCurPos < sHTML.Length)
                {
                    int end = sHTML.IndexOf('>', iCurPos);
                    iCurPos = end < 0 ? sHTML.Length : end + 1;
                }
                if (bAutoKeepScripts || bKeepRawHTML) chunk.oHTML = chunk.sRawHTML;
            }
            else
            {
                chunk.oType = HTMLchunkType.OpenTag;
            }
            return chunk;
        }

        // a tag starts with '<' and then a letter, '/' or '!'
        private bool IsTagStart(int pos)
        {
            if (sHTML[pos] != '<' || pos + 1 >= sHTML.Length) return false;
            char c = sHTML[pos + 1];
            return char.IsLetter(c) || c == '/' || c == '!';
        }

        // position of the first white space or stop character from pos on
        private int ScanTo(int pos, string stops)
        {
            while (pos < sHTML.Length && !char.IsWhiteSpace(sHTML[pos]) && stops.IndexOf(sHTML[pos]) < 0) pos++;
            return pos;
        }

        private int SkipSpace(int pos)
        {
            while (pos < sHTML.Length && char.IsWhiteSpace(sHTML[pos])) pos++;
            return pos;
        }

        // text from start up to the marker; the position moves past the marker
        private string ReadUpTo(int start, string marker)
        {
            int end = sHTML.IndexOf(marker, start, StringComparison.OrdinalIgnoreCase);
            if (end < 0) end = sHTML.Length;
            iCurPos = Math.Min(end + marker.Length, sHTML.Length);
            return sHTML.Substring(start, end - start);
        }
    }
}
