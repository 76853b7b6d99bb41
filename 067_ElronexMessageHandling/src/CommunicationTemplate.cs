using System.Collections.Generic;

namespace Elronex.MessageHandling
{
    /// <summary>
    /// This class coordinates the communication stream and operation. It controls the flow of packed data between instruments.
    /// Every template component has an abstract flow which is defined by a list of operation. These operations
    /// are instantiate with related command parameters and expected behavior of communication channel. When the condition is met,
    /// the execution flow continues.
    /// </summary>
    public class CommunicationTemplate
    {
        private readonly IEnumerable<Operation> templateOperations;
        private bool cancelExecution;

        public CommunicationTemplate(IEnumerable<Operation> templateOperations)
        {
            this.templateOperations = templateOperations;
        }

        /// <summary>
        /// Executes the template operations in order.
        /// </summary>
        /// <param name="stream"></param>
        public void Execute(IDeviceReaderWriter stream)
        {
            // Operations run one after another in enumeration order; each Perform must return
            // before the next starts.
            foreach (Operation operation in templateOperations)
            {
                operation.Perform(stream);

                // Cancellation is checked only between operations, so Cancel does not interrupt an
                // operation already running; that step finishes first.
                if (cancelExecution)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Stops the execute.
        /// </summary>
        public void Cancel()
        {
            // This flag is never reset, so once cancelled, this template instance stops after the
            // current operation on every later Execute call.
            cancelExecution = true;
        }
    }
}
