/*
 * Static helpers that save objects and lists to XML files and load them back, plus string helpers
 * for file names and a search for the next free numbered file name. The save helpers open a
 * StreamWriter on the path, which creates or overwrites the file. The load helpers return newly
 * deserialized objects, which the caller must cast or assign.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace extObjects
{
    public class ObjLoader
    {
        public ObjLoader() { }

        /// <summary>
        /// Сохранить список в XML
        /// </summary>
        /// <param name="destobj">Сериализуемый объект</param>
        /// <param name="srcPath">Путь к файлу-назназначении</param>
        public static void SaveListToXML<T>(ref List<T> destobj, string srcPath)
        {
            XmlSerializer xmlSrl = new XmlSerializer(typeof(List<T>));
            // The writer is closed only after Serialize returns without throwing.
            TextWriter TW = new StreamWriter(srcPath);
            xmlSrl.Serialize(TW, destobj);
            TW.Close();
        }

        public static void SaveToXML(Type destType, object destobj, string srcPath)
        {
            XmlSerializer xmlSrl = new XmlSerializer(destType);
            TextWriter TW = new StreamWriter(srcPath);
            xmlSrl.Serialize(TW, destobj);
            TW.Close();
        }

        /// <summary>
        /// The XML root must match destType, or Deserialize throws InvalidOperationException.
        /// </summary>
        public static object LoadFromXML(Type destType, string destPath)
        {
            XmlSerializer xmlSrl = new XmlSerializer(destType);
            TextReader TR = new StreamReader(destPath);
            var destObj = xmlSrl.Deserialize(TR);
            TR.Close();
            return destObj;
        }

        /// <summary>
        /// загрузить из XML в новый
        /// </summary>
        /// <param name="destType">Тип назначения</param>
        /// <param name="destPath">Путь в назначению</param>
        public static List<T> LoadListFromXML<T>(ref List<T> destType, string destPath)
        {
            XmlSerializer xmlSrl = new XmlSerializer(typeof(List<T>));
            TextReader TR = new StreamReader(destPath);
            var destobj = xmlSrl.Deserialize(TR);
            TR.Close();
            return (List<T>)destobj;
        }

        /// <summary>
        /// Replaces each character the platform forbids in file names with an underscore; on
        /// Windows, "a:b?.txt" becomes "a_b_.txt".
        /// </summary>
        public static string RemoveInvalidFileNameChars(string fileName)
        {
            char[] arrInvalid = Path.GetInvalidFileNameChars();
            foreach (char c in arrInvalid)
            {
                fileName = fileName.Replace(c.ToString(), "_");
            }
            return fileName;
        }

        /// <summary>
        /// Deletes apostrophes and @ signs, so "o'ne@x" becomes "onex".
        /// </summary>
        public static string StripURLChars(string srcURL)
        {
            char[] arrInvalid = new char[] { '\'', '@' };
            foreach (char c in arrInvalid)
            {
                srcURL = srcURL.Replace(c.ToString(), "");
            }
            return srcURL;
        }

        /// <summary>
        /// The pattern needs a {0} placeholder; the method returns the first index with no file,
        /// assuming the existing indices run without gaps from 1. With files 1 to 5: doubling finds
        /// 2 and 4, then 8 is missing; pivot 6 is missing so max=6, pivot 5 exists so min=5, and
        /// the result is index 6.
        /// </summary>
        public static string GetNextFilename(string pattern)
        {
            string tmp = string.Format(pattern, 1);
            // Without a placeholder, formatting leaves the pattern unchanged, and that is how its
            // absence is detected.
            if (tmp == pattern)
            {
                throw new ArgumentException("The pattern must include an index place-holder", "pattern");
            }

            if (!File.Exists(tmp))
                return tmp; // short-circuit if no matches
            int min = 1, max = 2; // min is inclusive, max is exclusive/untested

            while (File.Exists(string.Format(pattern, max)))
            {
                min = max;
                max *= 2;
            }

            // Keeps the rule that index min exists and index max does not, until the two are
            // adjacent.
            while (max != min + 1)
            {
                int pivot = (max + min)/2;
                if (File.Exists(string.Format(pattern, pivot)))
                    min = pivot;
                else
                    max = pivot;
            }

            return string.Format(pattern, max);
        }
    }
}
