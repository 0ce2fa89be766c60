/*
 * A status panel that opens a ClientProtocol connection, shows its progress in labels, and lets
 * the user pick a lecture to open in a ClientWindow. Protocol events move the status from
 * Connecting to Authorizing to Connected. A rejected password or a protocol disconnect raises this
 * control's own OnDisconnect. The lecture dialog and the window both use the client field that
 * Connect sets.
 */
namespace Client
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Kudzu_Globals;

	public class Status_Control : UserControl
	{
		public event DisconnectEvent OnDisconnect;

		Button Classes_Button;
		Button Lectures_Button;
		Label StatusLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		string ServerAddress = "192.168.168.101";
		int ServerPort = 699;
		
		string UserName = "";
		string PassWord = "";

		ClientProtocol client;
		Send_Recieve_Control send_Recieve_Control1;
		Label label1;
		Label MessageNumLabel;
		Label CourseNumLabel;
		Label label3;
		Label ServerNameLabel;
		Label label4;

		public Status_Control()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// A handler that does nothing keeps OnDisconnect non-null, so raising it does not
			// throw when no outside handler is attached.
			OnDisconnect += new DisconnectEvent( Status_Control_OnDisconnect );

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.StatusLabel = new System.Windows.Forms.Label();
			this.Classes_Button = new System.Windows.Forms.Button();
			this.Lectures_Button = new System.Windows.Forms.Button();
			this.send_Recieve_Control1 = new Client.Send_Recieve_Control();
			this.label1 = new System.Windows.Forms.Label();
			this.MessageNumLabel = new System.Windows.Forms.Label();
			this.CourseNumLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.ServerNameLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// StatusLabel
			// 
			this.StatusLabel.Location = new System.Drawing.Point(8, 120);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(88, 16);
			this.StatusLabel.TabIndex = 0;
			this.StatusLabel.Text = "Status Control";
			// 
			// Classes_Button
			// 
			this.Classes_Button.BackColor = System.Drawing.Color.Silver;
			this.Classes_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Classes_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Classes_Button.Location = new System.Drawing.Point(8, 92);
			this.Classes_Button.Name = "Classes_Button";
			this.Classes_Button.Size = new System.Drawing.Size(56, 20);
			this.Classes_Button.TabIndex = 13;
			this.Classes_Button.Text = "Classes";
			this.Classes_Button.Click += new System.EventHandler(this.Classes_Button_Click);
			// 
			// Lectures_Button
			// 
			this.Lectures_Button.BackColor = System.Drawing.Color.Silver;
			this.Lectures_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Lectures_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Lectures_Button.Location = new System.Drawing.Point(76, 92);
			this.Lectures_Button.Name = "Lectures_Button";
			this.Lectures_Button.Size = new System.Drawing.Size(56, 20);
			this.Lectures_Button.TabIndex = 14;
			this.Lectures_Button.Text = "Lectures";
			this.Lectures_Button.Click += new System.EventHandler(this.Lectures_Button_Click);
			// 
			// send_Recieve_Control1
			// 
			this.send_Recieve_Control1.BackColor = System.Drawing.Color.Silver;
			this.send_Recieve_Control1.Location = new System.Drawing.Point(100, 120);
			this.send_Recieve_Control1.Name = "send_Recieve_Control1";
			this.send_Recieve_Control1.Size = new System.Drawing.Size(35, 15);
			this.send_Recieve_Control1.TabIndex = 15;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 16;
			this.label1.Text = "Messages:";
			// 
			// MessageNumLabel
			// 
			this.MessageNumLabel.Location = new System.Drawing.Point(76, 48);
			this.MessageNumLabel.Name = "MessageNumLabel";
			this.MessageNumLabel.Size = new System.Drawing.Size(48, 16);
			this.MessageNumLabel.TabIndex = 17;
			this.MessageNumLabel.Text = "0";
			// 
			// CourseNumLabel
			// 
			this.CourseNumLabel.Location = new System.Drawing.Point(76, 68);
			this.CourseNumLabel.Name = "CourseNumLabel";
			this.CourseNumLabel.Size = new System.Drawing.Size(48, 16);
			this.CourseNumLabel.TabIndex = 19;
			this.CourseNumLabel.Text = "0";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 18;
			this.label3.Text = "Courses:";
			// 
			// ServerNameLabel
			// 
			this.ServerNameLabel.Location = new System.Drawing.Point(20, 20);
			this.ServerNameLabel.Name = "ServerNameLabel";
			this.ServerNameLabel.Size = new System.Drawing.Size(104, 16);
			this.ServerNameLabel.TabIndex = 21;
			this.ServerNameLabel.Text = "Not Connected";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 4);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 20;
			this.label4.Text = "Server:";
			// 
			// Status_Control
			// 
			this.BackColor = System.Drawing.Color.Silver;
			this.Controls.Add(this.ServerNameLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.CourseNumLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.MessageNumLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.send_Recieve_Control1);
			this.Controls.Add(this.Lectures_Button);
			this.Controls.Add(this.Classes_Button);
			this.Controls.Add(this.StatusLabel);
			this.Name = "Status_Control";
			this.Size = new System.Drawing.Size(136, 140);
			this.ResumeLayout(false);

		}
		#endregion

		public void Connect( string address, int port, string user, string pass )
		{
			StatusLabel.Text = "Initializing";

			this.ServerAddress = address;
			this.ServerPort = port;
			this.UserName = user;
			this.PassWord = pass;

			// Each call builds a new protocol object. Its handlers are attached before
			// client.Connect runs, so they are in place for anything it raises.
			client = new ClientProtocol(this.ServerAddress, this.ServerPort);
			clientWin = null; // bound to the old client, so the next pick makes a new window
			client.OnConnect += new ProtocolConnect(ServiceConnect);
			client.OnRecieve += new ProtocolRecieve(ServiceRecieve);
			client.OnPasswordReply += new PasswordReplyEvent(ServicePasswordReply);
			client.OnRecieveMessage += new MessageRecievedEvent(ServiceRecieveMessage);
			client.OnDisconnect += new ProtocolDisconnect(client_OnDisconnect);

			StatusLabel.Text = "Connecting";

			client.Connect( UserName, PassWord );
		}

		// This function handles the OnConnect event of the ClientProtocol.
		private void ServiceConnect(ProtocolArgs a)
		{
			StatusLabel.Text = "Authorizing";
			ServerNameLabel.Text = ServerAddress;
		}

		//This function handles the OnRecieve event
		private void ServiceRecieve( ProtocolArgs a )
		{
			send_Recieve_Control1.OnRecieve();
		}
		
		private void ServicePasswordReply(bool accepted)
		{
			if(accepted)
				StatusLabel.Text = "Connected";
			else
			{
				// Disconnect is raised before the modal box, so listeners react while the message
				// is still showing.
				OnDisconnect();
				MessageBox.Show(this.ParentForm, "Invalid Password or User Name", "Denied Access",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		
		private void ServiceRecieveMessage (string message)
		{			
		}

		private void Status_Control_OnDisconnect()
		{			
		}

		private void client_OnDisconnect(ProtocolArgs a)
		{
			OnDisconnect();
		}

		private void Classes_Button_Click(object sender, EventArgs e)
		{
		}
		SelectLectureDialog sld = null;
		ClientWindow clientWin = null;

		private void Lectures_Button_Click(object sender, EventArgs e)
		{
			// The sld field guards against a second click while the dialog is up. It is reset to
			// null after the dialog is disposed.
			if (sld != null) // There's already an open window
				return;
			sld = new SelectLectureDialog();
			sld.LoadList(client);
			if (sld.ShowDialog() == DialogResult.OK) 
			{
				// The window is reused across picks. It is rebuilt only if it was closed, which
				// disposes it, or cleared by Connect.
				if ((clientWin == null)||(clientWin.IsDisposed))
					clientWin = new ClientWindow(client);
				clientWin.Text = sld.SelectedLecture;
				clientWin.Show();
			}
			sld.Dispose();
			sld = null; // The window's closed, so there's no open window
		}
	}
}
