/*
 * Records whether the last reply passed its check; ExpectationMet stays false until Check runs
 * with a passing value.
 */
namespace Elronex.MessageHandling
{
    public class Expectation
    {
        private readonly CommunicationCheck continuationCriteria;

        public Expectation(CommunicationCheck continuationCriteria)
        {
            this.continuationCriteria = continuationCriteria;
        }

        public void Check(object value)
        {
            ExpectationMet = continuationCriteria.Check(value);
        }

        public bool ExpectationMet { get; private set; }
    }
}
