namespace ProjectNameSpace
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox connCondition;
        private System.Windows.Forms.Button button_Connect;
        private System.Windows.Forms.ComboBox comboBox_COM_PortsList;
        private System.Windows.Forms.TextBox textBox_GPS_Status;
        private System.Windows.Forms.Label label_SynhronizeLog;
        private System.Windows.Forms.RichTextBox richTextBox_Log;
        private System.Windows.Forms.NotifyIcon notifyIcon_TrayIcon;
        private System.Windows.Forms.Button button_SynhronizeNow;
        private System.Windows.Forms.GroupBox group_ConnSettings;
        private System.Windows.Forms.Button button_Settings;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.connCondition = new System.Windows.Forms.TextBox();
            this.button_Connect = new System.Windows.Forms.Button();
            this.comboBox_COM_PortsList = new System.Windows.Forms.ComboBox();
            this.textBox_GPS_Status = new System.Windows.Forms.TextBox();
            this.label_SynhronizeLog = new System.Windows.Forms.Label();
            this.richTextBox_Log = new System.Windows.Forms.RichTextBox();
            this.notifyIcon_TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.button_SynhronizeNow = new System.Windows.Forms.Button();
            this.group_ConnSettings = new System.Windows.Forms.GroupBox();
            this.button_Settings = new System.Windows.Forms.Button();
            this.group_ConnSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // connCondition
            // 
            this.connCondition.Location = new System.Drawing.Point(191, 19);
            this.connCondition.Name = "connCondition";
            this.connCondition.ReadOnly = true;
            this.connCondition.Size = new System.Drawing.Size(21, 20);
            this.connCondition.TabIndex = 12;
            // 
            // button_Connect
            // 
            this.button_Connect.Location = new System.Drawing.Point(6, 17);
            this.button_Connect.Name = "button_Connect";
            this.button_Connect.Size = new System.Drawing.Size(92, 23);
            this.button_Connect.TabIndex = 11;
            this.button_Connect.Text = "Подключиться";
            this.button_Connect.UseVisualStyleBackColor = true;
            this.button_Connect.Click += new System.EventHandler(this.button_Connect_Click);
            // 
            // comboBox_COM_PortsList
            // 
            this.comboBox_COM_PortsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_COM_PortsList.FormattingEnabled = true;
            this.comboBox_COM_PortsList.Location = new System.Drawing.Point(120, 19);
            this.comboBox_COM_PortsList.Name = "comboBox_COM_PortsList";
            this.comboBox_COM_PortsList.Size = new System.Drawing.Size(65, 21);
            this.comboBox_COM_PortsList.TabIndex = 10;
            this.comboBox_COM_PortsList.SelectedIndexChanged += new System.EventHandler(this.comboBox_COM_PortsList_SelectedIndexChanged);
            this.comboBox_COM_PortsList.Click += new System.EventHandler(this.comboBox_COM_PortsList_Click);
            // 
            // textBox_GPS_Status
            // 
            this.textBox_GPS_Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBox_GPS_Status.Location = new System.Drawing.Point(12, 71);
            this.textBox_GPS_Status.Multiline = true;
            this.textBox_GPS_Status.Name = "textBox_GPS_Status";
            this.textBox_GPS_Status.ReadOnly = true;
            this.textBox_GPS_Status.Size = new System.Drawing.Size(382, 80);
            this.textBox_GPS_Status.TabIndex = 26;
            this.textBox_GPS_Status.TabStop = false;
            // 
            // label_SynhronizeLog
            // 
            this.label_SynhronizeLog.AutoSize = true;
            this.label_SynhronizeLog.Location = new System.Drawing.Point(9, 154);
            this.label_SynhronizeLog.Name = "label_SynhronizeLog";
            this.label_SynhronizeLog.Size = new System.Drawing.Size(127, 13);
            this.label_SynhronizeLog.TabIndex = 19;
            this.label_SynhronizeLog.Text = "Журнал синхронизации";
            // 
            // richTextBox_Log
            // 
            this.richTextBox_Log.Location = new System.Drawing.Point(12, 170);
            this.richTextBox_Log.Name = "richTextBox_Log";
            this.richTextBox_Log.ReadOnly = true;
            this.richTextBox_Log.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.richTextBox_Log.Size = new System.Drawing.Size(382, 217);
            this.richTextBox_Log.TabIndex = 20;
            this.richTextBox_Log.TabStop = false;
            this.richTextBox_Log.Text = "";
            // 
            // notifyIcon_TrayIcon
            // 
            this.notifyIcon_TrayIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon_TrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon_TrayIcon.Icon")));
            this.notifyIcon_TrayIcon.Visible = true;
            this.notifyIcon_TrayIcon.DoubleClick += new System.EventHandler(this.notifyIcon_TrayIcon_DoubleClick);
            this.notifyIcon_TrayIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_TrayIcon_BalloonTipClicked);
            // 
            // button_SynhronizeNow
            // 
            this.button_SynhronizeNow.Location = new System.Drawing.Point(237, 12);
            this.button_SynhronizeNow.Name = "button_SynhronizeNow";
            this.button_SynhronizeNow.Size = new System.Drawing.Size(157, 23);
            this.button_SynhronizeNow.TabIndex = 23;
            this.button_SynhronizeNow.Text = "Синхронизировать сейчас";
            this.button_SynhronizeNow.UseVisualStyleBackColor = true;
            this.button_SynhronizeNow.Click += new System.EventHandler(this.button_SynhronizeNow_Click);
            // 
            // group_ConnSettings
            // 
            this.group_ConnSettings.Controls.Add(this.comboBox_COM_PortsList);
            this.group_ConnSettings.Controls.Add(this.button_Connect);
            this.group_ConnSettings.Controls.Add(this.connCondition);
            this.group_ConnSettings.Location = new System.Drawing.Point(12, 12);
            this.group_ConnSettings.Name = "group_ConnSettings";
            this.group_ConnSettings.Size = new System.Drawing.Size(219, 50);
            this.group_ConnSettings.TabIndex = 26;
            this.group_ConnSettings.TabStop = false;
            this.group_ConnSettings.Text = "Соединение";
            // 
            // button_Settings
            // 
            this.button_Settings.Location = new System.Drawing.Point(238, 42);
            this.button_Settings.Name = "button_Settings";
            this.button_Settings.Size = new System.Drawing.Size(156, 23);
            this.button_Settings.TabIndex = 27;
            this.button_Settings.Text = "Настройки";
            this.button_Settings.UseVisualStyleBackColor = true;
            this.button_Settings.Click += new System.EventHandler(this.ShowSettingsForm);
            // 
            // MainForm
            // 
            this.AcceptButton = this.button_Connect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 397);
            this.Controls.Add(this.button_Settings);
            this.Controls.Add(this.button_SynhronizeNow);
            this.Controls.Add(this.group_ConnSettings);
            this.Controls.Add(this.richTextBox_Log);
            this.Controls.Add(this.label_SynhronizeLog);
            this.Controls.Add(this.textBox_GPS_Status);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "GPS SNTP Server";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.ClientSizeChanged += new System.EventHandler(this.MainForm_ClientSizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.group_ConnSettings.ResumeLayout(false);
            this.group_ConnSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
