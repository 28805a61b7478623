/*
 * Edits MainForm's synchronisation, start-up and logging settings behind a password kept in the
 * registry under HKLM\SOFTWARE\<main window title>. The constructor reads the password and, unless
 * it is empty, shows PasswordForm modally; that prompt's close handler compares the entries and
 * closes this form on a mismatch. The controls are then filled from MainForm's fields and from the
 * Windows Run key. Applying copies them back and adds or removes the Run entry, while
 * ChangePassword writes a new password back through the password property.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace ProjectNameSpace
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Source and target of every setting; its window title also names the registry key and the
        /// Run entry used here.
        /// </summary>
        MainForm mainform;
        /// <summary>
        /// Cache of the last value read or written; the getter still goes to the registry on every
        /// access.
        /// </summary>
        private string _password;
        /// <summary>
        /// Each dialog field is non-null only while its dialog is open; the show methods do nothing
        /// while it is set, and the FormClosed handlers reset it.
        /// </summary>
        private PasswordForm passwordForm;
        private ChangePassword changePasswordForm;
            public string password
            {
                get
                {
                    string regKeyName = "SOFTWARE\\" + mainform.Text + "\\";
                    Microsoft.Win32.RegistryKey regKey = null;
                    // If opening for write throws, the key is reopened read-only so that the value
                    // can still be read.
                    try { regKey = Registry.LocalMachine.OpenSubKey(regKeyName, true); }
                    catch { regKey = Registry.LocalMachine.OpenSubKey(regKeyName); }//без прав администратора - только чтение

                    // A missing key is created and reopened; failures are ignored and leave regKey
                    // null.
                    if (regKey == null)
                    {
                        try
                        {
                            Registry.LocalMachine.CreateSubKey(regKeyName);
                            regKey = Registry.LocalMachine.OpenSubKey(regKeyName, true);

                        }
                        catch { }
                    }

                    // With a null key or a non-string value the read throws and is swallowed,
                    // which leaves _password at its previous value; that value is returned if it
                    // is non-null.
                    try
                    {
                        _password = (string)regKey.GetValue("password");
                    }
                    catch { }
                    finally
                    {
                        // A missing value yields the built-in default, which is written back when
                        // the key is open; writing to a read-only key throws and is ignored, so
                        // the default is returned without being stored.
                        if (_password == null)
                        {
                            _password = "12345";//пароль ещё не менялся
                            if (regKey != null)
                                try { regKey.SetValue("password", _password); }
                                catch { }//ключ открыт только для чтения
                        }
                    }
                    return _password;
                }
                set
                {
                    _password = value;
                    string regKeyName = "SOFTWARE\\" + mainform.Text + "\\";

                    // Unlike the getter, nothing here is caught, so a registry failure propagates
                    // to the caller, ChangePassword's accept handler.
                    Microsoft.Win32.RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regKeyName, true);
                    if (regKey == null)
                    {
                        Registry.LocalMachine.CreateSubKey(regKeyName);
                        regKey = Registry.LocalMachine.OpenSubKey(regKeyName, true);
                    }
                    regKey.SetValue("password", _password);
                }
            }

            public SettingsForm()
            {
                InitializeComponent();
            }
            public SettingsForm(MainForm mainform)
            {
                this.mainform = mainform;
                InitializeComponent();
                this.Icon = mainform.Icon;
                // The getter may create the key and store the default as a side effect; an empty
                // stored password skips the prompt entirely.
                if (password != "")
                {
                    if (mainform.WindowState != FormWindowState.Minimized)
                    {
                        // Placing this form at MainForm's position before the prompt lets
                        // PasswordForm_Load offset the prompt from it; SettingsForm_Load later
                        // moves this form itself.
                        this.Location = mainform.Location;
                    }
                        // Blocks until the prompt closes; passwordForm_FormClosed has run by then
                        // and may have called Close on this form.
                        ShowPasswordForm();
                }

                //заполним формы данными параметров
                textBoxSinhrPeriod.Text = mainform.sinhrPeriod.ToString();
                checkBox_SynhronizeOnStart.Checked = mainform.synhronizeOnStart;
                checkBox_LogToFile.Checked = mainform.logToFile;
                // Both buttons are set explicitly from logToPrgDir; their CheckedChanged handlers
                // also fire here and keep the two opposite.
                radioButton_LogToAnotherDir.Checked = !mainform.logToPrgDir;
                radioButton_LogToPrgDir.Checked = mainform.logToPrgDir;
                textBox_LogDir.Text = mainform.logDir;
                // Reloads textBox_LogDir from mainform.logDir and sets its read-only state and the
                // Browse button's visibility.
                SetLogDirControlsState();

                // Автозапуск
                string regKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\";
                Microsoft.Win32.RegistryKey regKey = null;
                // Mirrors the password getter, except that a failed writable open leaves regKey
                // null instead of falling back to read-only.
                try { regKey = Registry.LocalMachine.OpenSubKey(regKeyName, true); }
                catch { }

                if (regKey == null)
                {
                    try
                    {
                        Registry.LocalMachine.CreateSubKey(regKeyName);
                        regKey = Registry.LocalMachine.OpenSubKey(regKeyName, true);

                    }
                    catch { }
                }
                try
                {
                    // Only the presence of a value named after the main window title is checked,
                    // not its path; a null key throws here and leaves the box unchecked.
                    if (regKey.GetValue(mainform.Text) != null)
                    {
                        checkBox_AutoStart.Checked = true;
                    }   
                }
                catch { }
            }

            private void SettingsForm_Load(object sender, System.EventArgs e)
            {
                // Same 30-pixel offset as the dialogs use, taken from MainForm's position.
                if (mainform.WindowState != FormWindowState.Minimized)
                {
                    System.Drawing.Point p = mainform.Location;
                    p.X += 30;
                    p.Y += 30;
                    this.Location = p;
                }
            }

            //--------------------------------------------------------------------
            /// <summary>
            ///  Отобразить форму запроса пароля.
            /// </summary>
            private void ShowPasswordForm()
            {
                if (passwordForm == null)
                {
                    passwordForm = new PasswordForm(this);
                    passwordForm.FormClosed += passwordForm_FormClosed;
                    passwordForm.ShowDialog();
                }
            }

            private void passwordForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
            {
                // Проверка введенного пароля
                if (this.password == passwordForm.password)
                    passwordForm = null;
                else
                {
                    // Reached on a wrong entry or when the prompt was closed without accepting,
                    // where its password is null; only the first case shows an error, but in both
                    // cases this form is closed.
                    if (passwordForm.acceptedPassword == true)
                    MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    passwordForm = null;
                    this.Close();
                }
            }
        
            //--------------------------------------------------------------------
            /// <summary>
            ///  Отобразить форму открытия диалога изменения пароля.
            /// </summary>
            private void ShowChangePasswordForm()
            {
                if (changePasswordForm == null)
                {
                    changePasswordForm = new ChangePassword(this);
                    changePasswordForm.FormClosed += changePasswordForm_FormClosed;
                    changePasswordForm.ShowDialog();
                }
            }

            private void changePasswordForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
            {
                changePasswordForm = null;
            }

            private void button_ApplyAndSave_Click(object sender, System.EventArgs e)
            {
                //Обмен параметров

                // Период синхронизации
                try //обработаем исключение с конвертированием строки с числом в число
                {
                    // Convert.ToDecimal follows the current culture, and the cast truncates, e.g.
                    // 12.7 gives 12; text that does not parse or a negative number throws, and
                    // sinhrPeriod keeps its old value.
                    mainform.sinhrPeriod = (uint)System.Convert.ToDecimal(textBoxSinhrPeriod.Text);
                }
                catch //введена некорректная строка
                { }

                // Copied without validation; logDir takes the box text even when the program
                // directory is selected, and in that case the text is the reloaded
                // mainform.logDir.
                mainform.logToFile = checkBox_LogToFile.Checked;
                mainform.logToPrgDir = radioButton_LogToPrgDir.Checked;
                mainform.synhronizeOnStart = checkBox_SynhronizeOnStart.Checked;
                mainform.logDir = textBox_LogDir.Text;

                // Автозапуск
                string regKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\";
                // Unlike the constructor, the open, create and set calls here are not wrapped, so
                // a registry failure propagates out of the click handler.
                Microsoft.Win32.RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regKeyName, true);
                if(regKey == null)
                {
                    Registry.LocalMachine.CreateSubKey(regKeyName);
                    regKey = Registry.LocalMachine.OpenSubKey(regKeyName, true);
                }
                // Установить
                if (checkBox_AutoStart.Checked == true)
                {
                    // The entry is keyed by the main window title and holds the full executable
                    // path; an existing entry is overwritten.
                    regKey.SetValue(mainform.Text, Application.ExecutablePath);
                }
                // Удалить запись об автозагрузке
                else
                {
                    try
                    {
                        // DeleteValue throws when the value is absent, and that is ignored.
                        regKey.DeleteValue(mainform.Text);
                    }
                    catch { } // уже нет записи в реестре
                }

                this.Close();
            }

            //--- Кнопка Отмена ---
            private void button_Cansel_Click(object sender, System.EventArgs e)
            {
                // Nothing has been copied to MainForm yet, so closing discards all edits.
                this.Close();
            }

            //--- Кнопка Смена пароля ---
            private void button_ChangePassword_Click(object sender, System.EventArgs e)
            {
                ShowChangePasswordForm();
            }

            //--- Кнопка выбора каталога журналирования ---
            private void button_Browse_Click(object sender, System.EventArgs e)
            {
                // The dialog starts at the box's path if that directory exists, otherwise at the
                // program directory; the box changes only when the dialog returns OK.
                System.Windows.Forms.FolderBrowserDialog findDialog = new System.Windows.Forms.FolderBrowserDialog();
                if (System.IO.Directory.Exists(textBox_LogDir.Text))
                {
                    findDialog.SelectedPath = textBox_LogDir.Text;
                }
                else
                {
                    findDialog.SelectedPath = Application.StartupPath;
                }
                System.Windows.Forms.DialogResult result = findDialog.ShowDialog();

                if (result != System.Windows.Forms.DialogResult.OK) return;
                textBox_LogDir.Text = findDialog.SelectedPath;
            }

            // Изменение установки каталога журналирования
            private void radioButton_LogToPrgDir_CheckedChanged(object sender, System.EventArgs e)
            {
                // Setting the other button to the value it already has raises no event, so the
                // pair of handlers stops after one exchange.
                radioButton_LogToAnotherDir.Checked = !((RadioButton)sender).Checked;
                SetLogDirControlsState();
            }
            private void radioButton_LogToAnotherDir_CheckedChanged(object sender, System.EventArgs e)
            {
                radioButton_LogToPrgDir.Checked = !((RadioButton)sender).Checked;
                SetLogDirControlsState();
            }

            //-----------------------------------------------------------
            // Установить состояние пользовательских элементов журналирования
            private void SetLogDirControlsState()
            {
                // Every call reloads the text from mainform.logDir, so a path typed or browsed but
                // not yet applied is replaced whenever a radio button toggles.
                textBox_LogDir.Text = mainform.logDir;
                if (radioButton_LogToPrgDir.Checked == true)
                {
                    textBox_LogDir.ReadOnly = true;
                    button_Browse.Visible = false;
                }
                else
                {
                    textBox_LogDir.ReadOnly = false;
                    button_Browse.Visible = true;
                }
            }

    }
}
