/*
 * Wraps the device's Ack or Nack outcome; when no SIMPLE_RESULT arrives, the Ack from the
 * parameterless constructor stands.
 */
namespace M1.Domain
{
    public class ResponseCode
    {
        public enum CodeId
        {
            Nack = 0,
            Ack = 1,
            Success = Ack // the name the M1 device layer checks
        };

        public ResponseCode()
        {
            this.Code = CodeId.Ack;
        }

        public ResponseCode(CodeId code)
        {
            this.Code = code;
        }

        public CodeId Code { get; private set; }
    }
}
