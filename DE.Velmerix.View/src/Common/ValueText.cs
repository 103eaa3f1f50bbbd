namespace DE.Velmerix.View.Common
{
    /// <summary>
    /// A value with the text that shows it, as a combo box item.
    /// </summary>
    public class ValueText<T>
    {
        public readonly T value;

        public readonly string text;

        public ValueText(T value, string text)
        {
            this.value = value;
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
