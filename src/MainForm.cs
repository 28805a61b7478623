using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

using ProjectNameSpace.Properties;
using SNTP_ServerClient;

namespace ProjectNameSpace
{
	public partial class MainForm : Form
	{
		private static string setFile = "Settings.ini";

		public bool logToFile = false;
		public bool logToPrgDir = true;
		private string _logDir = "";
		public string logDir
		{
			// The getter checks the directory on every read; if it no longer exists, it falls back
			// to the program folder and also turns logToPrgDir back on.
			get
			{
				if (_logDir == null)
					_logDir = "";
				if (!Directory.Exists(_logDir))
				{
					logToPrgDir = true;//сброс путей на Дефолт
					_logDir = Application.StartupPath;
				}
				return _logDir;
			}
			set
			{
				// Paths that do not exist are silently ignored, so the previous directory is kept.
				if (Directory.Exists(value))
					_logDir = value;
			}
		}
		public bool synhronizeOnStart = false;

		private Comm comm = new Comm();
		private SNTPServer sntpServer = new SNTPServer();

		//Порт и его  параметры - общедоступные свойства
		private string _COM_Port = "";
		public string COM_Port
		{
			get
			{
				// Both empty and null mean COM1, so the getter never returns an empty port name.
				if (_COM_Port == "" || _COM_Port == null)
					return "COM1";
				else
					return _COM_Port;
			}
			set
			{
				if (value == "" || value == null)
					value = "COM1";
				_COM_Port = value;
			}
		}

		private bool _closeMainForm = false;
		/// <summary>
		/// Setting this to true also closes the form, and FormClosing then lets the close go
		/// through.
		/// </summary>
		public bool closeMainForm
		{
			get
			{
				return _closeMainForm;
			}
			set
			{
				_closeMainForm = value;
				if (value)
					Close();
			}
		}

		private static Timer sinhrTimer;
		private uint _sinhrPeriod = 1800;//30 минут
		public uint sinhrPeriod//86 400 - сутки
		{
			// The getter clamps as well because the backing field can be read before any setter
			// runs; the range is 15 seconds to 86400 seconds, which is one day.
			get
			{
				if (_sinhrPeriod < 15)//15 сек
					_sinhrPeriod = 15;
				else if (_sinhrPeriod > 86400)//сутки
					_sinhrPeriod = 86400;
				return _sinhrPeriod;
			}
			set
			{
				// The timer is restarted only when the value changes, and the value is compared
				// before clamping, so writing the same value leaves the running timer alone.
				if (_sinhrPeriod != value)
				{
					if (value < 15)//15 сек
						value = 15;
					else if (value > 86400)//сутки
						value = 86400;
					_sinhrPeriod = value;
					RestartSinhrTimer();
				}
			}
		}

		public void RestartSinhrTimer()
		{
			sinhrTimer.Stop();
			// This converts seconds to Timer milliseconds; the maximum, 86400, gives 86 400 000,
			// which fits in an int.
			sinhrTimer.Interval = (int)sinhrPeriod * 1000;
			sinhrTimer.Start();
		}

		public MainForm()
		{
			// The timer is created before InitializeComponent and the settings load, because
			// RestartSinhrTimer dereferences it. The field is static, so a second MainForm would
			// replace it.
			sinhrTimer = new Timer();
			InitializeComponent();

			// The icons are loaded from files next to the executable; if any is missing, the
			// constructor throws.
			Icon = new Icon(Application.StartupPath + "\\App.ico");
			iconNoComm = new Icon(Application.StartupPath + "\\App_NoComm.ico");
			iconNoSinhr = new Icon(Application.StartupPath + "\\App_NoSinhr.ico");
			iconSinhr = new Icon(Application.StartupPath + "\\App_Sinhr.ico");

			notifyIcon_TrayIcon.Icon = iconNoComm;
			notifyIcon_TrayIcon.ContextMenuStrip = new ContextMenuStrip();
			notifyIcon_TrayIcon.ContextMenuStrip.Items.Add("Развернуть " + Text, null,
				new EventHandler(notifyIcon_TrayIcon_DoubleClick));
			notifyIcon_TrayIcon.ContextMenuStrip.Items.Add("Настройки " + Text, null,
				new EventHandler(ShowSettingsForm));
			notifyIcon_TrayIcon.ContextMenuStrip.Items.Add("Закрыть " + Text, null,
				new EventHandler(ContextMenuStrip_CloseItemClicked));
			notifyIcon_TrayIcon.Text = Text;
			notifyIcon_TrayIcon.BalloonTipTitle = Text;

			comm.UpdateCommStatus += new Comm.UpdateStatusWithMessage(ShowCommStatus);
			comm.UpdateGPS_Status += new Comm.UpdateStatus(ShowGPS_Status);
			comm.UpdateGPS_Status += new Comm.UpdateStatus(ShowGPS_StatusNotifyIcon);
			comm.UpdateLog += new Comm.UpdateStatusWithMessage(AddToLog);

			sntpServer.UpdateClientStatus += new SNTPServer.UpdateStatusWithMessage(AddToLog);
			sntpServer.StartSNTP_Server();

			//обработчик тика таймера
			sinhrTimer.Tick += new EventHandler(SinhronizeByTimer);
		}

//СОБЫТИЯ ФОРМЫ

