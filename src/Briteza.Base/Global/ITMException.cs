/*
 * Exception that carries an emErrorCodeLevel, ERR_INFO or ERR_NORMAL, alongside its message; the
 * level is set once at construction.
 */
using System;

namespace Briteza.Base.Global
{
    public enum emErrorCodeLevel
    {
        ERR_INFO,
        ERR_NORMAL
    }

    public class ITMException : Exception
    {
        public emErrorCodeLevel ErrorCodeLevel { get; private set; }

        public ITMException(emErrorCodeLevel _level, string _strMessage) : base(_strMessage)
        {
            ErrorCodeLevel = _level;
        }
    }
}
