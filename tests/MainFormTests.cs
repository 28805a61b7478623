/*
 * Tests how start-up reads, writes and replaces Settings.ini, where the sync log file goes, and
 * the trimming of the on-screen log.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace ProjectNameSpace
{
	[TestFixture]
	public class MainFormTests : UiTest
	{
		[Test]
		public void Start_WritesDefaultSettingsOrReadsThem()
		{
			//без Settings.ini: значения по умолчанию записываются, синхронизация при старте подключает COM1
			MainForm f = Open(null);
			// The defaults are six lines, and the last one is the program directory.
			Assert.AreEqual(new[] { "COM1", "1800", "True", "False", "True", dir }, File.ReadAllLines(iniFile));
			Assert.AreEqual(title, f.Text);
			Assert.AreEqual(3, Get<NotifyIcon>(f, "notifyIcon_TrayIcon").ContextMenuStrip.Items.Count);
			//порт, который не открывается: окно ошибки с его именем, индикатор красный
			StringAssert.Contains("COM1", boxes[0]);
			Assert.AreEqual("Подключить", Get<Button>(f, "button_Connect").Text);
			Assert.AreEqual(Color.FromArgb(255, 0, 0), Get<TextBox>(f, "connCondition").BackColor);
			StringAssert.StartsWith("Нарушена или отсутствует связь", Get<TextBox>(f, "textBox_GPS_Status").Text);

			//файл есть: шесть строк читаются
			f = Open("/dev/ttyUSB7", "60", "False", "True", "False", "/tmp");
			Assert.AreEqual("/dev/ttyUSB7", Get<ComboBox>(f, "comboBox_COM_PortsList").Text);
			Assert.AreEqual(60, f.sinhrPeriod);
			Assert.IsFalse(f.synhronizeOnStart);
			Assert.IsTrue(f.logToFile);
			Assert.IsFalse(f.logToPrgDir);
			Assert.AreEqual("/tmp", f.logDir);

			//нечитаемый файл заменяется значениями по умолчанию
			f = Open("COM2", "не число");
			Assert.AreEqual("COM1", File.ReadAllLines(iniFile)[0]);
		}

		[Test]
		public void SyncLog_GoesToTheChosenFolderByDay()
		{
			string other = Path.Combine(Path.GetTempPath(), "gps_sntp_log");
			// Relative log path: a folder for the month and one file per day.
			string day = DateTime.Now.ToString("yyyy_MM") + "/" + DateTime.Now.ToString("yyyy_MM_dd") + ".log";
			if (Directory.Exists(other))
				Directory.Delete(other, true);
			Directory.CreateDirectory(other);
			File.Delete(Path.Combine(dir, day));
			// Logging to a file is on, in the program directory.
			MainForm f = Open("COM1", "1800", "False", "True", "True", "");

			//"Другой каталог" с папкой, набранной в поле
			answers.Enqueue(Password("12345"));
			answers.Enqueue(s =>
			{
				Get<RadioButton>(s, "radioButton_LogToAnotherDir").Checked = true;
				Get<TextBox>(s, "textBox_LogDir").Text = other;
				Get<Button>(s, "button_ApplyAndSave").PerformClick();
			});
			Get<Button>(f, "button_Settings").PerformClick();
			// AddToLog is called directly through reflection.
			Call(f, "AddToLog", "в другой каталог");
			StringAssert.Contains("в другой каталог", File.ReadAllText(Path.Combine(other, day)));

			//затем "Каталог программы"
			answers.Enqueue(Password("12345"));
			answers.Enqueue(s =>
			{
				Get<RadioButton>(s, "radioButton_LogToPrgDir").Checked = true;
				Get<Button>(s, "button_ApplyAndSave").PerformClick();
			});
			Get<Button>(f, "button_Settings").PerformClick();
			Call(f, "AddToLog", "в каталог программы");
			StringAssert.Contains("в каталог программы", File.ReadAllText(Path.Combine(dir, day)));
			// After the switch back, the other folder gets no new lines.
			StringAssert.DoesNotContain("в каталог программы", File.ReadAllText(Path.Combine(other, day)));

			//в окне журнал очищается после 100 строк
			for (int i = 0; i < 120; i++)
				Call(f, "AddToLog", "строка " + i);
			// After 120 additions at most 101 lines remain, so the box was cleared at least once
			// along the way.
			Assert.LessOrEqual(Get<RichTextBox>(f, "richTextBox_Log").Lines.Length, 101);
		}
	}
}
