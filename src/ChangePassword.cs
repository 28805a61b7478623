using System.Windows.Forms;

namespace ProjectNameSpace
{
    public partial class ChangePassword : Form
    {

        SettingsForm mainform;


            public ChangePassword()
            {
                InitializeComponent();
            }

            public ChangePassword(SettingsForm mainform)
            {
                this.mainform = mainform;
                InitializeComponent();
                this.Icon = mainform.Icon;
            }

            private void ChangePassword_Load(object sender, System.EventArgs e)
            {
                if (mainform.WindowState != FormWindowState.Minimized)
                {
                    System.Drawing.Point p = mainform.Location;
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
                if (old_pass == mainform.password)
                {
                    if (new_pass == control_pass)
                    {
                        mainform.password = new_pass;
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
