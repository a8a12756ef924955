/*
 * Implements the integration helper entry points for CATIA files. Extract, GetTitleAllBlock,
 * Signature and TestRead each create a BritezaCatiaApp in a using block, so each call starts and
 * quits one hidden session. On failure they log the exception message under a fixed key and
 * rethrow. The two ExportCATDrawingToPdf overloads drive their own CATIA instance. They export
 * each file to a temporary "cache" file beside it, then move that PDF to a name ending in .pdf,
 * asking before they overwrite an existing file.
 */
using System;
using System.Collections.Generic;
using Briteza.Base.Object;
using System.Windows.Forms;
using System.IO;

namespace Briteza.Integration.Catia_V5R24_x64
{
    public class CatiaHelper : Assistant.IIntegrationHelper
    {
        public void ExportCATDrawingToPdf(string _filename)
        {
            string pdffile= "";
            INFITF.Application catiaApp = (INFITF.Application)Activator.CreateInstance(Type.GetTypeFromProgID("CATIA.Application"));
            try
            {
                catiaApp.Visible = false;
                catiaApp.DisplayFileAlerts = false;
                INFITF.Documents docs = catiaApp.Documents;
                INFITF.Document doc = docs.Open(_filename);

                // The export goes to the document's full name plus "cache", so C:\d\a.CATDrawing
                // exports to C:\d\a.CATDrawingcache.
                pdffile = doc.FullName + "cache";
                doc.ExportData(pdffile, "pdf");
                System.IO.FileInfo pdf = new System.IO.FileInfo(pdffile);
                // The last 11 characters of the full name are replaced by ".pdf", so
                // C:\d\a.CATDrawing becomes C:\d\a.pdf.
                if (doc.FullName.Length > 11)
                {
                    string newname = doc.FullName.Substring(0, doc.FullName.Length - 11)+ ".pdf";
                    if (File.Exists(newname))
                    {
                        // If the user cancels, the PDF is not moved, and the finally block deletes
                        // the cache file, so no output is kept.
                        if (MessageBox.Show(string.Format("{0}已存在，是否覆盖", newname), "提醒", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            File.Delete(newname);
                            pdf.MoveTo(newname);
                        }
                    }
                    else
                    {
                        pdf.MoveTo(newname);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Quit runs whether or not the export succeeded. The cache file is deleted only if
                // it was not moved away.
                catiaApp.Quit();
                if (File.Exists(pdffile))
                {
                    File.Delete(pdffile);
                }
            }
        }


        /// <summary>
        /// One session serves every file. pdffile is reset for each file, so the finally block only
        /// sees the file being processed when the loop stops.
        /// </summary>
        public void ExportCATDrawingToPdf(IList<string> _filenames)
        {
            INFITF.Application catiaApp = (INFITF.Application)Activator.CreateInstance(Type.GetTypeFromProgID("CATIA.Application"));
            string pdffile = "";
            try
            {
                catiaApp.Visible = false;
                catiaApp.DisplayFileAlerts = false;
                foreach (var _filename in _filenames)
                {
                    pdffile = "";
                    INFITF.Documents docs = catiaApp.Documents;
                    INFITF.Document doc = docs.Open(_filename);

                    pdffile = doc.FullName + "cache";
                    doc.ExportData(pdffile, "pdf");
                    System.IO.FileInfo pdf = new System.IO.FileInfo(pdffile);
                    if (doc.FullName.Length > 11)
                    {
                        string newname = doc.FullName.Substring(0, doc.FullName.Length - 11) + ".pdf";
                        if (File.Exists(newname))
                        {
                            if (MessageBox.Show(string.Format("{0}已存在，是否覆盖", newname), "提醒", MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                File.Delete(newname);
                                pdf.MoveTo(newname);
                            }
                        }
                        else
                        {
                            pdf.MoveTo(newname);
                        }
                    }
                    // Each file's leftover cache PDF, such as one the user chose not to move, is
                    // removed inside the loop.
                    if (File.Exists(pdffile))
                    {
                        File.Delete(pdffile);
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                catiaApp.Quit();
                if (File.Exists(pdffile))
                {
                    File.Delete(pdffile);
                }
            }
        }

        public IList<BritezaGraphNode> Extract(IList<string> _lstPathFile, IList<BritezaObject> _lstFileExtractCfg)
        {
            try
            {
                // The using block quits the session after all files are read, even when one read
                // throws.
                using (BritezaCatiaApp catiaApp = new BritezaCatiaApp())
                {
                    IList<BritezaGraphNode> lstFileRet = new List<BritezaGraphNode>();
                    foreach (string strPathFile in _lstPathFile)
                    {
                        BritezaGraphNode fileInfo = catiaApp.ReadFileInfo(strPathFile);
                        // Each file's property tree is converted into the form that the extraction
                        // configuration describes.
                        BritezaGraphNode extractInfo = new Briteza.Integration.Assistant.ExtractInfoHelper().ConvertFileInfo2ExtractInfo(fileInfo, _lstFileExtractCfg);
                        lstFileRet.Add(extractInfo);
                    }
                    return lstFileRet;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. The bare throw keeps the original stack trace.
                Base.CommonUI.ExportLogHelper.ExprotLog("CatiaExtractErr", ex.Message, false);
                throw;
            }
        }

        public IList<string> GetTitleAllBlock(string _strPathFile)
        {
            try
            {
                using (BritezaCatiaApp catiaApp = new BritezaCatiaApp())
                {
                    BritezaGraphNode fileInfo = catiaApp.ReadFileInfo(_strPathFile);
                    IList<string> lstRet = new List<string>();
                    if (fileInfo != null)
                    {
                        // Gives one entry per root property, formatted "name:key" with the file's
                        // name property as prefix, such as "a.CATPart:PartNumber". Child nodes are
                        // not included.
                        foreach (var pair in fileInfo.entity.properties)
                        {
                            lstRet.Add(string.Format("{0}:{1}", fileInfo.entity.GetPropVal("name"), pair.Key));
                        }

                    }
                    return lstRet;
                }
            }
            catch (Exception ex)
            {
                Base.CommonUI.ExportLogHelper.ExprotLog("CatiaGetTitleErr", ex.Message, false);
                throw;
            }
        }

        public void Signature(Dictionary<string, IList<BritezaObject>> _dicFileSignatureInfo)
        {
            try
            {
                using (BritezaCatiaApp catiaApp = new BritezaCatiaApp())
                {
                    catiaApp.Signature(_dicFileSignatureInfo);
                }
            }
            catch (Exception ex)
            {
                Base.CommonUI.ExportLogHelper.ExprotLog("CatiaSignatureErr", ex.Message, false);
                throw;
            }
        }

        public void Write(Dictionary<string, IList<BritezaGraphNode>> _dicFileWriteInfo, IList<BritezaObject> _lstFileWriteCfg)
        {
            throw new NotImplementedException("尚未支持");
        }

        public BritezaGraphNode TestRead(string _strPath)
        {
            try
            {
                using (BritezaCatiaApp catiaApp = new BritezaCatiaApp())
                {
                    // The node is returned from inside the using block, so Dispose quits the
                    // session after the tree has been built.
                    return catiaApp.ReadFileInfo(_strPath);
                }
            }
            catch (Exception ex)
            {
                Base.CommonUI.ExportLogHelper.ExprotLog("CatiaExtractErr", ex.Message, false);
                throw;
            }
        }

    }
}
