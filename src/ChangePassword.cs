/*
 * Lets the user replace the settings password, which is read and written through the owning
 * SettingsForm's password property. The dialog places itself relative to that form. A new value is
 * stored only when the old entry matches and both new entries agree; otherwise an error box is
 * shown and the dialog stays open.
 */
using System.Windows.Forms;

namespace ProjectNameSpace
{
    public partial class ChangePassword : Form
    {

        /// <summary>
        /// Owner whose password property holds the stored value; it stays null when the
        /// parameterless constructor is used.
        /// </summary>
        SettingsForm settingsForm;


            public ChangePassword()
            {
                InitializeComponent();
            }

            public ChangePassword(SettingsForm settingsForm)
            {
                this.settingsForm = settingsForm;
                InitializeComponent();
                this.Icon = settingsForm.Icon;
            }

            private void ChangePassword_Load(object sender, System.EventArgs e)
            {
                // Skipped when the owner is minimized, which leaves the default position;
                // otherwise the dialog is offset 30 pixels, e.g. an owner at (100, 200) puts it at
                // (130, 230).
                if (settingsForm.WindowState != FormWindowState.Minimized)
                {
                    System.Drawing.Point p = settingsForm.Location;
                    p.X += 30;
                    p.Y += 30;
                    this.Location = p;
                }
            }
            private void button_Accept_Click(object sender, System.EventArgs e)
            {
                string old_pass = textBox_OldPassword.Text;
                string new_pass = textBox_NewPassword.Text;
                string control_pass = textBox_ControlPassword.Text;
                // Each read of settingsForm.password goes back to the registry.
                if (old_pass == settingsForm.password)
                {
                    // Two empty new entries also match and store an empty password, which makes
                    // SettingsForm skip its password prompt from then on.
                    if (new_pass == control_pass)
                    {
                        settingsForm.password = new_pass;
                        MessageBox.Show("Пароль изменен успешно", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                    }
                    else
                        MessageBox.Show("Введенный новый пароль не совпадает с подтвержденным", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    MessageBox.Show("Неверный старый пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

    }
}
