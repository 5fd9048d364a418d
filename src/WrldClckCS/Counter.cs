/*
 * Counts ten seconds by polling the clock in a loop, giving a low beep each second, then a high
 * beep and a message box.
 */
using System;

namespace WrldClckCS
{
	public class Counter
	{
		public void Count()
		{
			DateTime now = DateTime.Now;
			DateTime endTime = now.AddSeconds(10);
			DateTime nextBeepTime = now.AddSeconds(1);
			for (;;) 
			{
				DateTime dtNow = DateTime.Now;
				if (endTime.Ticks  < dtNow.Ticks  )
					break;
				
				if (nextBeepTime.Ticks  < dtNow.Ticks  )
				{
					Win32.Beep( 400, 100 );
					nextBeepTime = nextBeepTime.AddSeconds(1);
				}
			}

			Win32.Beep( 800, 100 );

			System.Windows.Forms.MessageBox.Show("10秒経過しました。");
		}
	}
}
