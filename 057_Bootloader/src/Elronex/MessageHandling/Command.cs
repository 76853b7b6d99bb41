/*
 * A command to send, made of its payload, id and acknowledgement flag; the one-argument
 * constructor leaves the id and the acknowledgement at 0.
 */
namespace Elronex.MessageHandling
{
    public class Command
    {
        public byte[] CommandData { get; set; }
        public byte CommandId { get; set; }
        public byte Acknowledgement { get; set; }

        public Command(byte[] commandData)
        {
            CommandData = commandData;
        }

        public Command(byte[] data, byte command, byte acknowledgement)
        {
            CommandData = data;
            CommandId = command;
            Acknowledgement = acknowledgement;
        }
    }
}
