/*
 * Declares the Windows SYSTEMTIME layout and the kernel32 imports that read and set the clock.
 * FromDateTime fills the struct, which is then passed to the imports by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace SNTP_ServerClient.Interop
{
	//структура SYSTEMTIME из Windows API
	[StructLayout(LayoutKind.Sequential)]
	public struct SystemTime
	{
		/// <summary>
		/// The field order and ushort width follow SYSTEMTIME, and Sequential layout keeps that
		/// order for marshalling.
		/// </summary>
		public ushort Year;
		public ushort Month;
		public ushort DayOfWeek;
		public ushort Day;
		public ushort Hour;
		public ushort Minute;
		public ushort Second;
		public ushort Milliseconds;

		/// <summary>
		/// Copies the components without any zone conversion, so SetSystemTime needs a UTC
		/// DateTime. Ticks below one millisecond are dropped.
		/// </summary>
		public static SystemTime FromDateTime(DateTime time)
		{
			SystemTime st = new SystemTime();
			st.Year = (ushort)time.Year;
			st.Month = (ushort)time.Month;
			st.DayOfWeek = (ushort)time.DayOfWeek;
			st.Day = (ushort)time.Day;
			st.Hour = (ushort)time.Hour;
			st.Minute = (ushort)time.Minute;
			st.Second = (ushort)time.Second;
			st.Milliseconds = (ushort)time.Millisecond;
			return st;
		}
	}

	//функции kernel32 для чтения и установки системных часов
	public static class Functions
	{
		/// <summary>
		/// Returns local time, unlike the two UTC functions.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern void GetLocalTime(ref SystemTime time);

		//время UTC
		[DllImport("kernel32.dll")]
		public static extern void GetSystemTime(ref SystemTime time);

		//время UTC; требует прав администратора
		[DllImport("kernel32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool SetSystemTime(ref SystemTime time);
	}
}
