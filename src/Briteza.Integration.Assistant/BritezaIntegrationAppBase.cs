/*
 * Abstract contract for an integration: read one file into a property tree, sign files from
 * per-file lists of signature objects, extract trees for several files under a configuration,
 * write node lists back per file under a configuration, and dispose.
 */
using System;
using System.Collections.Generic;
using Briteza.Base.Object;

namespace Briteza.Integration.Assistant
{
    public abstract class BritezaIntegrationAppBase : IDisposable
    {
        public abstract void Dispose();

        public abstract BritezaGraphNode ReadFileInfo(string _strFilePath);

        public abstract void Signature(Dictionary<string, IList<BritezaObject>> _dicFileSignatureInfo);

        public abstract IList<BritezaGraphNode> Extract(IList<string> _lstPathFile, IList<BritezaObject> _lstFileExtractCfg);

        public abstract void Write(Dictionary<string, IList<BritezaGraphNode>> _dicFileWriteInfo, IList<BritezaObject> _lstFileWriteCfg);
    }
}
