/*
 * Tests ObjLoader: XML round trips of AppParameters, GostDB and a plain list of GostEntity, plus
 * the file-name helpers. xUnit creates a new instance for each test, so every test gets its own
 * random temporary directory from the constructor. Dispose deletes that directory recursively
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using extObjects;
using Xunit;

namespace GhostSaver.Tests
{
    public class ObjLoaderTests : IDisposable
    {
        /// <summary>
        /// A random name per instance keeps tests from seeing each other's files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ObjLoaderTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SaveToXML_AndLoadFromXML_KeepSettingsAndDB()
        {
            string cfgPath = Path.Combine(dir, "settings.xml");
            // The asserts below pin how the constructor arguments map to properties: folders,
            // image address, format, zip flag, pager, page range.
            AppParameters saved = new AppParameters(new List<string> { "/home/docs", "/tmp" }, "http://127.0.0.1/img",
                                                    oFormat.TIFF, true, oPager.FilePerPage, pgRange.Selected);
            ObjLoader.SaveToXML(typeof(AppParameters), saved, cfgPath);
            AppParameters loaded = (AppParameters)ObjLoader.LoadFromXML(typeof(AppParameters), cfgPath);

            Assert.Equal(saved.LastUsedDestFolder, loaded.LastUsedDestFolder);
            Assert.Equal("http://127.0.0.1/img", loaded.ImgAddress);
            Assert.Equal(oFormat.TIFF, loaded.outFormat);
            Assert.True(loaded.ZipOutFile);
            Assert.Equal(oPager.FilePerPage, loaded.outPager);
            Assert.Equal(pgRange.Selected, loaded.PageRange);

            string dbPath = Path.Combine(dir, "gostdb.xml");
            GostDB db = new GostDB { LastUpdated = new DateTime(2015, 3, 1) };
            db.Gosts.Add(new GostEntity { Year = "2015", Month = "03", Src = "gost1.htm" });
            db.Gosts.Add(new GostEntity { Year = "2016", Month = "11", Src = "gost2.htm" });
            ObjLoader.SaveToXML(typeof(GostDB), db, dbPath);
            GostDB dbLoaded = (GostDB)ObjLoader.LoadFromXML(typeof(GostDB), dbPath);

            // Version is never set by the test, yet "1" is expected after reloading.
            Assert.Equal("1", dbLoaded.Version);
            // Compared exactly, so the round trip must keep the full date value.
            Assert.Equal(db.LastUpdated, dbLoaded.LastUpdated);
            Assert.Equal(2, dbLoaded.Gosts.Count);
            Assert.Equal("2016", dbLoaded.Gosts[1].Year);
            Assert.Equal("11", dbLoaded.Gosts[1].Month);
            Assert.Equal("gost2.htm", dbLoaded.Gosts[1].Src);
        }

        [Fact]
        public void SaveListToXML_AndLoadListFromXML_KeepList()
        {
            string path = Path.Combine(dir, "list.xml");
            List<GostEntity> gosts = new List<GostEntity> { new GostEntity { Year = "2015", Src = "a" }, new GostEntity { Year = "2016", Src = "b" } };
            // The list goes in by ref. When loading, a null list is passed by ref and the result
            // is taken from the return value.
            ObjLoader.SaveListToXML(ref gosts, path);
            List<GostEntity> loaded = null;
            loaded = ObjLoader.LoadListFromXML(ref loaded, path);

            Assert.Equal(2, loaded.Count);
            Assert.Equal("2016", loaded[1].Year);
            Assert.Equal("b", loaded[1].Src);
        }

        [Fact]
        public void FileNameHelpers_CleanNamesAndFindNextFreeFile()
        {
            // '/' is not allowed in file names and becomes '_'; other characters, Cyrillic
            // included, are kept.
            Assert.Equal("ГОСТ 1_2", ObjLoader.RemoveInvalidFileNameChars("ГОСТ 1/2"));
            // Apostrophes and '@' are removed and the rest of the URL is kept as is.
            Assert.Equal("v.aspx?pageK=AB", ObjLoader.StripURLChars("v.aspx?'pageK=A@B'"));

            string pattern = Path.Combine(dir, "gost{0}.pdf");
            // In the empty directory the first free number is 1. Once gost1 to gost5 exist, the
            // next is gost6.
            Assert.Equal(Path.Combine(dir, "gost1.pdf"), ObjLoader.GetNextFilename(pattern));
            for (int i = 1; i <= 5; i++) File.WriteAllText(string.Format(pattern, i), "");
            Assert.Equal(Path.Combine(dir, "gost6.pdf"), ObjLoader.GetNextFilename(pattern));

            // A pattern with no {0} placeholder is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => ObjLoader.GetNextFilename(Path.Combine(dir, "gost.pdf")));
        }
    }
}
