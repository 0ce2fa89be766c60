/*
 * Main checks for four arguments, parses the port and runs MainForm, which passes the connection
 * details to its status control and retitles itself Disconnected when that control reports a
 * disconnect.
 */
namespace Client
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// The start: Client.exe ADDRESS PORT USER PASSWORD opens this window with one status panel.
	/// </summary>
	public class MainForm : Form
	{
		Status_Control status_Control1;

		public MainForm( ConnectEventArgs a )
		{
			InitializeComponent();
			status_Control1.Connect(a.Address, a.port, a.UserName, a.Password);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.status_Control1 = new Client.Status_Control();
			this.SuspendLayout();
			// 
			// status_Control1
			// 
			this.status_Control1.Name = "status_Control1";
			this.status_Control1.OnDisconnect += new Client.DisconnectEvent(this.status_Control1_OnDisconnect);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(136, 140);
			this.Controls.Add(this.status_Control1);
			this.Name = "MainForm";
			this.Text = "Client";
			this.ResumeLayout(false);
		}
		#endregion

		private void status_Control1_OnDisconnect()
		{
			Text = "Disconnected";
		}

		[STAThread]
		static void Main( string[] args )
		{
			if (args.Length < 4)
			{
				Console.WriteLine("Usage: Client.exe ADDRESS PORT USER PASSWORD");
				return;
			}
			ConnectEventArgs a;
			a.Address = args[0];
			// A non-numeric port throws here, before any window opens.
			a.port = int.Parse(args[1]);
			a.UserName = args[2];
			a.Password = args[3];
			Application.Run(new MainForm(a));
		}
	}
}
