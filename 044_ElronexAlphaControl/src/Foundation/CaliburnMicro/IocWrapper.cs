/*
 * Exposes Caliburn.Micro's static IoC through the IIoC interface by forwarding each call, so IoC
 * must be configured before use.
 */
using System.Collections.Generic;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    public class IocWrapper : IIoC
    {

        public void BuildUp(object obj)
        {
            IoC.BuildUp(obj);
        }

        public T Get<T>(string key = null)
        {
            return IoC.Get<T>(key);
        }

        public IEnumerable<T> GetAll<T>()
        {
            return IoC.GetAll<T>();
        }
    }
}
