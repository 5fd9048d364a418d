/*
 * Draws an analog clock in a picture box, repainted once a second by a form timer, with the
 * current date and time in the status bar. A menu item starts a ten-second beeping count on a
 * background thread held in threadobj. Paint reads that field to add a running note to the status
 * bar, while the tick handler and the Closing handler abort, join and clear it. Another menu item
 * opens a stopwatch form without waiting on it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace ClockCS
{
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuTime;
		private System.Windows.Forms.MenuItem mnuTimeThread;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.PictureBox pictBox;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.StatusBar statBar;
		private System.Windows.Forms.MenuItem mnuTimeForm;

		/// <summary>
		/// Replaced by a new Counter on each click of the thread menu item.
		/// </summary>
		private WrldClckCS.Counter counter;
		private Thread  threadobj; 


		public frmMain()
		{	
			//
			// Windows フォーム デザイナ サポートに必要な呼び出しです。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuTime = new System.Windows.Forms.MenuItem();
			this.mnuTimeThread = new System.Windows.Forms.MenuItem();
			this.mnuTimeForm = new System.Windows.Forms.MenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.pictBox = new System.Windows.Forms.PictureBox();
			this.statBar = new System.Windows.Forms.StatusBar();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFile,
																					  this.mnuTime});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuFileExit});
			this.mnuFile.Text = "ﾌｧｲﾙ(&F)";
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 0;
			this.mnuFileExit.Text = "終了(&X)";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuTime
			// 
			this.mnuTime.Index = 1;
			this.mnuTime.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuTimeThread,
																					this.mnuTimeForm});
			this.mnuTime.Text = "計時(&S)";
			// 
			// mnuTimeThread
			// 
			this.mnuTimeThread.Index = 0;
			this.mnuTimeThread.Text = "10秒ﾀｲﾏｰ(&T)";
			this.mnuTimeThread.Click += new System.EventHandler(this.mnuTimeThread_Click);
			// 
			// mnuTimeForm
			// 
			this.mnuTimeForm.Index = 1;
			this.mnuTimeForm.Text = "ｽﾄｯﾌﾟｳｫｯﾁ(&S)";
			this.mnuTimeForm.Click += new System.EventHandler(this.mnuTimeForm_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// pictBox
			// 
			this.pictBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictBox.Name = "pictBox";
			this.pictBox.Size = new System.Drawing.Size(292, 224);
			this.pictBox.TabIndex = 0;
			this.pictBox.TabStop = false;
			this.pictBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictBox_Paint);
			// 
			// statBar
			// 
			this.statBar.Location = new System.Drawing.Point(0, 206);
			this.statBar.Name = "statBar";
			this.statBar.Size = new System.Drawing.Size(292, 16);
			this.statBar.TabIndex = 1;
			this.statBar.Text = "statBar";
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 222);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.statBar,
																		  this.pictBox});
			this.Menu = this.mainMenu1;
			this.Name = "frmMain";
			this.Text = "ClockCS";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new frmMain());
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			pictBox.BackColor = Color.White;

			// Each tick repaints the whole face, so the hands move in one-second steps.
			timer1.Interval = 1000;//1秒ごと
			timer1.Enabled = true;//イベントを有効にする

			//ステータスバーの初期化
			statBar.Text = "";
		}

		private void pictBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
		
			int px0;//時計の中心のX座標
			int py0;//時計の中心のY座標
			int px1,py1,px2,py2;

			// The centre is half the box size, and the hand length is 90% of the smaller half so
			// the face fits; for example, 292x224 gives a centre of (146,112) and a length of
			// 100.8.
			px0 = pictBox.Width/2;
			py0 = pictBox.Height/2;
			double length = py0 * 0.9; //針の長さ
			if (py0 > px0) //リサイズ時に枠からはみ出ないようにする
				length = px0*0.9;

			//描画ペンの作成
			Pen blackPen1 = new System.Drawing.Pen(System.Drawing.Color.Black,1);
			Pen blackPen2 = new System.Drawing.Pen(System.Drawing.Color.Black,2);
			Pen blackPen3 = new System.Drawing.Pen(System.Drawing.Color.Black,3);
			
			//time目盛りを描く
            for (int i = 0; i < 12; i++)
			{
			    // Angles run clockwise from twelve o'clock: x adds the sine and y subtracts the
			    // cosine because screen y grows downward. Each mark spans 95% to 100% of the
			    // length, and every third mark (12, 3, 6, 9) uses the 3 px pen.
			    double angle = 2 * Math.PI * i / 12;
			    px1 = (int)(px0 + length*0.95*Math.Sin(angle));
			    py1 = (int)(py0 - length*0.95*Math.Cos(angle));
			    px2 = (int)(px0 + length*Math.Sin(angle));
			    py2 = (int)(py0 - length*Math.Cos(angle));
				if ( (i % 3) == 0)
				  g.DrawLine(blackPen3,px1,py1,px2,py2);
				else
				  g.DrawLine(blackPen1,px1,py1,px2,py2);
			}

			DateTime dt = DateTime.Now;
			statBar.Text = dt.ToString();

			// IsAlive is read only when a thread has been started and not yet cleared.
			if (threadobj != null)
				if ( threadobj.IsAlive  == true )
					statBar.Text = dt.ToString()+"(10秒ﾀｲﾏｰ実行中)";
			

			//時針・分針・秒針
			int h = dt.Hour;
			int m = dt.Minute;
			int s = dt.Second;
			// The hour angle adds the minutes as a fraction, and hours past 12 wrap a full turn;
			// for example, 15:30 gives 15.5/12 = 1.29 turns, which lands halfway between 3 and 4.
			double dh = 2 * Math.PI * (h+m/60.0) / 12;
            px2 = (int)(px0 + length*0.5*Math.Sin(dh));
            py2 = (int)(py0 - length*0.5*Math.Cos(dh));
			g.DrawLine(blackPen3, px0,py0, px2,py2);


			// The minute hand adds the seconds as a fraction and uses 70% of the length with the 2
			// px pen.
			double dm = 2 * Math.PI * (m+s/60.0) / 60;
            px2 = (int)(px0 + length*0.7*Math.Sin(dm));
            py2 = (int)(py0 - length*0.7*Math.Cos(dm));
			g.DrawLine(blackPen2, px0,py0, px2,py2);


			// The second hand takes whole seconds only, so it jumps once per tick at 85% of the
			// length.
			double ds = 2 * Math.PI * s / 60;
            px2 = (int)(px0 + length*0.85*Math.Sin(ds));
            py2 = (int)(py0 - length*0.85*Math.Cos(ds));
			g.DrawLine(blackPen1, px0,py0, px2,py2);

			// New pens are made on every paint, so they are released here each time.
			blackPen1.Dispose();
			blackPen2.Dispose();
			blackPen3.Dispose();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Invalidate marks the box for repaint, and Update paints it at once instead of
			// waiting for the message queue.
			pictBox.Invalidate();
			pictBox.Update();

			if (threadobj != null)
			{
				// Once the count has ended, the field is cleared, so the next paint drops the
				// running note.
				if ( threadobj.IsAlive  == false )//10秒タイマが終わったら
				{
					threadobj.Abort();
					threadobj.Join();
					threadobj = null;
				}
			}
		}

		private void mnuTimeThread_Click(object sender, System.EventArgs e)
		{
			counter = new WrldClckCS.Counter();                  //Counterクラスのインスタンスを生成
			// A second click while one thread runs starts another thread, and threadobj keeps only
			// the newest. Background threads let the process end without the earlier ones.
			threadobj = new Thread(new ThreadStart(counter.Count));   //別スレッドのためのインスタンスを生成
			threadobj.IsBackground = true;
			threadobj.Start();
		}

		private void mnuTimeForm_Click(object sender, System.EventArgs e)
		{
			//ストップウォッチ画面を呼び出す
			StpWatchCS.frmStpWatch w = new StpWatchCS.frmStpWatch();
			// Show is modeless, so each click opens another independent stopwatch window.
			w.Show();
		}

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, which stops a count still running.
			this.Close();
		}

		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (threadobj != null)
			{
				// Abort stops the newest count at once, and Join waits until it has stopped.
				threadobj.Abort();
				threadobj.Join();
				threadobj = null;
			}
		}
	}
}
