// Stand-in for CATIA V5's documents, products and SmarTeam items. Not the product's code.
// A file is UTF-8 text, one key=value a line: product attributes, child=<relative path>, user properties.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using CATSmarTeamInteg;
using INFITF;
using KnowledgewareTypeLib;
using ProductStructureTypeLib;

namespace CatiaStub
{
    public class StubDocument : Document
    {
        private readonly StubApplication m_app;
        private readonly string m_path;

        protected StubDocument(StubApplication app, string path)
        {
            m_app = app;
            m_path = path;
        }

        public static StubDocument Load(StubApplication app, string fileName)
        {
            string path = Path.GetFullPath(fileName);
            if (!File.Exists(path))
            {
                throw new COMException("The file " + path + " does not exist");
            }
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".catpart": return new StubPartDocument(app, path);
                case ".catproduct": return new StubProductDocument(app, path);
                case ".catdrawing": return new StubDrawingDocument(app, path);
                default: return new StubDocument(app, path);
            }
        }

        /// <summary>The file's key=value lines, in file order.</summary>
        public static List<KeyValuePair<string, string>> ReadLines(string path)
        {
            return File.ReadAllLines(path, Encoding.UTF8).Where(line => line.Contains("="))
                .Select(line => new KeyValuePair<string, string>(
                    line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim()))
                .ToList();
        }

        public string Name { get { return Path.GetFileName(m_path); } }

        public string FullName { get { return m_path; } }

        public Product Product { get { return new StubProduct(ReadLines(m_path)); } }

        /// <summary>Writes a one-page PDF that names the document.</summary>
        public void ExportData(ref string fileName, ref string format)
        {
            string text = new string(("Drawing " + Name).Select(c => c < 128 ? c : '?').ToArray())
                .Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            string content = "BT /F1 18 Tf 72 720 Td (" + text + ") Tj ET";
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            int xref = pdf.Length;
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Length + 1);
            offsets.ForEach(offset => pdf.AppendFormat("{0:D10} 00000 n \n", offset));
            pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Length + 1, xref);
            File.WriteAllText(fileName, pdf.ToString(), Encoding.ASCII);
        }

        public void Close()
        {
            m_app.m_openDocs.Remove(this);
        }
    }

    public class StubPartDocument : StubDocument, MECMOD.PartDocument
    {
        public StubPartDocument(StubApplication app, string path) : base(app, path) { }
    }

    public class StubProductDocument : StubDocument, ProductDocument
    {
        public StubProductDocument(StubApplication app, string path) : base(app, path) { }
    }

    public class StubDrawingDocument : StubDocument, DRAFTINGITF.DrawingDocument
    {
        public StubDrawingDocument(StubApplication app, string path) : base(app, path) { }
    }

    public class StubProduct : Product
    {
        private static readonly string[] s_attributes = { "PartNumber", "Revision", "Definition", "Nomenclature", "DescriptionRef", "DescriptionInst", "child" };
        private readonly List<KeyValuePair<string, string>> m_lines;

        public StubProduct(List<KeyValuePair<string, string>> lines)
        {
            m_lines = lines;
        }

        private string Attribute(string key)
        {
            return m_lines.Where(pair => pair.Key == key).Select(pair => pair.Value).FirstOrDefault() ?? "";
        }

        public Parameters UserRefProperties
        {
            get { return new StubParameters(m_lines.Where(pair => !s_attributes.Contains(pair.Key)).ToList()); }
        }

        public string Revision { get { return Attribute("Revision"); } }
        public string PartNumber { get { return Attribute("PartNumber"); } }
        public string Definition { get { return Attribute("Definition"); } }
        public string DescriptionInst { get { return Attribute("DescriptionInst"); } }
        public string DescriptionRef { get { return Attribute("DescriptionRef"); } }
        public string Nomenclature { get { return Attribute("Nomenclature"); } }
    }

    public class StubParameters : Parameters
    {
        private readonly List<KeyValuePair<string, string>> m_properties;

        public StubParameters(List<KeyValuePair<string, string>> properties)
        {
            m_properties = properties;
        }

        public int Count { get { return m_properties.Count; } }

        /// <summary>
        /// Item accepts only a 1-based number here, so a parameter name makes Convert.ToInt32
        /// throw. CATIA's collections also accept a name.
        /// </summary>
        public Parameter Item(ref object iIndex)
        {
            return new StubParameter(m_properties[Convert.ToInt32(iIndex) - 1]);
        }
    }

    public class StubParameter : Parameter
    {
        private readonly KeyValuePair<string, string> m_property;

        public StubParameter(KeyValuePair<string, string> property)
        {
            m_property = property;
        }

        public string Name { get { return m_property.Key; } }

        public string ValueAsString()
        {
            return m_property.Value;
        }
    }

    public class StubEngine : StiEngine
    {
        private readonly StubApplication m_app;

        public StubEngine(StubApplication app)
        {
            m_app = app;
        }

        public StiDBItem GetStiDBItemFromAnyObject(AnyObject iAnyObject)
        {
            return new StubDBItem(m_app, ((Document)iAnyObject).FullName);
        }
    }

    public class StubDBItem : StiDBItem, StiDBChildren
    {
        private readonly StubApplication m_app;
        private readonly string m_path;

        public StubDBItem(StubApplication app, string path)
        {
            m_app = app;
            m_path = path;
        }

        public Document GetDocument()
        {
            string path = m_path;
            return m_app.Documents.Open(ref path);
        }

        public string GetDocumentFullPath()
        {
            return m_path;
        }

        public StiDBChildren GetChildren()
        {
            return this;
        }

        // StiDBChildren: one item per child= line, relative to this file's folder
        private List<string> Children
        {
            get
            {
                return StubDocument.ReadLines(m_path).Where(pair => pair.Key == "child")
                    .Select(pair => Path.Combine(Path.GetDirectoryName(m_path), pair.Value)).ToList();
            }
        }

        public int Count { get { return Children.Count; } }

        public StiDBItem Item(ref object iIndex)
        {
            return new StubDBItem(m_app, Children[Convert.ToInt32(iIndex) - 1]);
        }
    }
}
