/*
 * ComboboxItem pairs an integer value with display text. ToString returns only the text, so a list
 * shows the text. Add overwrites both fields rather than appending anything.
 */
namespace SelsaVan
{
    public class ComboboxItem
    {
        public string Text { get; set; }
        public int Value { get; set; }

        public ComboboxItem(int val, string ValText)
        {
            Text = ValText;
            Value = val;
        }

        public override string ToString()
        {
            return Text;
        }

        public void Add(int val, string ValText)
        {
            Text = ValText;
            Value = val;
        }
    }
}
