/*
 * Runs a sequence of operations in order against one port, publishing each operation's Status
 * before it runs. It can also run a separate end operation, whose failures are ignored.
 */
using System.Collections.Generic;
using ApplicationLayer;

namespace Elronex.MessageHandling
{
    public class ProtocolTemplate
    {
		private readonly IEnumerable<Operation> _templateOperations;
		private readonly Operation _endOperation;
		private bool _cancelExecution;

        /// <summary>
        /// This constructor leaves the end operation null, so ExecuteLastCommand does nothing.
        /// </summary>
        internal ProtocolTemplate(IEnumerable<Operation> templateOperations)
        {
            _templateOperations = templateOperations;
        }

        public ProtocolTemplate(IEnumerable<Operation> templateOperations, Operation endOperation)
        {
            _templateOperations = templateOperations;
            _endOperation = endOperation;
        }

        public void Execute(IPort stream)
        {
            foreach (var templateOperation in _templateOperations)
            {
                Status = templateOperation.Status;
                templateOperation.Perform(stream);

                // Cancel takes effect only between operations: the running one finishes first,
                // then Status becomes Cancelled and the rest are skipped.
                if (_cancelExecution)
                {
                    Status = Status.Cancelled;
                    return;
                }
            }
        }

        public void ExecuteLastCommand(IPort stream)
        {
            if (_endOperation != null)
            {
                // Any exception from the end operation is discarded.
                try
                {
                    _endOperation.Perform(stream);
                }
                catch (System.Exception)
                {
                }
            }
        }

	    public Status Status { get; private set; }

	    public void Cancel()
		{
			_cancelExecution = true;
		}
    }
}
