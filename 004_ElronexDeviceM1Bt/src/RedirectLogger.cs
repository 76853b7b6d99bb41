using System;
using log4net;
using log4net.Core;

namespace Elronex.Device.M1.Bt
{
    /// <summary>
    /// A log4net logger named after the given type, handed on to the M1 API as its ILog.
    /// </summary>
    internal class RedirectLogger : LogImpl
    {
        public RedirectLogger(Type type)
            : base(LogManager.GetLogger(type).Logger)
        {
        }
    }
}
