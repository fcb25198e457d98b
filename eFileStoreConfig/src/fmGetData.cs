using System.Windows.Forms;

namespace eFileStoreConfig
{
    /// <summary>
    /// Asks for one value.
    /// </summary>
    public partial class fmGetData : Form
    {
        public fmGetData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Asks for one line of text of at most maxLength characters. OK with a blank answer shows
        /// blankMessage and asks again; Cancel leaves value as it was and returns false.
        /// </summary>
        public static bool GetShortTextMandatory(int maxLength, string prompt, string caption, string blankMessage, ref string value)
        {
            using (fmGetData form = new fmGetData())
            {
                form.Text = caption;
                form.lblPrompt.Text = prompt;
                form.tbValue.MaxLength = maxLength;
                form.tbValue.Text = value;
                while (form.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(form.tbValue.Text))
                    {
                        value = form.tbValue.Text.Trim();
                        return true;
                    }
                    MessageBox.Show(blankMessage, caption);
                }
                return false;
            }
        }
    }
}
