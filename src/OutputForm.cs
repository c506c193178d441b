using System.Windows.Forms;

namespace Jarf
{
    /// <summary>
    /// Represents a dialog that shows a text, such as rsync's output, read-only.
    /// </summary>
    public partial class OutputForm : Form
    {
        public OutputForm(string title, string text)
        {
            this.InitializeComponent();

            this.Text = title;
            outputTextBox.Text = text;
        }
    }
}
