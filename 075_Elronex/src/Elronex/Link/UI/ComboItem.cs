/*
 * Pairs a display label with a typed value; ToString returns the label, so list controls show it
 * while callers read Value.
 */
namespace Elronex.Link.UI
{
    class ComboItem<T>
    {
        public static ComboItem<T> New(string label, T value)
        {
            return new ComboItem<T> { Label = label, Value = value };
        }

        public string Label { get; private set; }
        public T Value { get; private set; }

        public override string ToString()
        {
            return this.Label;
        }
    }
}
