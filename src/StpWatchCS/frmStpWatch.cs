/*
 * Shows elapsed time as mm:ss.fff, driven by one start/stop toggle button. It keeps a start
 * instant and, while stopped, the elapsed span. Restarting moves the start back by that span, so
 * counting resumes rather than restarting. A 10 ms timer rebuilds the label from the current time
 * minus the start, so missed ticks never add drift. Clear is enabled only while stopped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace StpWatchCS
{
	public class frmStpWatch : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOnOff;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Button btnClear;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// True while the timer is running.
		/// </summary>
		private bool bStart = false;
		private DateTime dtStart = new DateTime();
		private TimeSpan tsElapsed = new TimeSpan();

		public frmStpWatch()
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
			this.btnOnOff = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.btnClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOnOff
			// 
			this.btnOnOff.Location = new System.Drawing.Point(112, 12);
			this.btnOnOff.Name = "btnOnOff";
			this.btnOnOff.Size = new System.Drawing.Size(84, 24);
			this.btnOnOff.TabIndex = 0;
			this.btnOnOff.Text = "btnOnOff";
			this.btnOnOff.Click += new System.EventHandler(this.btnOnOff_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(92, 24);
			this.label1.TabIndex = 1;
			this.label1.Text = "label1";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(204, 12);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(84, 24);
			this.btnClear.TabIndex = 2;
			this.btnClear.Text = "ｸﾘｱ(&C)";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// frmStpWatch
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(296, 45);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnClear,
																		  this.label1,
																		  this.btnOnOff});
			this.Name = "frmStpWatch";
			this.Text = "StpWatch";
			this.Load += new System.EventHandler(this.frmStpWatch_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmStpWatch_Load(object sender, System.EventArgs e)
		{
			btnOnOff.Text = "ｽﾀｰﾄ(&S)";
			bStart = false;

			//表示用ラベルに00:00.000と表示する
			label1.Text = "00:00.000";

			//開始日時を取得する
			dtStart = DateTime.Now;

			//クリアボタンを無効にする
			btnClear.Enabled = false;
		}

		private void btnOnOff_Click(object sender, System.EventArgs e)
		{
			if ( bStart )
			{
				//タイマーを停止して「スタート」ボタンに表示を変更する
				btnOnOff.Text = "ｽﾀｰﾄ(&S)";
				timer1.Enabled = false;
				bStart = false;
				//停止までの経過時間を保持する
				tsElapsed = DateTime.Now - dtStart;

				btnClear.Enabled = true;
			}
			else
			{
				//「停止」ボタンに表示を変更してタイマーを開始する
				btnOnOff.Text = "ｽﾄｯﾌﾟ(&S)";
				btnClear.Enabled = false;

				//経過時間の分だけ開始日時をさかのぼる
				dtStart = DateTime.Now - tsElapsed;
				timer1.Interval = 10; //10ミリ秒
				timer1.Enabled = true;
				bStart = true;
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			dtStart = DateTime.Now;
			// Zeroing the span makes the next start count from zero, because that start recomputes
			// dtStart from it.
			tsElapsed = new TimeSpan();
			label1.Text = "00:00.000";
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			DateTime dtNow = DateTime.Now;

			TimeSpan span = dtNow - dtStart;
			// Pads with zeros and keeps the last two characters: 7 becomes "007" and then "07".
			// Minutes is only the minutes component, so whole hours are not shown.
			string sMinute = "00" + span.Minutes.ToString().Trim();
			sMinute = sMinute.Substring(sMinute.Length - 2, 2);
			string sSecond = "00" + span.Seconds.ToString().Trim();
			sSecond = sSecond.Substring(sSecond.Length - 2, 2);
			// Milliseconds 5 becomes "0005" and then "005".
			string sMilliSec = "000" + span.Milliseconds.ToString().Trim();
			sMilliSec = sMilliSec.Substring(sMilliSec.Length - 3, 3);
			label1.Text = sMinute + ":" + sSecond + "." + sMilliSec;
		}
	}
}
