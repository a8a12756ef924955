// Stand-in for CATIA V5, its SmarTeam engine and the COM registration of "CATIA.Application".
// Not the product's code: it lets the plug-in run where CATIA is not installed.
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using INFITF;

namespace CatiaStub
{
    public static class Catia
    {
        private static Harmony s_harmony;

        /// <summary>Plays Windows' COM registration: ProgID "CATIA.Application" gives the stand-in.</summary>
        public static void Register()
        {
            if (s_harmony != null)
            {
                return;
            }
            s_harmony = new Harmony("CatiaStub");
            s_harmony.Patch(typeof(Type).GetMethod("GetTypeFromProgID", new[] { typeof(string) }),
                new HarmonyMethod(typeof(Catia).GetMethod("GetTypeFromProgIDPrefix")));
        }

        public static bool GetTypeFromProgIDPrefix(string __0, ref Type __result)
        {
            if (__0 != "CATIA.Application")
            {
                return true;
            }
            __result = typeof(StubApplication);
            return false;
        }
    }

    public class StubApplication : Application
    {
        internal readonly List<StubDocument> m_openDocs = new List<StubDocument>();
        private readonly StubDocuments m_documents;
        private readonly StubEngine m_engine;

        public StubApplication()
        {
            m_documents = new StubDocuments(this);
            m_engine = new StubEngine(this);
        }

        public CATBaseDispatch GetItem(ref string IDName)
        {
            return IDName == "CAIEngine" ? m_engine : null;
        }

        public Documents Documents { get { return m_documents; } }

        public Document ActiveDocument { get { return m_openDocs.LastOrDefault(); } }

        /// <summary>
        /// Visible and DisplayFileAlerts are only stored here. In CATIA they show the application
        /// window and control whether file alerts appear.
        /// </summary>
        public bool Visible { get; set; }

        public bool DisplayFileAlerts { get; set; }

        /// <summary>
        /// Quit here only closes the open documents, whereas CATIA's Quit ends the application
        /// itself.
        /// </summary>
        public void Quit()
        {
            foreach (StubDocument doc in m_openDocs.ToList())
            {
                doc.Close();
            }
        }
    }

    public class StubDocuments : Documents
    {
        private readonly StubApplication m_app;

        public StubDocuments(StubApplication app)
        {
            m_app = app;
        }

        public Document Open(ref string iFileName)
        {
            StubDocument doc = StubDocument.Load(m_app, iFileName);
            m_app.m_openDocs.Add(doc);
            return doc;
        }
    }
}
