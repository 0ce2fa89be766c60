/*
 * LoadList subscribes to the lecture-list event before it requests the list, so the reply fills
 * the list box. OnClosed removes that handler through client, so LoadList has to have been called
 * first.
 */
namespace Client
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	/// <summary>
	/// Lists the server's lectures; SelectedLecture is the one picked.
	/// </summary>
	public class SelectLectureDialog : Form
	{
		ListBox LectureList;
		Button OK_Button;
		Button Cancel_Button;
		ClientProtocol client;

		public SelectLectureDialog()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.LectureList = new System.Windows.Forms.ListBox();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LectureList
			// 
			this.LectureList.Location = new System.Drawing.Point(8, 8);
			this.LectureList.Name = "LectureList";
			this.LectureList.Size = new System.Drawing.Size(176, 108);
			this.LectureList.TabIndex = 0;
			// 
			// OK_Button
			// 
			this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_Button.Location = new System.Drawing.Point(28, 124);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.TabIndex = 1;
			this.OK_Button.Text = "OK";
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(108, 124);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.TabIndex = 2;
			this.Cancel_Button.Text = "Cancel";
			// 
			// SelectLectureDialog
			// 
			this.AcceptButton = this.OK_Button;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(192, 156);
			this.Controls.Add(this.LectureList);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SelectLectureDialog";
			this.Text = "Select Lecture";
			this.ResumeLayout(false);
		}
		#endregion

		public string SelectedLecture
		{
			// Null when no row is selected.
			get { return (string)LectureList.SelectedItem; }
		}

		public void LoadList( ClientProtocol client )
		{
			this.client = client;
			client.OnRecieveLectureList += new RecieveLectureList(client_OnRecieveLectureList);
			client.RequestLectureList();
		}

		private void client_OnRecieveLectureList( ArrayList al )
		{
			// Cleared first so that a later reply replaces the rows rather than adding to them.
			LectureList.Items.Clear();
			LectureList.Items.AddRange(al.ToArray());
		}

		protected override void OnClosed( EventArgs e )
		{
			client.OnRecieveLectureList -= new RecieveLectureList(client_OnRecieveLectureList);
			base.OnClosed(e);
		}
	}
}
