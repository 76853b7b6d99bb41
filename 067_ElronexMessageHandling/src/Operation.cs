/*
 * Sends one command repeatedly over the device stream, reading a reply after each write, until the
 * expectation's check accepts that reply; Cancel ends the loop just after the next write, without
 * reading.
 */
namespace Elronex.MessageHandling
{
    public class Operation
    {
        private readonly Command command;
        private readonly Expectation expectation;
        private bool cancelExecution;

        public Operation(Command command, Expectation expectation)
        {
            this.command = command;
            this.expectation = expectation;
        }

        /// <summary>
        /// Performs the operation.
        /// </summary>
        /// <param name="stream"></param>
        public void Perform(IDeviceReaderWriter stream)
        {
            do
            {
                stream.Write(command);
                if (cancelExecution)
                    return;
                var response = stream.Read();
                // ExpectationMet holds only this latest reply's result, so each rejected reply
                // causes another write and read.
                expectation.Check(response);
            } while (!expectation.ExpectationMet);
        }

        /// <summary>
        /// Stops the perform.
        /// </summary>
        public void Cancel()
        {
            cancelExecution = true;
        }
    }
}
