/*
 * Runs one TCP session on a background thread: Run connects, raises OnConnect, sends LOGIN, then
 * hands each received line to Dispatch until the stream ends or fails, and then raises
 * OnDisconnect. Every event goes through Raise, which posts it to the context captured at
 * construction, so handlers run there and not on the reader thread.
 */
namespace Client
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;

	using Kudzu_Globals;

	/// <summary>
	/// Talks to the lecture server over TCP in tab-separated UTF-8 lines; its events are raised
	/// on the thread that created it.
	/// </summary>
	public class ClientProtocol
	{
		public event ProtocolConnect OnConnect;
		public event ProtocolRecieve OnRecieve;
		public event PasswordReplyEvent OnPasswordReply;
		public event MessageRecievedEvent OnRecieveMessage;
		public event RecieveLectureList OnRecieveLectureList;
		public event ProtocolDisconnect OnDisconnect;

		string Address;
		int Port;
		StreamWriter writer;
		/// <summary>
		/// Captured when the object is built; a thread without a context gets a plain one, whose
		/// Post runs the action on a thread-pool thread.
		/// </summary>
		SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();

		public ClientProtocol( string address, int port )
		{
			Address = address;
			Port = port;
		}

		public void Connect( string user, string password )
		{
			new Thread(() => Run(user, password)) { IsBackground = true }.Start();
		}

		public void RequestLectureList()
		{
			Send("LECTURES");
		}

		void Send( params string[] fields )
		{
			try
			{
				// Until Run has created the writer, as after a refused connection, this throws and
				// raises OnDisconnect instead of sending.
				writer.WriteLine(string.Join("\t", fields));
			}
			catch (Exception)
			{
				Raise(Disconnected);
			}
		}

		void Run( string user, string password )
		{
			try
			{
				using (TcpClient tcp = new TcpClient(Address, Port))
				{
					StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
					writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
					Raise(() => OnConnect?.Invoke(new ProtocolArgs()));
					Send("LOGIN", user, password);
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						// Copied on each pass because the next ReadLine overwrites line before the
						// posted Dispatch runs.
						string text = line;
						Raise(() => Dispatch(text));
					}
				}
			}
			catch (Exception)
			{
			}
			Raise(Disconnected);
		}

		void Dispatch( string line )
		{
			OnRecieve?.Invoke(new ProtocolArgs());
			int tab = line.IndexOf('\t');
			// For "LECTURES\tAlgebra\tBiology" the command is LECTURES and rest is
			// "Algebra\tBiology", giving the list [Algebra, Biology]; a bare "LECTURES" gives an
			// empty list, not a list with one empty name.
			string rest = tab < 0 ? "" : line.Substring(tab + 1);
			switch (tab < 0 ? line : line.Substring(0, tab))
			{
				case "PASSWORD":
					OnPasswordReply?.Invoke(rest == "ACCEPTED");
					break;
				case "MESSAGE":
					OnRecieveMessage?.Invoke(rest);
					break;
				case "LECTURES":
					OnRecieveLectureList?.Invoke(new ArrayList(rest == "" ? new string[0] : rest.Split('\t')));
					break;
			}
		}

		void Disconnected()
		{
			OnDisconnect?.Invoke(new ProtocolArgs());
		}

		void Raise( Action a )
		{
			context.Post(state => a(), null);
		}
	}
}
