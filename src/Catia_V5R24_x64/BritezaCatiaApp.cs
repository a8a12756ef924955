/*
 * Wraps one hidden CATIA session that reads CATIA files into BritezaGraphNode trees. The
 * constructor starts the application and fetches the engine object. ReadFileInfo opens a file and
 * builds the root node from the document and its Product. For assemblies it calls
 * _RecurseGetChildren, which walks the engine's child items, merges repeats by full path into
 * *count, and recurses into sub-assemblies. Each opened document is closed after reading, and
 * Dispose quits the session, so an instance belongs in a using block, as CatiaHelper uses it.
 * Signature checks that each given file is a drawing.
 */
using MECMOD;
using System;
using System.Collections.Generic;
using System.Linq;
using Briteza.Base.Object;
using ProductStructureTypeLib;
using KnowledgewareTypeLib;
using INFITF;
using System.IO;
using DRAFTINGITF;
using CATSmarTeamInteg;
using Briteza.Integration.Assistant;
using Briteza.Base.Global;
using System.Text.RegularExpressions;

namespace Briteza.Integration.Catia_V5R24_x64
{
    public class BritezaCatiaApp : BritezaIntegrationAppBase
    {
        /// <summary>
        /// Session created in the constructor. Every read goes through it, and Dispose quits it.
        /// </summary>
        private Application m_catiaApp = null;
        /// <summary>
        /// Engine returned by GetItem("CAIEngine"). It maps documents to database items, which
        /// supply their paths and children.
        /// </summary>
        private StiEngine m_stiEngine = null;
        /// <summary>
        /// Set once the constructor has created the session. Dispose then quits the application
        /// rather than only closing the active document.
        /// </summary>
        private bool m_bCreateInstanceApp = false;

        public BritezaCatiaApp()
        {
            try
            {
                //必须是程序打开的实例
                Type objCatia = Type.GetTypeFromProgID("CATIA.Application");
                m_catiaApp = (Application)System.Activator.CreateInstance(objCatia);
                m_bCreateInstanceApp = true;
                // Hidden and without file alerts, so files open unattended.
                m_catiaApp.Visible = false;
                m_catiaApp.DisplayFileAlerts = false;
                m_stiEngine = (StiEngine)m_catiaApp.GetItem("CAIEngine");
            }
            catch (Exception ex)
            {
                // A caller's using block never receives the object when the constructor throws, so
                // Dispose runs here. It quits the session if it had already been created; if
                // creation itself failed, m_catiaApp is null and nothing happens.
                Dispose();
                throw new ITMException(emErrorCodeLevel.ERR_NORMAL, string.Format("打开Catia软件失败，错误原因：\r\n{0}", ex.Message));
            }
        }

        public override void Dispose()
        {
            if (m_catiaApp != null)
            {
                if (m_bCreateInstanceApp)
                {
                    // Checked for null because ReadFileInfo closes what it opens, so often no
                    // document is active.
                    if (m_catiaApp.ActiveDocument != null)
                    {
                        m_catiaApp.ActiveDocument.Close();
                    }
                    m_catiaApp.Quit();
                }
                else
                {
                    // Reached only when the session was not created by this instance. Only the
                    // active document is closed, and the application keeps running.
                    m_catiaApp.ActiveDocument.Close();
                }
            }
        }

