/*
 * A cancellable background job identified by a Guid and started explicitly.
 */
using System;

namespace Elronex.Device.M1.Bt
{
    public interface ITask
    {
        Guid TaskId { get; }

        void ExecuteAsync();

        void Cancel();
    }
}
