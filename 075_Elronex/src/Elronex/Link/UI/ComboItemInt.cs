namespace Elronex.Link.UI
{
    /// <summary>
    /// A combo box entry with a text and the number the instrument stores for it.
    /// </summary>
    public class ComboItem
    {
        public static ComboItem New(string label, byte value)
        {
            return new ComboItem { Label = label, Value = value };
        }

        public string Label { get; private set; }
        public byte Value { get; private set; }

        public override string ToString()
        {
            return Label;
        }
    }
}
