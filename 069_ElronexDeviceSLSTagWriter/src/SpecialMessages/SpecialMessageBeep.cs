/*
 * Expands one TWN4Beep request into a sequence of TWN4Beep items in the inherited SpecialMessages
 * list, each expecting a TWN4RawData reply. The constructor builds the list once from the origin
 * message's beep value, and GetResponse always returns null.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    /// <summary>
    /// The attribute sets Response to null, which matches GetResponse never returning an object.
    /// </summary>
    [SpecialMessage(Request = typeof(TWN4Beep), Response = null)]
    internal class SpecialMessageBeep : SpecialMessage
    {
        public SpecialMessageBeep(ITWN4Message message)
            : base(message)
        {
            InitializeMessageItems();
        }

        public override object GetResponse()
        {
            return null;
        }

        /// <summary>
        /// Clears the list first, so a repeated call rebuilds it instead of appending; beep values
        /// not handled below leave it empty.
        /// </summary>
        private void InitializeMessageItems()
        {
            SpecialMessages.Clear();

            switch ((OriginMessage as TWN4Beep).beep)
            {
                // Ok1 is Ready then Push; Ok2 uses the same two tones in reverse order.
                case TWN4Beep.Beep.Ok1:
                    // RequestMessage is a factory, so each invocation builds a fresh TWN4Beep.
                    SpecialMessages.Add(new SpecialMessageItem()
                    {
                        Request = typeof(TWN4Beep),
                        Response = typeof(TWN4RawData),
                        RequestMessage = () => new TWN4Beep() { beep = TWN4Beep.Beep.Ready },                        
                    });
                    SpecialMessages.Add(new SpecialMessageItem()
                    {
                        Request = typeof(TWN4Beep),
                        Response = typeof(TWN4RawData),
                        RequestMessage = () => new TWN4Beep() { beep = TWN4Beep.Beep.Push },
                    });
                    break;
                case TWN4Beep.Beep.Ok2:
                    SpecialMessages.Add(new SpecialMessageItem()
                    {
                        Request = typeof(TWN4Beep),
                        Response = typeof(TWN4RawData),
                        RequestMessage = () => new TWN4Beep() { beep = TWN4Beep.Beep.Push },
                    });
                    SpecialMessages.Add(new SpecialMessageItem()
                    {
                        Request = typeof(TWN4Beep),
                        Response = typeof(TWN4RawData),
                        RequestMessage = () => new TWN4Beep() { beep = TWN4Beep.Beep.Ready },
                    });
                    break;
                case TWN4Beep.Beep.ImperialMarch:
                    InitializeImperialMarch();
                    break;
            }
        }

        /// <summary>
        /// Each note or pause call appends one item, so the list follows the call order below.
        /// </summary>
        private void InitializeImperialMarch()
        {
            // Plays at volume 100 and splits the duration evenly into on_time and off_time. For
            // example, note(440, 500) gives 250 and 250, and integer division makes note(349, 375)
            // give 187 and 187.
            Action<int, int> note = (frequency, duration) =>
            {
                // frequency and duration are lambda parameters, so each factory keeps the values
                // of its own call.
                SpecialMessages.Add(new SpecialMessageItem()
                {
                    Request = typeof(TWN4Beep),
                    Response = typeof(TWN4RawData),
                    RequestMessage = () => new TWN4Beep() { beep = TWN4Beep.Beep.Note, volume = 100, frequency = frequency, on_time = duration / 2, off_time = duration / 2 },
                });
            };

            // A pause is a silent note, with volume 0 and frequency 0, timed like a note:
            // pause(150) gives on_time 75 and off_time 75.
            Action<int> pause = duration =>
            {
                SpecialMessages.Add(new SpecialMessageItem()
                {
                    Request = typeof(TWN4Beep),
                    Response = typeof(TWN4RawData),
                    RequestMessage = () => new TWN4Beep() { beep = TWN4Beep.Beep.Note, volume = 0, frequency = 0, on_time = duration / 2, off_time = duration / 2 },
                });
            };

            note(440, 500);
            note(440, 500);
            note(440, 500);
            note(349, 350);
            note(523, 150);
            note(440, 500);
            note(349, 350);
            note(523, 150);
            note(440, 650);
            pause(150);
            note(659, 500);
            note(659, 500);
            note(659, 500);
            note(698, 350);
            note(523, 150);
            note(415, 500);
            note(349, 350);
            note(523, 150);
            note(440, 650);
            pause(150);

            note(880, 500);
            note(440, 300);
            note(440, 150);
            note(880, 400);
            note(830, 200);
            note(784, 200);
            note(740, 125);
            note(698, 125);
            note(740, 250);
            pause(250);
            note(455, 250);
            note(622, 400);
            note(587, 200);
            note(554, 200);
            note(523, 125);
            note(466, 125);
            note(523, 250);
            pause(250);

            note(349, 125);
            note(415, 500);
            note(349, 375);
            note(440, 125);
            note(523, 500);
            note(440, 375);
            note(523, 125);
            note(659, 650);

            // Repeats, call for call, the block that starts with note(880, 500) above; editing one
            // copy leaves the other unchanged.
            note(880, 500);
            note(440, 300);
            note(440, 150);
            note(880, 400);
            note(830, 200);
            note(784, 200);
            note(740, 125);
            note(698, 125);
            note(740, 250);
            pause(250);
            note(455, 250);
            note(622, 400);
            note(587, 200);
            note(554, 200);
            note(523, 125);
            note(466, 125);
            note(523, 250);
            pause(250);

            // Follows the pattern of the block after the first repeat, but ends on frequency 440
            // for 650 instead of 659.
            note(349, 250);
            note(415, 500);
            note(349, 375);
            note(523, 125);
            note(440, 500);
            note(349, 375);
            note(523, 125);
            note(440, 650);
        }
    }
}
