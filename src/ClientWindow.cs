/*
 * A form whose single list box fills it and appends each message the protocol raises, in arrival
 * order; it subscribes on construction and unsubscribes on close.
 */
namespace Client
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Lecture window: shows each message the server sends while it is open.
	/// </summary>
	public class ClientWindow : Form
	{
		ListBox MessageList;
		ClientProtocol client;

		public ClientWindow( ClientProtocol client )
		{
			InitializeComponent();
			this.client = client;
			client.OnRecieveMessage += new MessageRecievedEvent(client_OnRecieveMessage);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.MessageList = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// MessageList
			// 
			this.MessageList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MessageList.Name = "MessageList";
			this.MessageList.TabIndex = 0;
			// 
			// ClientWindow
			// 
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.Controls.Add(this.MessageList);
			this.Name = "ClientWindow";
			this.ResumeLayout(false);
		}
		#endregion

		private void client_OnRecieveMessage( string message )
		{
			MessageList.Items.Add(message);
		}

		protected override void OnClosed( EventArgs e )
		{
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in the constructor.
			client.OnRecieveMessage -= new MessageRecievedEvent(client_OnRecieveMessage);
			base.OnClosed(e);
		}
	}
}