		//загрузка формы
		private void MainForm_Load(object sender, EventArgs e)
		{
			LoadSettings();

			ShowCommStatus("");
			ShowGPS_Status();
		}

		//закрытие формы, сворачивание в трэй
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the window by the user only minimises it to the tray unless closeMainForm is
			// set or the window is already minimised; a Windows shutdown or log-off closes it.
			if (!closeMainForm && e.CloseReason == CloseReason.UserClosing && WindowState != FormWindowState.Minimized)
			{
				e.Cancel = true;
				WindowState = FormWindowState.Minimized;
				Hide();//Mono не вызывает ClientSizeChanged при сворачивании
			}
		}

		//закрытие формы
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			SaveSettings();
		}

		//изменение размеров клиентской области формы, сворачивание в трэй
		private void MainForm_ClientSizeChanged(object sender, EventArgs e)
		{
			// Minimising hides the window and removes it from the taskbar, leaving only the tray
			// icon, whose picture is refreshed here.
			Form _sender = (Form)sender;
			if (_sender.WindowState == FormWindowState.Minimized)
			{
				_sender.ShowInTaskbar = false;
				_sender.Hide();
				ShowGPS_StatusNotifyIcon();
				showedMessage = false;
			}
		}

		//щелчок по иконке в трэе
		private void notifyIcon_TrayIcon_DoubleClick(object sender, EventArgs e)
		{
			Show();
			WindowState = FormWindowState.Normal;
			ShowInTaskbar = true;
			// Switching TopMost on and then off brings the restored window to the front without
			// leaving it permanently on top.
			TopMost = true;
			TopMost = false;
			showedMessage = false;
		}

		//щелчок по пункту выпадающего меню
		private void ContextMenuStrip_CloseItemClicked(object sender, EventArgs e)
		{
			closeMainForm = true;
		}

//СОБЫТИЯ, ОТНОСЯЩИЕСЯ К СОЕДИНЕНИЯМ

		//добавление (или обновление) перечня COM-портов в выпадающий список COM_PortsList
		private void comboBox_COM_PortsList_Click(object sender, EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			string[] COM_PortsNames = comm.GetPortNames();
			cb.Items.Clear();
			cb.Items.AddRange(COM_PortsNames);
		}

		//выбор значения из выпадающего списка COM_PortsList
		private void comboBox_COM_PortsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			COM_Port = cb.Text;
			comm.TryToReconnect(COM_Port);
		}

		//нажатие на "Подключиться"/"Отключиться"
		private void button_Connect_Click(object sender, EventArgs e)
		{
			comm.currCOM_Port = COM_Port;
			comm.ReActivateConnection();
		}

