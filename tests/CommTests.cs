/*
 * UI tests of the GPS link. A stub module or a socat pseudo-terminal feeds RMC lines, and the
 * tests drive the main form's port list, connect and sync buttons. They then check the status
 * texts, the tray icon and how far the stub clock was moved.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

using SNTP_ServerClient;

namespace ProjectNameSpace
{
	[TestFixture]
	public class CommTests : UiTest
	{
		private const string port = "/dev/ttyUSB9";

		[Test]
		public void PortListConnectAndSyncNow_SetClockFromModule()
		{
			// The stub is ready once its port path exists.
			Start(StubsDir + "/gps_module", "-o 3600 " + port, () => File.Exists(port));
			MainForm f = Open(noSync);
			ComboBox list = Get<ComboBox>(f, "comboBox_COM_PortsList");
			Button connect = Get<Button>(f, "button_Connect");
			TextBox status = Get<TextBox>(f, "textBox_GPS_Status");

			// The list's click handler runs before the stub's port is selected, as it would when a
			// user opens the list.
			Call(list, "OnClick", System.EventArgs.Empty);
			list.SelectedItem = port;
			Assert.AreEqual(port, f.COM_Port);
			connect.PerformClick();
			Assert.AreEqual("Отключить", connect.Text);
			Assert.AreEqual(Color.FromArgb(0, 255, 0), Get<TextBox>(f, "connCondition").BackColor);
			Assert.IsTrue(WaitFor(() => status.Text.StartsWith("GPS-модуль синхронизирован")), status.Text);
			Assert.AreSame(Get<Icon>(f, "iconSinhr"), Get<NotifyIcon>(f, "notifyIcon_TrayIcon").Icon);

			Get<Button>(f, "button_SynhronizeNow").PerformClick();
			StringAssert.Contains("Запрос синхронизации", status.Text);
			// The request text goes away once SetClock has run and raised the GPS status event.
			Assert.IsTrue(WaitFor(() => !status.Text.Contains("Запрос синхронизации")));
			Assert.AreEqual(3600.066, ClockOffset(), 0.5);
			StringAssert.Contains("Время синхронизировано с GPS-модулем", Get<RichTextBox>(f, "richTextBox_Log").Text);

			// Disconnecting sets GPS_State to Off, which the form shows as a lost link.
			connect.PerformClick();
			Assert.AreEqual("Подключить", connect.Text);
			StringAssert.StartsWith("Нарушена или отсутствует связь", status.Text);
		}

		[Test]
		public void StatusVOrBadChecksum_DoNotSetClock()
		{
			//модуль без синхронизации шлёт сообщения без перерыва: первое приходит ещё во время загрузки формы
			StartFeeder("/dev/ttyUSB7", "V,5545.2000,N,03737.1000,E,0.0,0.0,010125,,,A*4F", ":");
			//статус A, но неверная контрольная сумма
			StartFeeder("/dev/ttyUSB8", "A,5545.2000,N,03737.1000,E,0.0,0.0,010125,,,A*00", "sleep 1");
			// The first line picks the status V feeder, and the third enables sync on start, so a
			// request is pending from start-up.
			File.WriteAllLines(iniFile, new[] { "/dev/ttyUSB7", "1800", "True", "False", "True", "" });
			string shown = null;
			// Keeps the last status text seen, so it can be asserted after the program has exited.
			RunProgram(program => (shown = Get<TextBox>(program, "textBox_GPS_Status").Text).StartsWith("GPS-модуль не синхронизирован"));
			StringAssert.StartsWith("GPS-модуль не синхронизирован", shown);

			MainForm f = Open("/dev/ttyUSB7", "1800", "True", "False", "True", "");
			Comm comm = Get<Comm>(f, "comm");
			TextBox status = Get<TextBox>(f, "textBox_GPS_Status");
			Assert.IsTrue(WaitFor(() => status.Text.StartsWith("GPS-модуль не синхронизирован")), status.Text);

			//выбор в списке переносит открытое соединение на другой порт
			ComboBox list = Get<ComboBox>(f, "comboBox_COM_PortsList");
			// Choosing a port in the list moves the open connection.
			list.Items.Add("/dev/ttyUSB8");
			list.SelectedItem = "/dev/ttyUSB8";
			Assert.AreEqual(Comm.commState_On, comm.connectionState);
			// Pumps messages for 2.5 s. Lines with a bad checksum change no state, so the Off set
			// by the reconnect stays.
			WaitFor(() => false, 2500);
			StringAssert.StartsWith("Нарушена или отсутствует связь", status.Text);
			// The request is still pending because no valid A sentence arrived.
			Assert.IsTrue(comm.sinhrFromGPS);
			Assert.AreEqual(0, ClockOffset(), 0.5);
		}

		//порт link, в который без конца пишется одно сообщение RMC, после каждого - команда pause
		private void StartFeeder(string link, string sentenceEnd, string pause)
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(link) + ".sh");
			// Prints the same sentence with CRLF and then runs pause. ":" does nothing, so the
			// stream never stops.
			File.WriteAllText(file, "while :; do printf '$GPRMC,120000.00," + sentenceEnd + "\\r\\n'; " + pause + "; done\n");
			// socat creates a pty whose link is the given path.
			Start("socat", "pty,raw,echo=0,link=" + link + " EXEC:\"sh " + file + "\"", () => File.Exists(link));
		}

		[Test]
		public void Autostart_WithSyncOnStart_StartsMinimisedConnectedAndSyncs()
		{
			Start(StubsDir + "/gps_module", "-o -7200 " + port, () => File.Exists(port));
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(runKey).SetValue(title, "GPS_SNTP_Server.exe");
			File.WriteAllLines(iniFile, new[] { port, "1800", "True", "False", "True", "" });
			bool hidden = false, connected = false;
			RunProgram(f =>
			{
				Comm comm = Get<Comm>(f, "comm");
				hidden |= !f.Visible;
				connected |= comm.connectionState == Comm.commState_On;
				// The flags build up across ticks. The step ends once the window was hidden, the
				// port connected and the start-up request served.
				return hidden && connected && !comm.sinhrFromGPS;
			});
			Assert.IsTrue(hidden, "окно не свёрнуто в трэй");
			Assert.IsTrue(connected, "порт не подключен");
			Assert.AreEqual(-7199.934, ClockOffset(), 0.5);
		}
	}
}
