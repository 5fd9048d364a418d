using System;

namespace WrldClckCS
{
	public class Counter
	{
		public void Count()
		{
			DateTime now = DateTime.Now;
			DateTime nextTime = now.AddSeconds(10);
			DateTime nextTime2 = now.AddSeconds(1);
			for (;;) 
			{
				DateTime dtNow = DateTime.Now;
				if (nextTime.Ticks  < dtNow.Ticks  )
					break;
				
				if (nextTime2.Ticks  < dtNow.Ticks  )
				{
					Win32.Beep( 400, 100 );
					// Stepping from the previous mark instead of from now keeps beeps on
					// whole-second marks.
					nextTime2 = nextTime2.AddSeconds(1);
				}
			}

			Win32.Beep( 800, 100 );

			System.Windows.Forms.MessageBox.Show("10秒経過しました。");
		}
	}
}
