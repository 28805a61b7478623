/*
 * Modal prompt that collects a password for SettingsForm, which compares it after the prompt
 * closes. The entry is exposed only if the accept button closed the form; that button is also the
 * AcceptButton, so Enter triggers it.
 */
using System.Windows.Forms;

namespace ProjectNameSpace
{
    public partial class PasswordForm : Form
    {
            SettingsForm settingsForm;
            private string _password;
            /// <summary>
            /// Set only by the accept button; it stays false when the window is closed any other
            /// way.
            /// </summary>
            public bool acceptedPassword = false;

            /// <summary>
            /// Returns null unless the entry was accepted, so closing the prompt without accepting
            /// never matches the stored password, which the SettingsForm getter never returns as
            /// null.
            /// </summary>
            public string password
            {
                get
                {
                    if (acceptedPassword == true)
                    {
                        _password = textBox_Password.Text;
                        return _password;
                    }
                    return null;
                }
            }

            public PasswordForm()
            {
                InitializeComponent();
            }
            public PasswordForm(SettingsForm settingsForm)
            {
                this.settingsForm = settingsForm;
                InitializeComponent();
                this.Icon = settingsForm.Icon;
            }

            private void button_Accept_Click(object sender, System.EventArgs e)
            {
                acceptedPassword = true;
                this.Close();
            }

            private void PasswordForm_Load(object sender, System.EventArgs e)
            {
                // Same 30-pixel offset from the owner as ChangePassword uses; the owner's position
                // was set to MainForm's location just before this prompt opened.
                if (settingsForm.WindowState != FormWindowState.Minimized)
                {
                    System.Drawing.Point p = settingsForm.Location;
                    p.X += 30; 
                    p.Y += 30;
                    this.Location = p;
                }
            }
    }
}
