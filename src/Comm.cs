/*
 * Talks to a GPS receiver over a serial port and, when asked, sets the system clock from the time
 * the receiver reports. Connect opens the port and starts a background reader thread that is tied
 * to that port object. Disconnect clears the shared port field, which ends the reader's loop, and
 * closes the port so that a blocked ReadLine fails. The reader passes each line to ParseRMC, which
 * checks the checksum, updates GPS_State and calls SetClock while sinhrFromGPS is set. Listeners
 * learn of state changes through events, and the GPS ones are raised on the reader thread.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Threading;

using ProjectNameSpace.Properties;
using SNTP_ServerClient.Interop;

namespace SNTP_ServerClient
{
	//связь с GPS-модулем по последовательному порту (NMEA 0183, 4800 бод, 8N1)
	public class Comm
	{
		public delegate void UpdateStatus();
		public delegate void UpdateStatusWithMessage(string message);

		//состояние соединения; вызывается в потоке того, кто меняет соединение
		public event UpdateStatusWithMessage UpdateCommStatus;
		public event UpdateStatusWithMessage UpdateLog;
		//состояние GPS-модуля; вызывается из потока чтения порта
		public event UpdateStatus UpdateGPS_Status;

		/// <summary>
		/// Values for connectionState. Connecting lasts only while Connect tries to open the port,
		/// which then ends in On or Off.
		/// </summary>
		public const int commState_Off = 0;
		public const int commState_Connecting = 1;
		public const int commState_On = 2;

		/// <summary>
		/// Off means disconnected or no valid sentence within noDataTimeout. NoSinchr means a valid
		/// RMC line without status A. HaveSinchr means a valid A line whose date and time parsed.
		/// </summary>
		public const int GPS_State_Off = 0;
		public const int GPS_State_NoSinchr = 1;
		public const int GPS_State_HaveSinchr = 2;

		/// <summary>
		/// Only Connect and Disconnect write this, on the caller's thread.
		/// </summary>
		public int connectionState = commState_Off;
		/// <summary>
		/// Volatile because the reader thread writes it while other threads read it.
		/// </summary>
		public volatile int GPS_State = GPS_State_Off;

		/// <summary>
		/// Connect reads the value current at the time of the call, so a name stored while
		/// disconnected is used on the next connect.
		/// </summary>
		public string currCOM_Port = "COM1";
		//запрос синхронизации: следующее верное время модуля устанавливается в системные часы
		public volatile bool sinhrFromGPS = false;

		/// <summary>
		/// The port that the live reader owns, or null when disconnected. Each reader compares its
		/// own port with this field to learn when to stop.
		/// </summary>
		private volatile SerialPort port = null;
		//сколько миллисекунд без верных сообщений означает потерю связи с модулем
		private const int noDataTimeout = 3000;

		public string[] GetPortNames()
		{
			return SerialPort.GetPortNames();
		}

		//выбор порта: открытое соединение переносится на новый порт
		public void TryToReconnect(string COM_Port)
		{
			currCOM_Port = COM_Port;
			// A connection that is not Off is moved: Disconnect stops the old reader and closes
			// the old port before Connect opens the new one.
			if (connectionState != commState_Off)
			{
				Disconnect();
				Connect();
			}
		}

		//подключение, если соединение выключено, иначе отключение
		public void ReActivateConnection()
		{
			if (connectionState == commState_Off)
				Connect();
			else
				Disconnect();
		}

		private void Connect()
		{
			// Listeners hear about the Connecting state before Open is tried.
			connectionState = commState_Connecting;
			RaiseCommStatus("");
			SerialPort newPort = new SerialPort(currCOM_Port, 4800, Parity.None, 8, StopBits.One);
			// ReadLine waits at most one second, so the reader rechecks the port field and the
			// no-data timeout at least that often.
			newPort.ReadTimeout = 1000;
			try
			{
				newPort.Open();
				newPort.DiscardInBuffer();//старые сообщения, накопленные до открытия порта
			}
			catch (Exception e)
			{
				// On failure nothing is stored and no reader starts. The state falls back to Off,
				// and the message carries the port name and the exception text.
				connectionState = commState_Off;
				RaiseCommStatus("Не удалось открыть порт " + currCOM_Port + ": " + e.Message);
				return;
			}
			// This must be assigned before the thread starts, or the reader's first loop check
			// would fail and it would exit at once.
			port = newPort;
			connectionState = commState_On;
			//Mono не вызывает DataReceived, поэтому порт читается в фоновом потоке
			Thread reader = new Thread(Read);
			reader.IsBackground = true;
			reader.Start(newPort);
			RaiseCommStatus("");
		}

		private void Disconnect()
		{
			// The field is cleared before Close. A reader thrown out of ReadLine then finds that
			// it no longer owns the port and skips its own GPS update; Disconnect does that update
			// below.
			SerialPort oldPort = port;
			port = null;
			if (oldPort != null)
				oldPort.Close();
			connectionState = commState_Off;
			SetGPS_State(GPS_State_Off);
			RaiseCommStatus("");
		}

		//чтение сообщений модуля, пока порт открыт
		private void Read(object portObject)
		{
			SerialPort myPort = (SerialPort)portObject;
			int lastValid = Environment.TickCount;
			while (myPort == port)
			{
				string line = null;
				try
				{
					line = myPort.ReadLine();
				}
				catch (TimeoutException)
				{
				}
				catch
				{
					break;//порт закрыт
				}
				// Any valid sentence, with or without status A, resets the no-data timer.
				// Timeouts, bad lines and bad checksums only let it run on. The subtraction
				// survives TickCount wraparound because int arithmetic wraps: lastValid =
				// int.MaxValue-1000 and a current value of int.MinValue+2000 give 3001.
				if (line != null && ParseRMC(line.Trim()))
					lastValid = Environment.TickCount;
				else if (Environment.TickCount - lastValid > noDataTimeout)
					SetGPS_State(GPS_State_Off);
			}
			// After a read error, only a reader that still owns the port marks the module Off.
			if (myPort == port)
				SetGPS_State(GPS_State_Off);
		}

		//разбор сообщения $GPRMC/$GNRMC: время,статус,широта,N/S,долгота,E/W,скорость,курс,дата,...*контрольная сумма
		private bool ParseRMC(string line)
		{
			int star = line.LastIndexOf('*');
			// Only GPS or GNSS RMC lines qualify, and the '*' must be followed by exactly two
			// characters.
			if (!(line.StartsWith("$GPRMC,") || line.StartsWith("$GNRMC,")) || star < 0 || star + 3 != line.Length)
				return false;
			int sum = 0;
			// The checksum is the XOR of every character between '$' and '*', both excluded. It is
			// compared case-insensitively with its two-digit hex form.
			for (int i = 1; i < star; i++)
				sum ^= line[i];
			if (string.Compare(line.Substring(star + 1), sum.ToString("X2"), true) != 0)
				return false;

			// The checksum is cut off before the split, and ten fields are needed to reach the
			// date in field 9.
			string[] fields = line.Substring(0, star).Split(',');
			if (fields.Length < 10)
				return false;
			// Any other status is still a valid sentence: it keeps the link alive and reports no
			// sync, but it never sets the clock.
			if (fields[2] != "A")
			{
				SetGPS_State(GPS_State_NoSinchr);
				return true;
			}
			// Time is hhmmss with an optional fraction, and the date is ddmmyy with the year taken
			// as 2000+yy.
			string t = fields[1], d = fields[9];
			DateTime time;
			try
			{
				time = new DateTime(2000 + int.Parse(d.Substring(4, 2)), int.Parse(d.Substring(2, 2)), int.Parse(d.Substring(0, 2)),
					int.Parse(t.Substring(0, 2)), int.Parse(t.Substring(2, 2)), int.Parse(t.Substring(4, 2)), DateTimeKind.Utc);
				// "0" + ".50" parses as 0.5 s, and with no fraction "0" parses as zero.
				// InvariantCulture keeps the dot as the decimal separator.
				time = time.AddSeconds(double.Parse("0" + t.Substring(6), CultureInfo.InvariantCulture));
			}
			catch
			{
				// A malformed or out-of-range field makes the whole sentence invalid, so it does
				// not reset the no-data timer.
				return false;
			}
			SetGPS_State(GPS_State_HaveSinchr);
			if (sinhrFromGPS)
				SetClock(time);
			return true;
		}

		//установка системных часов (UTC) по времени модуля с поправкой msec_corr
		private void SetClock(DateTime time)
		{
			// The msec_corr correction is added first: a value of 66 moves 12:00:00.000 to
			// 12:00:00.066.
			time = time.AddMilliseconds(Settings.Default.msec_corr);
			SystemTime st = SystemTime.FromDateTime(time);
			// The request is cleared before the call, so a failed SetSystemTime is logged once and
			// is not retried on the next sentence.
			sinhrFromGPS = false;
			if (Functions.SetSystemTime(ref st))
				RaiseLog("Время синхронизировано с GPS-модулем: " + time.ToString("dd.MM.yyyy HH:mm:ss.fff") + " UTC");
			else
				RaiseLog("Не удалось установить системное время: недостаточно прав");
			// This is raised even when GPS_State is unchanged, so listeners can see that the
			// request was served.
			RaiseGPS_Status();
		}

		private void SetGPS_State(int state)
		{
			// Events fire only on a real change, so a stream of identical sentences does not flood
			// listeners.
			if (GPS_State == state)
				return;
			GPS_State = state;
			RaiseGPS_Status();
		}

		private void RaiseGPS_Status()
		{
			if (UpdateGPS_Status != null)
				UpdateGPS_Status();
		}

		private void RaiseCommStatus(string message)
		{
			if (UpdateCommStatus != null)
				UpdateCommStatus(message);
		}

		private void RaiseLog(string message)
		{
			if (UpdateLog != null)
				UpdateLog(message);
		}
	}
}
