/*
 * Carries an Ack or Nack outcome, and the parameterless constructor yields Ack.
 */
namespace Elronex.Domain
{
    public class ResponseCode
    {
        /// <summary>
        /// Nack is 0 and Ack is 1, and ParseQuery casts device outcomes directly onto these values.
        /// </summary>
        public enum CodeId
        {
            Nack,
            Ack
        }

        public ResponseCode()
        {
            Code = CodeId.Ack;
        }

        public ResponseCode(CodeId code)
        {
            Code = code;
        }

        public CodeId Code { get; private set; }
    }
}
