/*
 * Tests the main form's dialogs through the queue of answers: the password gate, the settings
 * form, the password change, the tray menu and closing, the sync timer, and the reporting of
 * unhandled exceptions.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

using SNTP_ServerClient;

namespace ProjectNameSpace
{
	[TestFixture]
	public class FormsTests : UiTest
	{
		[Test]
		public void Settings_OpenBehindPasswordAndApply()
		{
			MainForm f = Open(noSync);
			//неверный пароль: сообщение, настройки не открываются
			answers.Enqueue(Password("54321"));
			Get<Button>(f, "button_Settings").PerformClick();
			Assert.AreEqual("Неверный пароль", boxes[0]);
			CollectionAssert.AreEqual(new[] { typeof(PasswordForm) }, dialogs);

			//верный пароль открывает их, и окно программы после отказа не заблокировано
			answers.Enqueue(Password("12345"));
			answers.Enqueue(s =>
			{
				Get<TextBox>(s, "textBoxSinhrPeriod").Text = "600";
				Get<CheckBox>(s, "checkBox_SynhronizeOnStart").Checked = true;
				Get<CheckBox>(s, "checkBox_LogToFile").Checked = true;
				Get<CheckBox>(s, "checkBox_AutoStart").Checked = true;
				Call(Get<TextBox>(s, "textBoxSinhrPeriod"), "ProcessDialogKey", Keys.Enter);//Enter - "Применить и сохранить"
			});
			Get<Button>(f, "button_Settings").PerformClick();
			Assert.AreEqual(600, f.sinhrPeriod);
			Assert.IsTrue(f.synhronizeOnStart);
			Assert.IsTrue(f.logToFile);
			// Checking autostart writes a Run value named after the title.
			Assert.IsNotNull(Registry.LocalMachine.OpenSubKey(runKey).GetValue(title));

			//"Отмена" ничего не передаёт
			answers.Enqueue(Password("12345"));
			answers.Enqueue(s =>
			{
				Get<TextBox>(s, "textBoxSinhrPeriod").Text = "900";
				Get<Button>(s, "button_Cansel").PerformClick();
			});
			Get<Button>(f, "button_Settings").PerformClick();
			// The period stays 600, because editing it to 900 and then pressing Cancel must not
			// reach the form.
			Assert.AreEqual(600, f.sinhrPeriod);
		}

		[Test]
		public void ChangePassword_RefusesWrongOldOrMismatchAndKeepsRightChange()
		{
			MainForm f = Open(noSync);
			answers.Enqueue(Password("12345"));
			// The settings form opens the change dialog and then cancels. The change dialog tries
			// a wrong old password, then a mismatched confirmation, then a correct change, and
			// each attempt leaves one message in that order.
			answers.Enqueue(s =>
			{
				Get<Button>(s, "button_ChangePassword").PerformClick();
				Get<Button>(s, "button_Cansel").PerformClick();
			});
			answers.Enqueue(c =>
			{
				Get<TextBox>(c, "textBox_OldPassword").Text = "11111";
				Get<TextBox>(c, "textBox_NewPassword").Text = "новый";
				Get<TextBox>(c, "textBox_ControlPassword").Text = "новый";
				Get<Button>(c, "button_Accept").PerformClick();
				Get<TextBox>(c, "textBox_OldPassword").Text = "12345";
				Get<TextBox>(c, "textBox_ControlPassword").Text = "другой";
				Get<Button>(c, "button_Accept").PerformClick();
				Get<TextBox>(c, "textBox_ControlPassword").Text = "новый";
				Get<Button>(c, "button_Accept").PerformClick();
			});
			Get<Button>(f, "button_Settings").PerformClick();
			CollectionAssert.AreEqual(new[] { "Неверный старый пароль", "Введенный новый пароль не совпадает с подтвержденным",
				"Пароль изменен успешно" }, boxes);
			// The new password is stored in the registry under the title's key.
			Assert.AreEqual("новый", Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + title + @"\").GetValue("password"));
		}

		[Test]
		public void Tray_CloseHidesRestoreAndExitSaves()
		{
			MainForm f = Open(noSync);
			// The ini file is deleted so that the file checked at the end can only have been
			// written by Exit.
			File.Delete(iniFile);
			ToolStripItemCollection menu = Get<NotifyIcon>(f, "notifyIcon_TrayIcon").ContextMenuStrip.Items;

			//завершение работы Windows не отменяется
			FormClosingEventArgs shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
			// The handler is called directly with a shutdown reason, which must not cancel the
			// close.
			Call(f, "MainForm_FormClosing", f, shutdown);
			Assert.IsFalse(shutdown.Cancel);

			// A user close hides the form to the tray and does not dispose it.
			f.Close();
			Application.DoEvents();
			Assert.IsFalse(f.Visible);
			Assert.IsFalse(f.IsDisposed);

			// Tray menu order: restore, settings, exit.
			menu[0].PerformClick();
			Assert.IsTrue(f.Visible);
			Assert.AreEqual(FormWindowState.Normal, f.WindowState);

			answers.Enqueue(Password("12345"));
			answers.Enqueue(s => Get<Button>(s, "button_Cansel").PerformClick());
			menu[1].PerformClick();
			CollectionAssert.AreEqual(new[] { typeof(PasswordForm), typeof(SettingsForm) }, dialogs);

			menu[2].PerformClick();
			Assert.IsTrue(f.IsDisposed);
			// COM1 comes from noSync.
			Assert.AreEqual("COM1", File.ReadAllLines(iniFile)[0]);
		}

		[Test]
		public void SyncTimer_TickRequestsSyncAndPeriodIsClamped()
		{
			MainForm f = Open(noSync);
			// Looked up on the type, so the timer is a static field.
			Timer timer = Get<Timer>(typeof(MainForm), "sinhrTimer");
			Assert.IsTrue(timer.Enabled);
			// Fires a tick without waiting out the period.
			Call(timer, "OnTick", EventArgs.Empty);
			Assert.IsTrue(Get<Comm>(f, "comm").sinhrFromGPS);
			StringAssert.Contains("Запрос синхронизации", Get<TextBox>(f, "textBox_GPS_Status").Text);

			// The period in seconds becomes the interval in milliseconds, clamped: 5 gives 15000,
			// the lower bound, and 100000 gives 86400000, which is one day.
			f.sinhrPeriod = 5;
			Assert.AreEqual(15000, timer.Interval);
			f.sinhrPeriod = 100000;
			Assert.AreEqual(86400000, timer.Interval);
		}

		[Test]
		public void UnhandledException_IsShownAndAppendedToErrorsLog()
		{
			string errorsLog = Path.Combine(dir, "errors.log");
			File.Delete(errorsLog);
			File.WriteAllLines(iniFile, noSync);
			//исключение в обработчике сообщения окна (отрисовка); после окна с ним программа закрывается
			bool thrown = false;
			RunProgram(f =>
			{
				if (!thrown)
				{
					thrown = true;
					// Paint throws once. The step runs until a message box with that text has been
					// seen.
					f.Paint += delegate { throw new InvalidOperationException("проверка журнала ошибок"); };
					f.Invalidate();
				}
				return boxes.Contains("проверка журнала ошибок");
			});
			// The exception text is also appended to errors.log in the program directory.
			StringAssert.Contains("проверка журнала ошибок", File.ReadAllText(errorsLog));
		}
	}
}
