/*
 * Runs CatiaHelper against real files written to a fresh temporary folder as key=value lines, with
 * child= lines linking an assembly to its parts. The constructor registers CatiaStub.Catia before
 * any test body runs, and Dispose deletes the folder. The tests cover extraction with counts and
 * configured targets, title blocks, signature checks, PDF export with cache cleanup, property
 * reads, file-type codes, error logging and source mapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Briteza.Base.Global;
using Briteza.Base.Object;
using Briteza.Integration.Assistant;
using Briteza.Integration.Catia_V5R24_x64;
using Xunit;

namespace CatiaTests
{
    public class CatiaHelperTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own uniquely named
        /// folder and the tests' files never collide.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "CatiaTests" + Guid.NewGuid().ToString("N"));
        private readonly CatiaHelper m_helper = new CatiaHelper();

        public CatiaHelperTests()
        {
            CatiaStub.Catia.Register();
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private string WriteFile(string name, params string[] lines)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Builds one mapping entry: source names a file property, either bare or prefixed with a
        /// file name and a colon, and target is the key the value is stored under.
        /// </summary>
        private static BritezaObject Cfg(string source, string target)
        {
            BritezaObject cfg = new BritezaObject();
            cfg.SetPropVal("source", source);
            cfg.SetPropVal("target", target);
            return cfg;
        }

        private string WritePart()
        {
            // Includes a backslash-prefixed key and a key containing a space, which
            // ReadKeys_ArePureUserPropertyNames expects to come back normalised.
            return WriteFile("Shaft.CATPart", "PartNumber=SH-200", "Revision=A", "Definition=Main shaft", "Nomenclature=Shaft",
                "DescriptionRef=Drive shaft", "DescriptionInst=Left", "Properties\\Material=Steel", "Mass (kg)=2.5");
        }

        [Fact]
        public void Extract_GivesComponentTreeWithCountsAndConfiguredTargets()
        {
            WritePart();
            WriteFile("Bolt.CATPart", "PartNumber=BT-010", "Properties\\Material=Brass");
            // Bolt.CATPart is referenced twice, so the expected result merges it into one child
            // with *count 2.
            string asm = WriteFile("Gearbox.CATProduct", "PartNumber=ASM-100", "child=Bolt.CATPart", "child=Shaft.CATPart", "child=Bolt.CATPart");

            IList<BritezaGraphNode> result = ((IIntegrationHelper)m_helper).Extract(new[] { asm },
                new[] { Cfg("Gearbox.CATProduct:PartNumber", "code"), Cfg("Material", "material") });

            // One input path must yield exactly one root node; the sequence comparison below also
            // fixes the order of the children.
            BritezaGraphNode root = result.Single();
            Assert.Equal("ASM-100", root.entity.GetPropVal("code"));
            Assert.Equal(asm, root.entity.GetPropVal("*fullpath*"));
            Assert.Equal(asm, root.entity.GetPropVal("*3DMatchVaule*"));
            Assert.Equal(new[] { "BT-010:Brass:2", "SH-200:Steel:1" }, root.children.Select(child =>
                child.entity.GetPropVal("code") + ":" + child.entity.GetPropVal("material") + ":" + child.entity.GetPropVal("*count")));
        }

        [Fact]
        public void GetTitleAllBlock_ListsNameColonKeyOfEachProperty()
        {
            IList<string> blocks = m_helper.GetTitleAllBlock(WritePart());

            Assert.Contains("Shaft.CATPart:PartNumber", blocks);
            Assert.Contains("Shaft.CATPart:Material", blocks);
            Assert.Contains("Shaft.CATPart:*fullpath*", blocks);
        }

        [Fact]
        public void Signature_AcceptsDrawingsAndNamesAPartAmongThem()
        {
            string drawing1 = WriteFile("A.CATDrawing", "PartNumber=A");
            string drawing2 = WriteFile("B.CATDrawing", "PartNumber=B");
            string part = WritePart();
            // Two drawings pass without an exception; mixing in a part must throw an ITMException
            // whose message names the part but not the valid drawing.
            m_helper.Signature(new Dictionary<string, IList<BritezaObject>> { { drawing1, new List<BritezaObject>() }, { drawing2, new List<BritezaObject>() } });

            ITMException ex = Assert.Throws<ITMException>(() => m_helper.Signature(new Dictionary<string, IList<BritezaObject>>
                { { drawing1, new List<BritezaObject>() }, { part, new List<BritezaObject>() } }));
            Assert.Contains(part, ex.Message);
            Assert.DoesNotContain(drawing1, ex.Message);
        }

        [Fact]
        public void ExportCATDrawingToPdf_WritesPdfBesideEachDrawing()
        {
            string drawing = WriteFile("Shaft.CATDrawing", "PartNumber=DRW-1");
            m_helper.ExportCATDrawingToPdf(drawing);

            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(m_dir, "Shaft.pdf")));
            // After a successful export, no file named with the drawing path plus "cache" is left
            // behind.
            Assert.False(File.Exists(drawing + "cache"));

            m_helper.ExportCATDrawingToPdf(new[] { WriteFile("A.CATDrawing"), WriteFile("B.CATDrawing") });
            Assert.True(File.Exists(Path.Combine(m_dir, "A.pdf")));
            Assert.True(File.Exists(Path.Combine(m_dir, "B.pdf")));

            Assert.ThrowsAny<Exception>(() => m_helper.ExportCATDrawingToPdf(Path.Combine(m_dir, "Missing.CATDrawing")));
            // A folder occupying the C.pdf path makes the write fail, and the assertion below
            // checks that the cache file is still removed on that failure path.
            Directory.CreateDirectory(Path.Combine(m_dir, "C.pdf"));
            Assert.ThrowsAny<Exception>(() => m_helper.ExportCATDrawingToPdf(new[] { WriteFile("C.CATDrawing") }));
            Assert.False(File.Exists(Path.Combine(m_dir, "C.CATDrawingcache")));
        }

        [Fact]
        public void TestRead_GivesPartProperties()
        {
            string part = WritePart();
            BritezaObject entity = m_helper.TestRead(part).entity;

            Assert.Equal("Shaft.CATPart", entity.GetPropVal("name"));
            Assert.Equal(part, entity.GetPropVal("fullpath"));
            Assert.Equal("Catia_1", entity.GetPropVal("FileType_3D"));
            // Joins the seven expected values in a fixed order so that one assertion checks them
            // all; Material comes from the Properties\Material line.
            Assert.Equal("SH-200|A|Main shaft|Shaft|Drive shaft|Left|Steel", string.Join("|", new[]
                { "PartNumber", "Revision", "Definition", "Nomenclature", "DescriptionRef", "DescriptionInst", "Material" }.Select(entity.GetPropVal)));
        }

        [Fact]
        public void GetFileType3D_KnowsPartProductDrawingAndOthers()
        {
            // The null target means GetFileType_3D is a static method, reached through reflection
            // by its type name.
            Func<string, object> fileType = path => typeof(CatiaHelper).Assembly.GetType("Briteza.Integration.Catia_V5R24_x64.CatiaFileHelper")
                .GetMethod("GetFileType_3D").Invoke(null, new object[] { path });

            Assert.Equal("Catia_1", fileType("a.CATPart"));
            // Lower-case catproduct still maps to Catia_1, so the extension match ignores case.
            Assert.Equal("Catia_1", fileType("a.catproduct"));
            Assert.Equal("Catia_2", fileType("a.CATDrawing"));
            Assert.Equal("Catia_0", fileType("a.txt"));
        }

        [Fact]
        public void ReadKeys_ArePureUserPropertyNames()
        {
            BritezaObject entity = m_helper.TestRead(WritePart()).entity;

            // "Mass (kg)" is read back as "Mass(kg)": spaces are removed from keys, and the
            // "Properties\" prefix is dropped.
            Assert.Equal("2.5", entity.GetPropVal("Mass(kg)"));
            Assert.DoesNotContain(entity.properties.Keys, key => key.Contains("\\") || key.Contains(" "));
        }

        [Fact]
        public void UnknownFileType_ThrowsInfoLevelAndLogsIt()
        {
            string text = WriteFile("notes.txt", "PartNumber=X");

            ITMException ex = Assert.Throws<ITMException>(() => m_helper.TestRead(text));
            // An unsupported extension is reported at ERR_INFO level, with the path in the message
            // and the same message found in Log/CatiaExtractErr.log under the application base
            // directory.
            Assert.Equal(emErrorCodeLevel.ERR_INFO, ex.ErrorCodeLevel);
            Assert.Contains(text, ex.Message);
            Assert.Contains(ex.Message, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "CatiaExtractErr.log")));
        }

        [Fact]
        public void MissingFile_MakesTheJobThrow()
        {
            // A missing part must surface as some exception rather than as an empty result.
            Assert.ThrowsAny<Exception>(() => m_helper.TestRead(Path.Combine(m_dir, "Missing.CATPart")));
        }

        [Fact]
        public void ExtractInfo_ReadsNamedAndBareSourcesAndLeavesOutMissingOnes()
        {
            // The entity has no name set, yet the name-prefixed source still resolves, so only the
            // key after the colon is looked up here.
            BritezaGraphNode file = new BritezaGraphNode { entity = new BritezaObject() };
            file.entity.SetPropVal("PartNumber", "SH-200");
            file.entity.SetPropVal("*count", "2");

            BritezaGraphNode extract = new ExtractInfoHelper().ConvertFileInfo2ExtractInfo(file,
                new[] { Cfg("Shaft.CATPart:PartNumber", "code"), Cfg("PartNumber", "number"), Cfg("Shaft.CATPart:Colour", "colour") });

            // *count is copied without any mapping, both code and number read PartNumber, and the
            // missing Colour source yields no entry; ordinal sorting makes the comparison
            // independent of order.
            Assert.Equal(new[] { "*count=2", "code=SH-200", "number=SH-200" },
                extract.entity.properties.Select(pair => pair.Key + "=" + pair.Value).OrderBy(s => s, StringComparer.Ordinal));
        }
    }
}
