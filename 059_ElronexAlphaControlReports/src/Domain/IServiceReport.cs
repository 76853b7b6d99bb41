/*
 * Declares a report that receives its data as an untyped object sequence.
 */
using System;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Reports.Domain
{
    public interface IServiceReport
    {
        void SetDataSource(IEnumerable<Object> items);
    }
}
