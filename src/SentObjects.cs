/*
 * Declares the connection details, delegate signatures and user-list event kinds through which the
 * client's controls report connecting, disconnecting, messages, password replies, lecture lists
 * and login changes.
 */
using System.Collections;

namespace Client
{	
	//Statuses
	public struct ConnectEventArgs 
	{
		public string Address;
		public int port;
		public string UserName, Password;
	}	
	public delegate void ConnectEvent( ConnectEventArgs a);
	public delegate void DisconnectEvent();
	public delegate void MessageRecievedEvent( string message);
	public delegate void PasswordReplyEvent( bool accepted );
	/// <summary>
	/// ArrayList is untyped, so each handler must cast the elements itself.
	/// </summary>
	public delegate void RecieveLectureList(ArrayList al);
	public enum LogIn_LogOutEvent_Type	{ AddUser,		RemoveUser,		ClearList,		UpdateList,		DeniedAccess };
	public delegate void LogIn_LogOutEvent(LogIn_LogOutEvent_Type t, string user);


}