        /// <summary>
        /// Opens the file and builds a root node with the name, full paths, file type, a *count of
        /// 1, and the Product's attributes and user properties. For a product document it also
        /// attaches the child tree. A drawing gets only the basic properties, and any other
        /// document type throws ITMException.
        /// </summary>
        public override BritezaGraphNode ReadFileInfo(string _strFilePath)
        {
            Documents docs = m_catiaApp.Documents;
            Document doc = docs.Open(_strFilePath);
            ProductDocument productDoc = doc as ProductDocument;
            PartDocument partDoc = doc as PartDocument;
            DrawingDocument drawDoc = doc as DrawingDocument;

            BritezaGraphNode root = new BritezaGraphNode { entity = new BritezaObject() };
            // The path comes from the engine's database item, not from _strFilePath. It is
            // normalised with Path.GetFullPath, so it is in the same form as the child keys.
            string strFullPath = Path.GetFullPath(m_stiEngine.GetStiDBItemFromAnyObject(doc).GetDocumentFullPath());

            root.entity.SetPropVal("name", doc.Name);
            root.entity.SetPropVal("fullpath", strFullPath);
            root.entity.SetPropVal("FileType_3D", CatiaFileHelper.GetFileType_3D(_strFilePath));
            root.entity.SetPropVal("*fullpath*", strFullPath);
            root.entity.SetPropVal("*3DMatchVaule*", strFullPath);
            // The root counts as one occurrence. Children get their counts raised per repeat in
            // _RecurseGetChildren.
            root.entity.SetPropVal("*count", "1");

            Product prodOrigin = null;
            if (productDoc != null)
            {
                prodOrigin = productDoc.Product;
                StiDBItem productItem = m_stiEngine.GetStiDBItemFromAnyObject(productDoc);
                IList<BritezaGraphNode> lstChildren = _RecurseGetChildren(productItem);
                root.children = lstChildren.ToList();
            }
            else if (partDoc != null)
            {
                prodOrigin = partDoc.Product;
            }
            else if (drawDoc != null)
            {

            }
            else
            {
                throw new ITMException(emErrorCodeLevel.ERR_INFO, "文件：[" + _strFilePath + "]是未知的文件类型或者不兼容的文件版本！");
            }

            if (prodOrigin != null)
            {
                if (prodOrigin.UserRefProperties != null)
                {
                    // User properties are indexed from 1 to Count inclusive. Each name is reduced
                    // by _GetPurePropKey, so names that reduce to the same key share one property
                    // key.
                    for (int iPara = 1; iPara <= prodOrigin.UserRefProperties.Count; iPara++)
                    {
                        // Item takes its index by reference as a VARIANT, so the int is boxed
                        // first.
                        object objoffset = iPara;
                        Parameter pro = prodOrigin.UserRefProperties.Item(ref objoffset);
                        root.entity.SetPropVal(_GetPurePropKey(pro.Name), pro.ValueAsString());
                    }
                }

                root.entity.SetPropVal("Revision", prodOrigin.Revision);
                root.entity.SetPropVal("PartNumber", prodOrigin.PartNumber);
                root.entity.SetPropVal("Definition", prodOrigin.Definition);
                root.entity.SetPropVal("DescriptionInst", prodOrigin.DescriptionInst);
                root.entity.SetPropVal("DescriptionRef", prodOrigin.DescriptionRef);
                root.entity.SetPropVal("Nomenclature", prodOrigin.Nomenclature);
            }




            // Closed before returning. Child documents were already closed inside
            // _RecurseGetChildren.
            doc.Close();
            return root;
        }

