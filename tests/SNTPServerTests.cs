/*
 * Tests the form's SNTP server over UDP on localhost. A client request gets a reply built from the
 * stub clock and is logged. Packets that are not client requests get no reply. A busy port 123 is
 * logged, and start-up still completes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using NUnit.Framework;

namespace ProjectNameSpace
{
	[TestFixture]
	public class SNTPServerTests : UiTest
	{
		[Test]
		public void ClientRequest_GetsTheClockAndIsLogged()
		{
			MainForm f = Open(noSync);
			// The clock is set five hours back so the reply can be told apart from the machine's
			// real time.
			SetClock(DateTime.UtcNow.AddHours(-5));
			using (UdpClient udp = new UdpClient())
			{
				udp.Client.ReceiveTimeout = 3000;
				Send(udp, 0x23, 7);//версия 4, режим 3 (клиент)
				byte[] reply = Receive(udp);
				Assert.AreEqual(0x24, reply[0]);//версия 4, режим 4 (сервер)
				Assert.AreEqual(1, reply[1]);
				Assert.AreEqual("GPS", System.Text.Encoding.ASCII.GetString(reply, 12, 3));
				Assert.AreEqual(7, reply[24 + 7]);//время отправки запроса клиентом
				// The whole seconds of the transmit timestamp are the first four big-endian bytes
				// at offset 40. The fraction is ignored, hence the 1.5 s tolerance.
				ulong seconds = ((ulong)reply[40] << 24) | ((ulong)reply[41] << 16) | ((ulong)reply[42] << 8) | reply[43];
				DateTime transmit = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
				Assert.AreEqual(-5 * 3600, (transmit - DateTime.UtcNow).TotalSeconds, 1.5);
				Assert.IsTrue(WaitFor(() => Get<RichTextBox>(f, "richTextBox_Log").Text.Contains("127.0.0.1")));

				//пакет не от клиента (режим 4) остаётся без ответа: следующий ответ - на запрос после него
				Send(udp, 0x24, 8);
				Send(udp, 0x23, 9);
				// Mark 8 never returns, because the only reply carries mark 9, copied from the
				// client's transmit field.
				Assert.AreEqual(9, Receive(udp)[24 + 7]);
			}
		}

		[Test]
		public void PortInUse_IsLoggedAndTheProgramStarts()
		{
			// socat holds UDP port 123. It is ready once /proc/net/udp lists local port 007B,
			// which is 123 in hex.
			Start("socat", "-u UDP4-RECV:123 OPEN:/dev/null", () => File.ReadAllText("/proc/net/udp").Contains(":007B "));
			MainForm f = Open(noSync);
			Assert.IsTrue(f.Visible);
			StringAssert.Contains("SNTP-сервер не запущен", Get<RichTextBox>(f, "richTextBox_Log").Text);
		}

		//пакет с отметкой в последнем байте времени отправки
		private static void Send(UdpClient udp, byte first, byte mark)
		{
			byte[] request = new byte[48];
			request[0] = first;
			// Byte 47 is the last byte of the transmit timestamp. The server copies that field
			// into reply bytes 24 to 31, so the mark comes back at byte 31.
			request[47] = mark;
			udp.Send(request, request.Length, "127.0.0.1", 123);
		}

		private static byte[] Receive(UdpClient udp)
		{
			IPEndPoint from = null;
			return udp.Receive(ref from);
		}
	}
}
