/*
 * Each test gets a fresh server on a port the system picks, with user ann and lectures Algebra and
 * Biology. It also installs a WinForms synchronization context so that the protocol's events are
 * posted to the test thread. Wait polls with Application.DoEvents, which is what runs those posted
 * events, and fails after ten seconds. Start opens MainForm and waits for the status to read
 * Connected, and Pick drives the lecture dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Client;
using LectureServer;
using Xunit;

// Runs the client's forms against the stand-in lecture server on a loopback port.
public class ClientTests : IDisposable
{
	Server server = new Server(0, "ann:secret", "Algebra,Biology");

	public ClientTests()
	{
		SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
	}

	public void Dispose()
	{
		server.Stop();
	}

	static void Wait( Func<bool> done )
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out");
			// Without this pumping, events posted by the reader thread would never run on this
			// thread.
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	static Control Find( Control parent, string name )
	{
		return parent.Controls.Find(name, true)[0];
	}

	MainForm Start()
	{
		ConnectEventArgs a;
		a.Address = "127.0.0.1";
		a.port = server.Port;
		a.UserName = "ann";
		a.Password = "secret";
		MainForm form = new MainForm(a);
		form.Show();
		Wait(() => Find(form, "StatusLabel").Text == "Connected");
		return form;
	}

	static ClientWindow Pick( MainForm form, int index )
	{
		// Started before the click so it can act while the click has not yet returned. Once the
		// list has rows, meaning the server's reply has arrived, it selects the row and presses
		// OK.
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
		timer.Tick += delegate
		{
			Form dialog = Application.OpenForms.OfType<SelectLectureDialog>().FirstOrDefault();
			if (dialog != null && ((ListBox)Find(dialog, "LectureList")).Items.Count > 0)
			{
				timer.Stop();
				((ListBox)Find(dialog, "LectureList")).SelectedIndex = index;
				((Button)Find(dialog, "OK_Button")).PerformClick();
			}
		};
		timer.Start();
		((Button)Find(form, "Lectures_Button")).PerformClick();
		return Application.OpenForms.OfType<ClientWindow>().Single();
	}

	[Fact]
	public void StartWithoutArgumentsPrintsUsage()
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Main is private, so it is reached by reflection with an empty argument array.
		typeof(MainForm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
		Assert.StartsWith("Usage: Client.exe", output.ToString());
	}

	[Fact]
	public void LogsInAndShowsTheServer()
	{
		using (MainForm form = Start())
			Assert.Equal("127.0.0.1", Find(form, "ServerNameLabel").Text);
	}

	[Fact]
	public void WrongPasswordIsDeniedThenDisconnected()
	{
		ClientProtocol client = new ClientProtocol("127.0.0.1", server.Port);
		string seen = "";
		client.OnPasswordReply += accepted => seen += accepted ? "accepted " : "denied ";
		client.OnDisconnect += a => seen += "disconnected";
		client.Connect("ann", "wrong");
		Wait(() => seen.EndsWith("disconnected"));
		// The server answers DENIED and then closes, so the denial arrives before the end of the
		// stream.
		Assert.Equal("denied disconnected", seen);
	}

	[Fact]
	public void RefusedConnectionAndFailedSendDisconnect()
	{
		server.Stop();
		// With the listener stopped the connection fails, so OnDisconnect comes without OnConnect.
		// The later send then fails on the never-opened connection and raises it a second time.
		ClientProtocol client = new ClientProtocol("127.0.0.1", server.Port);
		string seen = "";
		client.OnConnect += a => seen += "connected ";
		client.OnDisconnect += a => seen += "disconnected ";
		client.Connect("ann", "secret");
		Wait(() => seen != "");
		Assert.Equal("disconnected ", seen);
		client.RequestLectureList();
		Wait(() => seen == "disconnected disconnected ");
	}

	[Fact]
	public void LampFlashesOnEachLine()
	{
		using (MainForm form = Start())
		{
			Control lamp = Find(form, "RecieveLamp");
			// Expected still lit from the login traffic; it goes dark after 150 ms and lights
			// again on the broadcast line.
			Assert.Equal(Color.Lime, lamp.BackColor);
			Wait(() => lamp.BackColor == Color.DarkGreen);
			server.Broadcast("hello");
			Wait(() => lamp.BackColor == Color.Lime);
		}
	}

	[Fact]
	public void ServerGoingAwaySaysDisconnected()
	{
		using (MainForm form = Start())
		{
			// Stop closes the logged-in client's connection, which ends the client's read loop.
			server.Stop();
			Wait(() => form.Text == "Disconnected");
		}
	}

	[Fact]
	public void PickedLectureOpensOneReusedWindow()
	{
		using (MainForm form = Start())
		using (ClientWindow window = Pick(form, 1))
		{
			Assert.Equal("Biology", window.Text);
			// A second pick is expected to reuse the same window and retitle it.
			Assert.Same(window, Pick(form, 0));
			Assert.Equal("Algebra", window.Text);
		}
	}

	[Fact]
	public void LectureWindowShowsServerMessages()
	{
		using (MainForm form = Start())
		using (ClientWindow window = Pick(form, 0))
		{
			server.Broadcast("Turn to page 4");
			Wait(() => ((ListBox)Find(window, "MessageList")).Items.Contains("Turn to page 4"));
		}
	}
}
