/*
 * A dark green lamp that OnRecieve turns lime and a 150 ms timer, ticking on the UI thread, turns
 * back.
 */
namespace Client
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Lamp that lights briefly on each packet received.
	/// </summary>
	public class Send_Recieve_Control : UserControl
	{
		Panel RecieveLamp;
		Timer LampTimer;
		private System.ComponentModel.IContainer components;

		public Send_Recieve_Control()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RecieveLamp = new System.Windows.Forms.Panel();
			this.LampTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// RecieveLamp
			// 
			this.RecieveLamp.BackColor = System.Drawing.Color.DarkGreen;
			this.RecieveLamp.Location = new System.Drawing.Point(12, 3);
			this.RecieveLamp.Name = "RecieveLamp";
			this.RecieveLamp.Size = new System.Drawing.Size(10, 9);
			// 
			// LampTimer
			// 
			this.LampTimer.Interval = 150;
			this.LampTimer.Tick += new System.EventHandler(this.LampTimer_Tick);
			// 
			// Send_Recieve_Control
			// 
			this.Controls.Add(this.RecieveLamp);
			this.Name = "Send_Recieve_Control";
			this.Size = new System.Drawing.Size(35, 15);
			this.ResumeLayout(false);
		}
		#endregion

		public void OnRecieve()
		{
			RecieveLamp.BackColor = Color.Lime;
			// Stop then Start restarts the countdown, so a burst of lines keeps the lamp lit until
			// 150 ms after the last one.
			LampTimer.Stop();
			LampTimer.Start();
		}

		private void LampTimer_Tick(object sender, EventArgs e)
		{
			LampTimer.Stop();
			RecieveLamp.BackColor = Color.DarkGreen;
		}
	}
}
