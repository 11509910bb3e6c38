/*
 * Root of a serializable catalogue whose version and update time are written as XML attributes
 * above a list of entries; a new instance starts at version "1" with no entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace extObjects
{
    [Serializable]
    public class GostDB
    {
        [XmlAttribute("version")]
        public string Version;

        [XmlAttribute("lastupdated")]
        public DateTime LastUpdated;

        public List<GostEntity> Gosts;

        public GostDB()
        {
            Gosts = new List<GostEntity>();
            Version = "1";
        }
    }
}
