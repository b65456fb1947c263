/*
 * Yes/no dialog with a text box; its caption comes from the constructor argument.
 */
using System.Windows.Forms;

namespace GPRSSetupV2
{
    public partial class SMSForm : Form
    {
        public SMSForm(string name)
        {
            this.Text = name;
            InitializeComponent();
        }
    }
}
