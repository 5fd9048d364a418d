/*
 * Exercises the clock and stopwatch forms through their own controls. Field reads private designer
 * fields by reflection, and Pump runs the message loop so that timers and paints happen between
 * steps. ShowMain and OpenStopwatch build the window state that each test checks. Every test
 * except the exit and thread tests closes the main window in a finally block.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClockCS;
using StpWatchCS;
using Xunit;

namespace ClockCS.Tests
{
	/// <summary>
	/// Drives the real forms as the program joins them: frmMain's menu items are clicked and the
	/// designer's private fields are read by reflection.
	/// </summary>
	public class FormTests
	{
		static T Field<T>(object form, string name)
		{
			// If no instance field has that name, GetField returns null and GetValue throws; a
			// field of another type fails the cast.
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		// Runs the message loop for a while, so that timers tick and forms paint.
		static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				// DoEvents dispatches queued ticks and paints; the 10 ms sleep keeps the loop from
				// spinning a core.
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		static frmMain ShowMain()
		{
			frmMain main = new frmMain();
			main.Show();
			// The short pump lets the form paint and its timer start before any field is read.
			Pump(200);
			return main;
		}

		static frmStpWatch OpenStopwatch(frmMain main)
		{
			Field<MenuItem>(main, "mnuTimeForm").PerformClick();
			Pump(200);
			// Returns the first stopwatch form in the open-form list, so it relies on earlier
			// tests closing theirs.
			foreach (Form f in Application.OpenForms)
				if (f is frmStpWatch)
					return (frmStpWatch)f;
			throw new InvalidOperationException("no stopwatch window opened");
		}

		[Fact]
		public void ClockShowsTimeAndDial()
		{
			frmMain main = ShowMain();
			try
			{
				// The timer repaints each second, and each paint rewrites the status bar.
				StatusBar statBar = Field<StatusBar>(main, "statBar");
				string shown = statBar.Text;
				Pump(1300);
				Assert.NotEqual(shown, statBar.Text);
				// The status bar text must parse as a date in the current culture; 2.5 s allows
				// for one-second ticks plus pump delay.
				TimeSpan age = DateTime.Now - DateTime.Parse(statBar.Text);
				Assert.InRange(age.TotalSeconds, 0, 2.5);

				// The thick 12 o'clock mark runs from 0.95 to 1.0 of the hand length above the centre.
				PictureBox pict = Field<PictureBox>(main, "pictBox");
				Bitmap bmp = new Bitmap(pict.Width, pict.Height);
				pict.DrawToBitmap(bmp, new Rectangle(0, 0, pict.Width, pict.Height));
				int px0 = pict.Width / 2, py0 = pict.Height / 2;
				double length = Math.Min(px0, py0) * 0.9;
				// For a 200 by 200 box, px0 = py0 = 100 and length = 90, so the mark is sampled at
				// y = 12 and the blank at y = 1.
				Color mark = bmp.GetPixel(px0 + 1, (int)(py0 - length * 0.975));
				Color blank = bmp.GetPixel(px0 + 1, (int)(py0 - length * 1.1));
				Assert.Equal(Color.Black.ToArgb(), mark.ToArgb());
				Assert.Equal(Color.White.ToArgb(), blank.ToArgb());
			}
			finally
			{
				main.Close();
			}
		}

		[Fact]
		public void StopwatchStartsStopsAndClears()
		{
			frmMain main = ShowMain();
			try
			{
				frmStpWatch w = OpenStopwatch(main);
				Label label = Field<Label>(w, "label1");
				Button onOff = Field<Button>(w, "btnOnOff");
				Button clear = Field<Button>(w, "btnClear");
				Assert.Equal("00:00.000", label.Text);
				Assert.False(clear.Enabled);

				onOff.PerformClick();
				Pump(300);
				Assert.Matches(@"^00:00\.\d\d\d$", label.Text);
				Assert.NotEqual("00:00.000", label.Text);
				Assert.False(clear.Enabled);

				onOff.PerformClick();
				string held = label.Text;
				Pump(100);
				Assert.Equal(held, label.Text);
				Assert.True(clear.Enabled);

				// Start again resumes from the held time; after Clear it starts from zero.
				onOff.PerformClick();
				Pump(100);
				// Ordinal order matches time order because the text is fixed-width and
				// zero-padded.
				Assert.True(string.CompareOrdinal(label.Text, held) > 0, label.Text + " <= " + held);
				onOff.PerformClick();

				clear.PerformClick();
				Assert.Equal("00:00.000", label.Text);
				onOff.PerformClick();
				Pump(100);
				// The 100 ms run after Clear must be shorter than the 300 ms or more held earlier.
				Assert.True(string.CompareOrdinal(label.Text, held) < 0, label.Text + " >= " + held);
				w.Close();
			}
			finally
			{
				main.Close();
			}
		}

		[Fact]
		public void ExitClosesMainWindow()
		{
			frmMain main = ShowMain();
			Field<MenuItem>(main, "mnuFileExit").PerformClick();
			Pump(100);
			Assert.True(main.IsDisposed);
		}

		[Fact]
		public void TenSecondTimerRunsOnItsThreadUntilClosed()
		{
			frmMain main = ShowMain();
			Field<MenuItem>(main, "mnuTimeThread").PerformClick();
			Pump(2500);
			Thread counting = Field<Thread>(main, "threadobj");
			Assert.True(counting.IsAlive);
			Assert.EndsWith("(10秒ﾀｲﾏｰ実行中)", Field<StatusBar>(main, "statBar").Text);

			main.Close();
			// Checked straight after Close, so closing the form must end the counting thread
			// before Close returns.
			Assert.False(counting.IsAlive);
		}

		[Fact]
		public void StopwatchPadsFieldsAndDropsHours()
		{
			frmMain main = ShowMain();
			try
			{
				frmStpWatch w = OpenStopwatch(main);
				// Backdates the start by 1 h 2 min 3 s 45 ms and calls the tick handler directly,
				// so no timer wait is needed.
				w.GetType().GetField("dtStart", BindingFlags.Instance | BindingFlags.NonPublic)
					.SetValue(w, DateTime.Now - new TimeSpan(0, 1, 2, 3, 45));
				w.GetType().GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(w, new object[] { null, EventArgs.Empty });
				// The hour is dropped, and 45 ms plus the time spent between the two calls gives
				// 040 to 099.
				Assert.Matches(@"^02:03\.0[4-9]\d$", Field<Label>(w, "label1").Text);
				w.Close();
			}
			finally
			{
				main.Close();
			}
		}
	}
}
