/*
 * Holds application settings as plain public fields: recent destination folders, image address,
 * output format and pager, zip flag and page range.
 */
using System;
using System.Collections.Generic;

namespace extObjects
{
    [Serializable]
    public class AppParameters
    {
        public List<string> LastUsedDestFolder;
        public string ImgAddress;
        public oFormat outFormat;
        public bool ZipOutFile;
        public oPager outPager;
        public pgRange PageRange;

        public AppParameters()
        {
            // The folder list starts empty rather than null.
            LastUsedDestFolder = new List<string>();
        }

        public AppParameters(List<string> lastusedfld, string imgaddress, oFormat outformat, bool zipoutfile, oPager outpager, pgRange pagerange)
        {
            // Copies the caller's list, so later edits to it do not reach this instance; null
            // gives an empty list.
            LastUsedDestFolder = lastusedfld != null ? new List<string>(lastusedfld) : new List<string>();
            ImgAddress = imgaddress;
            outFormat = outformat;
            ZipOutFile = zipoutfile;
            outPager = outpager;
            PageRange = pagerange;
        }
    }
}
