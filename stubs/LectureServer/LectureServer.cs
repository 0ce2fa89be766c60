// Stand-in for the lecture server, which is another program: bound to 127.0.0.1, it checks
// logins against its users, answers the lecture list request, and sends each line typed at its
// console to every logged-in client as a message.
namespace LectureServer
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;

	public class Server
	{
		TcpListener listener;
		Dictionary<string, string> users = new Dictionary<string, string>();
		string lectures;
		List<StreamWriter> clients = new List<StreamWriter>();

		// users: USER:PASSWORD[,USER:PASSWORD...]; lectures: LECTURE[,LECTURE...]
		public Server( int port, string users, string lectures )
		{
			foreach (string user in users.Split(','))
				this.users[user.Split(':')[0]] = user.Substring(user.IndexOf(':') + 1);
			this.lectures = lectures.Replace(',', '\t');
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient c = listener.AcceptTcpClient();
					new Thread(() => Serve(c)) { IsBackground = true }.Start();
				}
			}
			catch (Exception)
			{
			}
		}

		void Serve( TcpClient c )
		{
			StreamReader reader = new StreamReader(c.GetStream(), Encoding.UTF8);
			StreamWriter w = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
			try
			{
				string line, password;
				while ((line = reader.ReadLine()) != null)
				{
					string[] f = line.Split('\t');
					lock (clients)
					{
						if (f[0] == "LOGIN" && f.Length == 3 && users.TryGetValue(f[1], out password) && password == f[2])
						{
							w.WriteLine("PASSWORD\tACCEPTED");
							clients.Add(w);
						}
						else if (f[0] == "LOGIN")
						{
							w.WriteLine("PASSWORD\tDENIED");
							break;
						}
						else if (f[0] == "LECTURES" && clients.Contains(w))
							w.WriteLine("LECTURES\t" + lectures);
					}
				}
			}
			catch (Exception)
			{
			}
			lock (clients)
				clients.Remove(w);
			c.Close();
		}

		public void Broadcast( string text )
		{
			lock (clients)
				foreach (StreamWriter w in clients)
					try
					{
						w.WriteLine("MESSAGE\t" + text);
					}
					catch (Exception)
					{
					}
		}

		// Closes the listener and every logged-in client's connection.
		public void Stop()
		{
			listener.Stop();
			lock (clients)
				foreach (StreamWriter w in clients)
					w.BaseStream.Close();
		}

		static void Main( string[] args )
		{
			if (args.Length < 3)
			{
				Console.WriteLine("Usage: LectureServer.exe PORT USER:PASSWORD[,USER:PASSWORD...] LECTURE[,LECTURE...]");
				return;
			}
			Server server = new Server(int.Parse(args[0]), args[1], args[2]);
			Console.WriteLine("Listening on 127.0.0.1:" + server.Port);
			string line;
			while ((line = Console.ReadLine()) != null)
				server.Broadcast(line);
		}
	}
}
