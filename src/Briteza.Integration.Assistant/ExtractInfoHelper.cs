/*
 * Turns a file-information tree into an extraction tree of the same shape. Each output node keeps
 * the source node's keys that start with '*', unchanged. It also copies each configured source
 * value under its target name. The same configuration applies at every depth of the tree.
 */
using System.Collections.Generic;
using Briteza.Base.Object;

namespace Briteza.Integration.Assistant
{
    public class ExtractInfoHelper
    {
        /// <summary>
        /// 按提取配置（source → target）把文件信息树转换为提取信息树
        /// </summary>
        public BritezaGraphNode ConvertFileInfo2ExtractInfo(BritezaGraphNode _fileInfo, IList<BritezaObject> _lstExtractCfg)
        {
            BritezaGraphNode extractInfo = new BritezaGraphNode { entity = new BritezaObject() };
            foreach (KeyValuePair<string, string> pair in _fileInfo.entity.properties)
            {
                if (pair.Key.StartsWith("*"))
                {
                    extractInfo.entity.SetPropVal(pair.Key, pair.Value);
                }
            }
            foreach (BritezaObject cfg in _lstExtractCfg)
            {
                // source: "<file name>:<key>" as GetTitleAllBlock lists it, or a bare key
                string strSource = cfg.GetPropVal("source");
                // For source "a.CATPart:PN", an exact key "a.CATPart:PN" wins; otherwise the key
                // "PN" is used. The text before the colon is not matched against the file. A
                // source without a colon is used as is, and a configuration entry without a source
                // throws here.
                int iColon = strSource.IndexOf(':');
                string strKey = iColon < 0 || _fileInfo.entity.properties.ContainsKey(strSource) ? strSource : strSource.Substring(iColon + 1);
                // A missing key leaves the target unset, and when two entries share a target, the
                // later entry wins.
                if (_fileInfo.entity.properties.ContainsKey(strKey))
                {
                    extractInfo.entity.SetPropVal(cfg.GetPropVal("target"), _fileInfo.entity.GetPropVal(strKey));
                }
            }
            foreach (BritezaGraphNode child in _fileInfo.children)
            {
                extractInfo.children.Add(ConvertFileInfo2ExtractInfo(child, _lstExtractCfg));
            }
            return extractInfo;
        }
    }
}
