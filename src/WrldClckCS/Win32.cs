/*
 * Exposes kernel32 Beep: a tone at freq hertz for duration milliseconds.
 */
using System.Runtime.InteropServices;

namespace WrldClckCS
{
	public class Win32
	{
		[DllImport("kernel32.dll")]
		public static extern bool Beep(int freq, int duration);
	}
}