//КНОПКА СИНХРОНИЗАЦИИ

		//нажатие на кнопку "Синхронизировать сейчас"
		private void button_SynhronizeNow_Click(object sender, EventArgs e)
		{
			Sinhronize();
		}

		//синхронизация по тику таймера
		void SinhronizeByTimer(object sender, EventArgs e)
		{
			Sinhronize();
		}

		//синхронизация
		private void Sinhronize()
		{
			//запрос на синхронизацию
			comm.sinhrFromGPS = true;
			ShowGPS_Status();
		}

		SettingsForm settingsForm = null;
		private void ShowSettingsForm(object sender, EventArgs e)
		{
			// Only one settings window is kept; while it is open, further requests do nothing. The
			// reference is cleared in FormClosed or if ShowDialog throws.
			if (settingsForm == null)
			{
				settingsForm = new SettingsForm(this);
				settingsForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(settingsForm_FormClosed);
				try
				{
					settingsForm.ShowDialog();
				}
				catch
				{
					settingsForm = null;
					Enabled = true;//Mono выключает окно до исключения в ShowDialog
				}
			}
		}

		void settingsForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			settingsForm = null;
		}

		//выводит информацию о состоянии последовательного порта
		private void ShowCommStatus(string message)
		{
			//надпись на кнопке подключиться/отключиться
			if (comm.connectionState == Comm.commState_Off)
				button_Connect.Text = "Подключить";
			else
				button_Connect.Text = "Отключить";

			//цвет индикатора подключения
			switch (comm.connectionState)
			{
				case Comm.commState_Off:
					connCondition.BackColor = Color.FromArgb(255, 0, 0);
					break;
				case Comm.commState_Connecting:
					connCondition.BackColor = Color.FromArgb(255, 255, 0);
					break;
				case Comm.commState_On:
					connCondition.BackColor = Color.FromArgb(0, 255, 0);
					break;
			}

			ShowMessage(message);
		}

		bool showedMessage = false;

		void notifyIcon_TrayIcon_BalloonTipClicked(object sender, EventArgs e)
		{
			showedMessage = false;
		}

		private void ShowMessage(string message)
		{
			if (message == "")
				return;
			// Only one message is shown at a time. When minimised, the flag stays set until the
			// balloon is clicked or the window is shown or hidden again, which suppresses further
			// balloons until then.
			if (!showedMessage)
			{
				if (WindowState == FormWindowState.Minimized)
				{
					notifyIcon_TrayIcon.BalloonTipText = message;
					notifyIcon_TrayIcon.BalloonTipIcon = ToolTipIcon.Info;
					// The timeout is in milliseconds.
					notifyIcon_TrayIcon.ShowBalloonTip(3000);//милисекунды
					showedMessage = true;
				}
				else
				{
					showedMessage = true;
					MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
					showedMessage = false;
				}
			}
		}

		//выводит информацию о состоянии GPS-модуля
		private void ShowGPS_Status()
		{
			//Control не следит за потоками
			//при помощи метода Invoke вызываем метод ShowGPS_Status для главного потока приложения
			if (textBox_GPS_Status.InvokeRequired)
			{
				Comm.UpdateStatus del = new Comm.UpdateStatus(ShowGPS_Status);
				try
				{
					// Invoke runs this same method again on the UI thread; an exception raised
					// while the form is closing is swallowed.
					textBox_GPS_Status.Invoke(del);//Invoke формы в Mono во время её загрузки вызывает метод в этом же потоке
				}
				catch { }
				return; //Важно! Выходим (текущий поток вызывает у себя метод this.ShowGPS_Status(), а потом умрёт)
			}

			string str = "";
			//Если GPS-модуля не подключен
			if (comm.GPS_State == Comm.GPS_State_Off)
			{
				str += "Нарушена или отсутствует связь с GPS-модулем " + Environment.NewLine + Environment.NewLine;
				textBox_GPS_Status.BackColor = Color.FromArgb(255, 63, 63);//слегка завуалированый красный
			}
			//Если синхронизация не выполнена или устарела
			else if (comm.GPS_State == Comm.GPS_State_NoSinchr)
			{
				str += "GPS-модуль не синхронизирован" + Environment.NewLine + Environment.NewLine;
				textBox_GPS_Status.BackColor = Color.FromArgb(255, 255, 0);// жёлтый
			}
			//Если синхронизация выполнена
			else if (comm.GPS_State == Comm.GPS_State_HaveSinchr)
			{
				//получить текущие системные время и дату
				SNTP_ServerClient.Interop.SystemTime SIT = new SNTP_ServerClient.Interop.SystemTime();
				SNTP_ServerClient.Interop.Functions.GetLocalTime(ref SIT);
				string str_t = SIT.Hour.ToString() + ":";
				if (SIT.Minute < 10)
					str_t += "0";
				str_t += SIT.Minute.ToString() + ":";
				if (SIT.Second < 10)
					str_t += "0";
				str_t += SIT.Second.ToString() + "\t";
				str_t += SIT.Day.ToString() + ":";
				if (SIT.Month < 10)
					str_t += "0";
				str_t += SIT.Month.ToString() + ":";
				str_t += SIT.Year.ToString() + Environment.NewLine;
				str += "GPS-модуль синхронизирован" + Environment.NewLine + Environment.NewLine
					+ "Bремя и дата:\t" + str_t;
				textBox_GPS_Status.BackColor = Color.FromArgb(63, 255, 63);// зелёный
			}

			if (comm.sinhrFromGPS)
				str += "Запрос синхронизации от GPS-модуля" + Environment.NewLine;
			textBox_GPS_Status.Text = str;
		}

		Icon iconNoComm;
		Icon iconNoSinhr;
		Icon iconSinhr;
		//выводит информацию о состоянии GPS-модуля, когда окно свёрнуто в трэй
		private void ShowGPS_StatusNotifyIcon()
		{
			if (comm.GPS_State == Comm.GPS_State_Off)
				notifyIcon_TrayIcon.Icon = iconNoComm;
			else if (comm.GPS_State == Comm.GPS_State_NoSinchr)
				notifyIcon_TrayIcon.Icon = iconNoSinhr;
			else if (comm.GPS_State == Comm.GPS_State_HaveSinchr)
				notifyIcon_TrayIcon.Icon = iconSinhr;
		}

		//добавляет событие к тексту лога
		void AddToLog(string message)
		{
			//Control не следит за потоками
			if (richTextBox_Log.InvokeRequired)
			{
				try
				{
					richTextBox_Log.Invoke((Comm.UpdateStatusWithMessage)AddToLog, new object[] { message });//как в ShowGPS_Status
				}
				catch { }//форма закрывается
				return; //Важно! Выходим (текущий поток вызывает у себя метод this.AddToLog(), а потом умрёт)
			}

			//получить текущие системные время и дату
			SNTP_ServerClient.Interop.SystemTime SIT = new SNTP_ServerClient.Interop.SystemTime();
			SNTP_ServerClient.Interop.Functions.GetLocalTime(ref SIT);
			string str_t = SIT.Hour.ToString() + ":";
			if (SIT.Minute < 10)
				str_t += "0";
			str_t += SIT.Minute.ToString() + ":";
			if (SIT.Second < 10)
				str_t += "0";
			str_t += SIT.Second.ToString() + "\t";

			//если текст лога больше 100 строк - очистить его
			if (richTextBox_Log.Lines.Length > 100)
				richTextBox_Log.Clear();
			richTextBox_Log.SelectionStart = richTextBox_Log.Text.Length;
			richTextBox_Log.SelectedText = str_t + message + Environment.NewLine;
			richTextBox_Log.ScrollToCaret();//скрол вниз

			if (logToFile)
			{
				// Each day's log goes to <folder>\YYYY_MM\YYYY_MM_DD.log, the folder being the
				// program's with logToPrgDir and logDir otherwise, with month and day
				// zero-padded so names sort in date order; for example, on 5 March 2024 the file
				// is 2024_03\2024_03_05.log.
				string dir = (logToPrgDir ? Application.StartupPath : logDir) + "\\" + DateTime.Now.Year + "_";
				if (DateTime.Now.Month < 10)
					dir += "0";
				dir += DateTime.Now.Month;
				if (!Directory.Exists(dir))
					Directory.CreateDirectory(dir);
				string fileName = dir + "\\" + DateTime.Now.Year + "_";
				if (DateTime.Now.Month < 10)
					fileName += "0";
				fileName += DateTime.Now.Month + "_";
				if (DateTime.Now.Day < 10)
					fileName += "0";
				fileName += DateTime.Now.Day + ".log";
				using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
				{
					// OpenOrCreate does not truncate, so moving to the end makes each write an
					// append; starting at 0 would overwrite the oldest lines of an existing file.
					fs.Position = fs.Length;//чтобы производить дозапись
					StreamWriter sw = new StreamWriter(fs, Encoding.Default);
					sw.WriteLine(str_t + message);
					sw.Close();
					fs.Close();
				}
			}
		}

		//сохраняет пользовательские установки программы
		private void SaveSettings()
		{
			string fileName = Application.StartupPath + "\\" + setFile;
			// OpenOrCreate does not truncate either, so if the new text is shorter than the old
			// file, the old trailing bytes stay after the last written line.
			using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
			{
				StreamWriter sw = new StreamWriter(fs);
				sw.WriteLine(COM_Port);
				sw.WriteLine(sinhrPeriod.ToString());
				sw.WriteLine(synhronizeOnStart.ToString());
				sw.WriteLine(logToFile.ToString());
				sw.WriteLine(logToPrgDir.ToString());
				sw.WriteLine(logDir);
				sw.Close();
			}
		}
		//загружает пользовательские установки программы, указанные ранее
		private void LoadSettings()
		{
			string fileName = Application.StartupPath + "\\" + setFile;
			try
			{
				// The read order must match the write order in SaveSettings: port, period,
				// sync-on-start, log-to-file, log-to-program-dir, log dir. If any line is missing
				// or unparsable, the catch replaces every setting with defaults and overwrites the
				// file.
				using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				{
					StreamReader sr = new StreamReader(fs);
					COM_Port = sr.ReadLine();
					// Going through decimal lets the line hold a fractional number; the cast to
					// uint then truncates it, and the setter clamps the result into 15..86400.
					sinhrPeriod = (uint)Convert.ToDecimal(sr.ReadLine());
					synhronizeOnStart = Convert.ToBoolean(sr.ReadLine());
					logToFile = Convert.ToBoolean(sr.ReadLine());
					logToPrgDir = Convert.ToBoolean(sr.ReadLine());
					logDir = sr.ReadLine();
					sr.Close();
				}
			}
			catch
			{
				COM_Port = "COM1";
				sinhrPeriod = 1800;
				synhronizeOnStart = true;
				logToFile = false;
				logToPrgDir = true;
				logDir = "";
				SaveSettings();//сохранить дефолт
			}
			// The timer is started here, after loading, so its interval is the loaded period. A
			// period equal to the field's 1800 skips the setter's restart, so this call is still
			// needed.
			RestartSinhrTimer();

			// The saved port is added as the only item so the combo box can show it before the
			// user opens the list and triggers a rescan of ports.
			comboBox_COM_PortsList.Items.Add(COM_Port);
			comboBox_COM_PortsList.Text = COM_Port;

			//ключ реестра
			string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run\";

			RegistryKey RK_HKLM_Run = null;
			try
			{
				RK_HKLM_Run = Registry.LocalMachine.OpenSubKey(keyName);//только чтение: доступно и без прав администратора
			}
			catch
			{
			}
			// If OpenSubKey fails or returns null, CreateSubKey creates and opens the key; should
			// that fail too, RK_HKLM_Run stays null and the try below swallows the resulting
			// exception.
			if (RK_HKLM_Run == null)
			{
				try
				{
					RK_HKLM_Run = Registry.LocalMachine.CreateSubKey(keyName);
				}
				catch
				{
					ShowMessage("Недостаточно прав для доступа к реестру");
				}
			}
			try
			{
				//если программа запущена и если установлена галка "Запускаться при старте Windows"
				if (RK_HKLM_Run.GetValue(Text) != null)
				{
					WindowState = FormWindowState.Minimized;//скрывать ли окно программы при её запуске
					BeginInvoke(new MethodInvoker(Hide));//в трэй после показа окна, и в Mono
					comm.currCOM_Port = COM_Port;
					comm.ReActivateConnection();
				}
				RK_HKLM_Run.Close();
			}
			catch
			{
			}

			//синхронизировать время при запуске программы
			if (synhronizeOnStart)
			{
				comm.currCOM_Port = COM_Port;
				if (comm.connectionState == Comm.commState_Off)//при автозапуске порт уже подключен
					comm.ReActivateConnection();
				Sinhronize();
			}
		}
	}
}