        /// <summary>
        /// 递归获取子节点
        /// </summary>
        /// <param name="_stiItem"></param>
        /// <returns></returns>
        private IList<BritezaGraphNode> _RecurseGetChildren(StiDBItem _stiItem)
        {
            // Keyed by normalised full path, ignoring case, so one file referenced several times
            // under the same parent becomes a single node with a raised *count. For example, three
            // instances of bolt.CATPart give one node with *count 3. Repeats are merged only
            // within one parent, not across levels.
            Dictionary<string, BritezaGraphNode> dicRet = new Dictionary<string, BritezaGraphNode>(StringComparer.OrdinalIgnoreCase);
            // A null item gives an empty list, which ends the recursion.
            if (_stiItem == null)
            {
                return dicRet.Values.ToList();
            }
            StiDBChildren stiChildren = _stiItem.GetChildren();
            if (stiChildren.Count == 0)
            {
                return dicRet.Values.ToList();
            }
            // Children are indexed from 1 to Count inclusive.
            for (int iChildren = 1; iChildren <= stiChildren.Count; iChildren++)
            {
                StiDBItem stiChild = stiChildren.Item(iChildren);
                string strChildFullPath = Path.GetFullPath(stiChild.GetDocumentFullPath());
                // A child whose file is not found on disk gets no node at all.
                if (File.Exists(strChildFullPath))
                {
                    Document doc = stiChild.GetDocument();
                    if (dicRet.ContainsKey(strChildFullPath))
                    {
                        // For an already-seen path only the count changes, so properties are read
                        // once per distinct file.
                        int count = dicRet[strChildFullPath].entity.GetIntPropVal("*count");
                        dicRet[strChildFullPath].entity.SetIntPropVal("*count", count + 1);
                    }
                    else
                    {
                        BritezaGraphNode componentNode = new BritezaGraphNode { entity = new BritezaObject() };
                        componentNode.entity.SetPropVal("name", doc.Name);
                        componentNode.entity.SetPropVal("fullpath", strChildFullPath);
                        componentNode.entity.SetPropVal("*fullpath*", strChildFullPath);
                        componentNode.entity.SetPropVal("*3DMatchVaule*", strChildFullPath);
                        componentNode.entity.SetPropVal("*count", "1");
                        // Only product and part documents add Product data; other child types keep
                        // just the basic properties.
                        ProductDocument productDoc = doc as ProductDocument;
                        PartDocument partDoc = doc as PartDocument;
                        Product prodOrigin = null;
                        if (productDoc != null)
                        {
                            prodOrigin = productDoc.Product;
                            StiDBItem productItem = m_stiEngine.GetStiDBItemFromAnyObject(productDoc);
                            // Sub-assemblies recurse through their own database item, so the
                            // recursion depth follows the assembly nesting depth.
                            IList<BritezaGraphNode> lstChildren = _RecurseGetChildren(productItem);
                            componentNode.children = lstChildren.ToList();
                        }
                        else if (partDoc != null)
                        {
                            prodOrigin = partDoc.Product;
                        }


                        if (prodOrigin != null)
                        {
                            if (prodOrigin.UserRefProperties != null)
                            {

                                for (int iPara = 1; iPara <= prodOrigin.UserRefProperties.Count; iPara++)
                                {
                                    object objoffset = iPara;
                                    Parameter pro = prodOrigin.UserRefProperties.Item(ref objoffset);
                                    componentNode.entity.SetPropVal(_GetPurePropKey(pro.Name), pro.ValueAsString());
                                }
                            }

                            componentNode.entity.SetPropVal("Revision", prodOrigin.Revision);
                            componentNode.entity.SetPropVal("PartNumber", prodOrigin.PartNumber);
                            componentNode.entity.SetPropVal("Definition", prodOrigin.Definition);
                            componentNode.entity.SetPropVal("DescriptionInst", prodOrigin.DescriptionInst);
                            componentNode.entity.SetPropVal("DescriptionRef", prodOrigin.DescriptionRef);
                            componentNode.entity.SetPropVal("Nomenclature", prodOrigin.Nomenclature);
                        }
                        dicRet[strChildFullPath] = componentNode;
                    }
                    // Closed for new and repeated children alike, after any recursion into it has
                    // finished.
                    doc.Close();
                }
            }
            // The list follows the dictionary's enumeration order, which the dictionary does not
            // promise to match the child order.
            return dicRet.Values.ToList();
        }

        /// <summary>
        /// Keeps the last backslash-separated segment when it consists only of letters, digits and
        /// underscores, so "Properties\Weight_1" gives "Weight_1". Otherwise the whole name is
        /// returned with spaces and backslashes removed, so "Part\My Prop" gives "PartMyProp".
        /// </summary>
        private string _GetPurePropKey(string _strKey)
        {
            var pattern = @"\\[a-zA-Z0-9_]+$";
            Regex rg = new Regex(pattern);
            Match mVal = rg.Match(_strKey);
            if (mVal.Success)
            {
                return mVal.Value.Replace("\\", "");
            }
            return _strKey.Replace(" ", "").Replace("\\", "");
        }

        /// <summary>
        /// Opens each key as a file and adds a message for each one that is not a drawing. The
        /// finally block closes each document, and continue still passes through it. After all
        /// files are checked, the combined message is thrown as a single ITMException.
        /// </summary>
        public override void Signature(Dictionary<string, IList<BritezaObject>> _dicFileSignatureInfo)
        {
            string strErrRet = "";
            foreach (KeyValuePair<string, IList<BritezaObject>> pair in _dicFileSignatureInfo)
            {
                string filename = pair.Key;
                var lstsignature = pair.Value;
                Documents docs = m_catiaApp.Documents;
                Document doc = docs.Open(filename);
                DrawingDocument drawingDoc = doc as DrawingDocument;
                try
                {
                    if (drawingDoc == null)
                    {
                        strErrRet += "文件：[" + filename + "]不是图纸文件，请核实";
                        continue;
                    }
                }
                finally
                {
                    if (doc != null)
                    {
                        doc.Close();
                    }
                }
            }
            if (!string.IsNullOrEmpty(strErrRet))
            {
                throw new ITMException(emErrorCodeLevel.ERR_NORMAL, strErrRet);
            }
        }

        public override IList<BritezaGraphNode> Extract(IList<string> _lstPathFile, IList<BritezaObject> _lstFileExtractCfg)
        {
            throw new NotImplementedException();
        }

        public override void Write(Dictionary<string, IList<BritezaGraphNode>> _dicFileWriteInfo, IList<BritezaObject> _lstFileWriteCfg)
        {
            throw new NotImplementedException();
        }

    }
}
