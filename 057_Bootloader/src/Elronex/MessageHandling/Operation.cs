/*
 * Sends one command and repeats it until its expectation is met, with every resend carrying
 * acknowledgement 1.
 */
using ApplicationLayer;

namespace Elronex.MessageHandling
{
    public class Operation
    {
        private readonly Command command;
        private readonly Expectation expectation;
        private bool cancelExecution = false;

        public Status Status { get; set; }

        public Operation(Command command, Expectation expectation, Status status)
        {
            Status = status;
            this.command = command;
            this.expectation = expectation;
        }

        public void Perform(IPort stream)
        {
            do
            {
                stream.Write(command);
                
                // Cancellation is checked only after the write, so a cancelled operation still
                // sends once more and then stops without reading.
                if (cancelExecution)
                {
                    break;
                }

                object returnVal = stream.Read();
                // A check that throws ends the loop, and the exception propagates to the caller.
                expectation.Check(returnVal);
                command.Acknowledgement = 1;

            } while (!expectation.ExpectationMet);
        }

        public void Cancel()
        {
            cancelExecution = true;
        }
    }
}
