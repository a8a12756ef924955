/*
 * Declares the calls a client makes into an integration plugin: extracting graph nodes from files
 * using a configuration, listing title blocks, signing files, writing node data back, and reading
 * one file for testing.
 */
using System.Collections.Generic;
using Briteza.Base.Object;

namespace Briteza.Integration.Assistant
{
    /// <summary>
    /// PLM客户端对集成插件的调用
    /// </summary>
    public interface IIntegrationHelper
    {
        IList<BritezaGraphNode> Extract(IList<string> _lstPathFile, IList<BritezaObject> _lstFileExtractCfg);

        IList<string> GetTitleAllBlock(string _strPathFile);

        void Signature(Dictionary<string, IList<BritezaObject>> _dicFileSignatureInfo);

        void Write(Dictionary<string, IList<BritezaGraphNode>> _dicFileWriteInfo, IList<BritezaObject> _lstFileWriteCfg);

        BritezaGraphNode TestRead(string _strPath);
    }
}
