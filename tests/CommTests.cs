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
			Start(StubsDir + "/gps_module", "-o 3600 " + port, () => File.Exists(port));
			MainForm f = Open("COM1", "1800", "False", "False", "True", "");
			ComboBox list = Get<ComboBox>(f, "comboBox_COM_PortsList");
			Button connect = Get<Button>(f, "button_Connect");
			TextBox status = Get<TextBox>(f, "textBox_GPS_Status");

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
			Assert.IsTrue(WaitFor(() => !status.Text.Contains("Запрос синхронизации")));
			Assert.AreEqual(3600.066, ClockOffset(), 0.5);
			StringAssert.Contains("Время синхронизировано с GPS-модулем", Get<RichTextBox>(f, "richTextBox_Log").Text);

			connect.PerformClick();
			Assert.AreEqual("Подключить", connect.Text);
			StringAssert.StartsWith("Нарушена или отсутствует связь", status.Text);
		}

		[Test]
		public void BadChecksumOrStatusV_DoNotSetClock()
		{
			//сообщение со статусом A, но с неверной контрольной суммой
			string feeder = Path.Combine(Path.GetTempPath(), "bad_checksum.sh");
			File.WriteAllText(feeder, "while :; do printf '$GPRMC,120000.00,A,5545.2000,N,03737.1000,E,0.0,0.0,010125,,,A*00\\r\\n'; sleep 1; done\n");
			Start("socat", "pty,raw,echo=0,link=/dev/ttyUSB8 EXEC:\"sh " + feeder + "\"", () => File.Exists("/dev/ttyUSB8"));
			Start(StubsDir + "/gps_module", "-V " + port, () => File.Exists(port));
			MainForm f = Open("/dev/ttyUSB8", "1800", "True", "False", "True", "");
			Comm comm = Get<Comm>(f, "comm");
			Assert.AreEqual(Comm.commState_On, comm.connectionState);
			WaitFor(() => false, 2500);
			Assert.AreEqual(Comm.GPS_State_Off, comm.GPS_State);

			//выбор в списке переносит соединение на модуль без синхронизации (статус V)
			Get<ComboBox>(f, "comboBox_COM_PortsList").Items.Add(port);
			Get<ComboBox>(f, "comboBox_COM_PortsList").SelectedItem = port;
			Assert.IsTrue(WaitFor(() => Get<TextBox>(f, "textBox_GPS_Status").Text.StartsWith("GPS-модуль не синхронизирован")));
			Assert.IsTrue(comm.sinhrFromGPS);
			Assert.AreEqual(0, ClockOffset(), 0.5);
		}

		[Test]
		public void PortThatCannotBeOpened_IsReported()
		{
			MainForm f = Open("/dev/ttyUSB_none", "1800", "False", "False", "True", "");
			Get<Button>(f, "button_Connect").PerformClick();
			StringAssert.Contains("/dev/ttyUSB_none", boxes[0]);
			Assert.AreEqual(Comm.commState_Off, Get<Comm>(f, "comm").connectionState);
			Assert.AreEqual(Color.FromArgb(255, 0, 0), Get<TextBox>(f, "connCondition").BackColor);
		}

		[Test]
		public void Autostart_WithSyncOnStart_StartsMinimisedConnectedAndSyncs()
		{
			Start(StubsDir + "/gps_module", "-o -7200 " + port, () => File.Exists(port));
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(runKey).SetValue(title, "GPS_SNTP_Server.exe");
			MainForm f = Open(port, "1800", "True", "False", "True", "");
			Assert.IsTrue(WaitFor(() => !f.Visible));
			Assert.AreEqual(Comm.commState_On, Get<Comm>(f, "comm").connectionState);
			Assert.IsTrue(WaitFor(() => !Get<Comm>(f, "comm").sinhrFromGPS));
			Assert.AreEqual(-7199.934, ClockOffset(), 0.5);
		}
	}
}
