/*
 * Holds one on/off flag for each of five tag families: ISO 14443 A and B, ISO 15693, SRX and
 * Picopass. The constructor calls Reset, so a new map starts with every flag false.
 */
namespace Tag.MultiIsoInterface.Tag
{
    #region Class Declaration

    public class TransponderMap
    {
        #region Constructors/ Destructors

        public TransponderMap()
        {
            Reset();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Clears all five flags, so an existing map can be reused instead of building a new one.
        /// </summary>
        public void Reset()
        {
            ISO14443A = false;
            ISO14443B = false;
            ISO15693 = false;
            this.SRX = false;
            this.Picopass = false;
        }

        #endregion

        #region Internally Accessible Properties

        public bool ISO14443A { get; set; }

        public bool ISO14443B { get; set; }

        public bool ISO15693 { get; set; }

        public bool Picopass { get; set; }

        public bool SRX { get; set; }

        #endregion
    }

    #endregion
}
