using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

using SNTP_ServerClient;
using SNTP_ServerClient.Interop;

namespace ProjectNameSpace
{
	//запуск тестов из каталога программы
	static class TestRunner
	{
		[STAThread]
		static int Main(string[] args)
		{
			string[] options = { typeof(TestRunner).Assembly.Location, "-nologo", "-noresult", "-domain=None", "-nothread" };
			return NUnit.ConsoleRunner.Runner.Main(options.Concat(args).ToArray());
		}
	}

	//основа тестов: формы программы, ответы на модальные окна, заглушка GPS-модуля
	public class UiTest
	{
		protected static readonly string dir = Application.StartupPath;
		protected static readonly string iniFile = Path.Combine(dir, "Settings.ini");
		protected const string runKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run\";
		protected const string title = "GPS SNTP Server";
		//Settings.ini: COM1, без синхронизации при старте и без журнала в файл
		protected static readonly string[] noSync = { "COM1", "1800", "False", "False", "True", "" };

		//тексты закрытых окон сообщений и типы открытых модальных окон
		protected readonly List<string> boxes = new List<string>();
		protected readonly List<Type> dialogs = new List<Type>();
		//ответы на следующие модальные окна, по порядку
		protected readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		private readonly List<Form> seen = new List<Form>();
		private readonly List<MainForm> opened = new List<MainForm>();
		private readonly List<Process> processes = new List<Process>();
		private System.Windows.Forms.Timer timer;

		[SetUp]
		public void SetUpUi()
		{
			ClearRegistry();
			timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += AnswerDialogs;
			timer.Start();
		}

		[TearDown]
		public void TearDownUi()
		{
			foreach (MainForm f in opened)
			{
				Release(f);
				if (!f.IsDisposed)
					f.closeMainForm = true;
			}
			foreach (Process p in processes)
			{
				Process.Start("kill", p.Id.ToString()).WaitForExit();
				p.WaitForExit();
			}
			timer.Dispose();
			foreach (System.Collections.IList list in new System.Collections.IList[] { boxes, dialogs, seen, opened, processes })
				list.Clear();
			answers.Clear();
			SetClock(DateTime.UtcNow);
			ClearRegistry();
		}

		//порт и сокет формы освобождаются до её закрытия: следующая форма откроет тот же порт и займёт порт 123
		private static void Release(MainForm f)
		{
			Comm comm = Get<Comm>(f, "comm");
			if (comm.connectionState != Comm.commState_Off)
				comm.ReActivateConnection();
			UdpClient udp = Get<UdpClient>(Get<SNTPServer>(f, "sntpServer"), "udpClient");
			if (udp != null)
				udp.Close();
		}

		private void AnswerDialogs(object sender, EventArgs e)
		{
			List<Form> forms = new List<Form>();
			foreach (Form f in Application.OpenForms)
				forms.Add(f);
			foreach (Form f in forms)
			{
				if (!f.Visible || seen.Contains(f))
					continue;
				FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null)
				{
					seen.Add(f);
					boxes.Add((string)text.GetValue(f));
					f.Close();
				}
				else if (f.Modal)
				{
					seen.Add(f);
					dialogs.Add(f.GetType());
					//ответ вне Tick: таймер Mono не срабатывает, пока выполняется его Tick
					if (answers.Count > 0)
					{
						Action<Form> answer = answers.Dequeue();
						Form dialog = f;
						f.BeginInvoke(new MethodInvoker(() => answer(dialog)));
					}
				}
			}
		}

		//MainForm, как её создаёт Program.Main, с Settings.ini из строк (null - без файла)
		protected MainForm Open(params string[] settings)
		{
			if (settings == null)
				File.Delete(iniFile);
			else
				File.WriteAllLines(iniFile, settings);
			MainForm f = new MainForm();
			opened.Add(f);
			f.Show();
			Application.DoEvents();
			return f;
		}

		//Program.Main, как при запуске программы: step по таймеру, пока не вернёт true, затем выход из трэя
		protected void RunProgram(Func<MainForm, bool> step)
		{
			System.Windows.Forms.Timer steps = new System.Windows.Forms.Timer();
			steps.Interval = 200;
			Stopwatch watch = Stopwatch.StartNew();
			steps.Tick += delegate
			{
				MainForm f = (MainForm)Application.OpenForms[0];
				if (step(f) || watch.ElapsedMilliseconds > 15000)
				{
					steps.Stop();
					Release(f);
					f.closeMainForm = true;
				}
			};
			steps.Start();
			Call(typeof(MainForm).Assembly.GetType("ProjectNameSpace.Program"), "Main");
		}

		//ответ на окно пароля
		protected static Action<Form> Password(string password)
		{
			return form =>
			{
				Get<TextBox>(form, "textBox_Password").Text = password;
				Get<Button>(form, "button_Accept").PerformClick();
			};
		}

		//заглушка GPS-модуля из stubs/ или другой процесс, нужный тесту; ready - он готов
		protected void Start(string file, string args, Func<bool> ready)
		{
			processes.Add(Process.Start(file, args));
			Assert.IsTrue(WaitFor(ready), file + " " + args);
		}

		protected static string StubsDir
		{
			get { return Path.GetFullPath(Path.Combine(dir, "../../stubs")); }
		}

		protected static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.ElapsedMilliseconds > milliseconds)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		protected static T Get<T>(object o, string name)
		{
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
			for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, flags);
				if (field != null)
					return (T)field.GetValue(o is Type ? null : o);
			}
			throw new MissingFieldException(name);
		}

		protected static object Call(object o, string name, params object[] args)
		{
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
			Type type = o as Type ?? o.GetType();
			MethodInfo method = null;
			for (Type t = type; method == null; t = t.BaseType)
				method = t.GetMethod(name, flags);
			return method.Invoke(o is Type ? null : o, args);
		}

		//часы заглушки kernel32 (UTC)
		protected static void SetClock(DateTime utc)
		{
			SystemTime st = SystemTime.FromDateTime(utc);
			Functions.SetSystemTime(ref st);
		}

		//насколько часы заглушки kernel32 идут впереди часов машины, в секундах
		protected static double ClockOffset()
		{
			SystemTime st = new SystemTime();
			Functions.GetSystemTime(ref st);
			DateTime clock = new DateTime(st.Year, st.Month, st.Day, st.Hour, st.Minute, st.Second, st.Milliseconds, DateTimeKind.Utc);
			return (clock - DateTime.UtcNow).TotalSeconds;
		}

		//ни автозапуска, ни сменённого пароля
		private static void ClearRegistry()
		{
			foreach (string[] value in new[] { new[] { runKey, title }, new[] { @"SOFTWARE\" + title + @"\", "password" } })
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(value[0], true);
				if (key != null && key.GetValue(value[1]) != null)
					key.DeleteValue(value[1]);
			}
		}
	}
}
