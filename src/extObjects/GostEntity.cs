/*
 * One catalogue entry, with Year, Month and Src written as XML attributes.
 */
using System.Xml.Serialization;

namespace extObjects
{
    public class GostEntity
    {
        [XmlAttribute]
        public string Year;
        [XmlAttribute]
        public string Month;
        [XmlAttribute]
        public string Src;

        public GostEntity() { }
    }
}
