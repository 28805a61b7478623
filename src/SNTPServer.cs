using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using SNTP_ServerClient.Interop;

namespace SNTP_ServerClient
{
	//SNTP-сервер (RFC 4330): отвечает клиентам временем системных часов
	public class SNTPServer
	{
		public delegate void UpdateStatusWithMessage(string message);
		public event UpdateStatusWithMessage UpdateClientStatus;

		/// <summary>
		/// Binding 123 may fail if the port is taken or not permitted. The program then runs
		/// without a server.
		/// </summary>
		private const int port = 123;
		private UdpClient udpClient;

		//начало отсчёта времени NTP
		private static readonly DateTime epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public void StartSNTP_Server()
		{
			try
			{
				udpClient = new UdpClient(port);
			}
			catch (SocketException e)
			{
				Log("SNTP-сервер не запущен: порт " + port + " недоступен (" + e.Message + ")");
				return;
			}
			Thread listener = new Thread(Listen);
			listener.IsBackground = true;//поток завершается вместе с программой
			listener.Start();
		}

		private void Listen()
		{
			while (true)
			{
				// Receive replaces this with the sender's address, which is used for the reply.
				IPEndPoint client = new IPEndPoint(IPAddress.Any, 0);
				byte[] request;
				try
				{
					request = udpClient.Receive(ref client);
				}
				catch (ObjectDisposedException)
				{
					return;//сокет закрыт
				}
				catch (SocketException)
				{
					// A failed receive skips that datagram instead of ending the thread.
					continue;
				}
				// Taken right after arrival and before validation, to keep the receive timestamp
				// close to the real arrival.
				byte[] receiveTime = GetTimestamp();
				//запрос клиента: не короче 48 байт, режим 3
				if (request.Length < 48 || (request[0] & 7) != 3)
					continue;

				byte[] reply = new byte[48];
				// Keeps the client's version bits (3 to 5) and leaves the leap indicator 0, e.g.
				// request 0x23 gives 0x24.
				reply[0] = (byte)((request[0] & 0x38) | 4);//версия запроса, режим 4 (сервер)
				reply[1] = 1;//страта 1: первичный источник
				reply[2] = request[2];//интервал опроса
				// Signed byte -20.
				reply[3] = 0xEC;//точность 2^-20 с
				reply[12] = (byte)'G';//идентификатор источника
				reply[13] = (byte)'P';
				reply[14] = (byte)'S';
				Array.Copy(receiveTime, 0, reply, 16, 8);//опорное время: часы сервера
				// Echoes the client's transmit timestamp as the originate timestamp, so the client
				// can match the reply and measure delay.
				Array.Copy(request, 40, reply, 24, 8);//время отправки запроса клиентом
				Array.Copy(receiveTime, 0, reply, 32, 8);
				// The transmit timestamp is taken last, just before sending.
				Array.Copy(GetTimestamp(), 0, reply, 40, 8);
				try
				{
					udpClient.Send(reply, reply.Length, client);
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				catch (SocketException)
				{
					continue;
				}
				Log("Запрос времени от клиента " + client.Address);
			}
		}

		//текущее системное время (UTC) в формате NTP: секунды с 1900 года и их доля, старшим байтом вперёд
		private static byte[] GetTimestamp()
		{
			SystemTime st = new SystemTime();
			Functions.GetSystemTime(ref st);
			long ticks = (new DateTime(st.Year, st.Month, st.Day, st.Hour, st.Minute, st.Second, st.Milliseconds, DateTimeKind.Utc) - epoch).Ticks;
			// Whole seconds go in the high word, modulo 2^32. The fraction is scaled to 2^32 per
			// second. E.g. 1.5 s past the epoch gives high word 1 and low word 0x80000000.
			ulong value = ((ulong)(ticks / TimeSpan.TicksPerSecond) << 32) | (ulong)((ticks % TimeSpan.TicksPerSecond << 32) / TimeSpan.TicksPerSecond);
			byte[] bytes = new byte[8];
			// Most significant byte first.
			for (int i = 0; i < 8; i++)
				bytes[i] = (byte)(value >> (56 - 8 * i));
			return bytes;
		}

		private void Log(string message)
		{
			if (UpdateClientStatus != null)
				UpdateClientStatus(message);
		}
	}
}
