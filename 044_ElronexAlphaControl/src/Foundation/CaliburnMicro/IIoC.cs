/*
 * Wraps a container: it injects into an existing object, fetches one instance by an optional key,
 * or fetches all instances.
 */
namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    using System.Collections.Generic;

    public interface IIoC
    {
        void BuildUp(object obj);

        T Get<T>(string key = null);

        IEnumerable<T> GetAll<T>();
    }
}
