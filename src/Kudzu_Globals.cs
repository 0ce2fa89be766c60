namespace Kudzu_Globals
{
	/// <summary>
	/// Carried by the ClientProtocol events that Status_Control hooks.
	/// </summary>
	public class ProtocolArgs
	{
	}
	public delegate void ProtocolConnect( ProtocolArgs a );
	public delegate void ProtocolRecieve( ProtocolArgs a );
	public delegate void ProtocolDisconnect( ProtocolArgs a );
}
