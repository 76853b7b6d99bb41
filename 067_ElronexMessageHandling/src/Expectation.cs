namespace Elronex.MessageHandling
{
    /// <summary>
    /// Wraps a check and keeps the outcome of the most recent call.
    /// </summary>
    public class Expectation
    {
        private readonly CommunicationCheck continuationCriteria;
        public Expectation(CommunicationCheck continuationCriteria)
        {
            this.continuationCriteria = continuationCriteria;
        }

        /// <summary>
        /// State of the communication expectation.
        /// </summary>
        public bool ExpectationMet { get; private set; }

        /// <summary>
        /// Checks the continuation criteria.
        /// </summary>
        /// <param name="value">Value.</param>
        public void Check(object value)
        {
            // Each call overwrites the previous result; a null criteria object throws here.
            ExpectationMet = continuationCriteria.Check(value);
        }
    }
}
