/// <summary>
/// Callback contract for network and account events: incoming messages by int type, connect,
/// disconnect, socket and network errors, reconnect, register, login and logout, password changes,
/// server lists and server selection. Only OnNetworkError and OnLoginActive return a bool.
/// </summary>
public interface IMessageEvent
{
	void	OnMessage( int type, Message msg );
	void	OnConnected( bool ok );
	void	OnDisconnected();
	void	OnSocketError( int type );
	bool	OnNetworkError();
	void	OnReconnect( bool ok );
	void	OnRegister( Message msg );
	void	OnLogin( int state );
	void	OnLoginOut( int result );
	bool	OnLoginActive( int state );
	void	OnFindPassword( Message msg );
	void	OnModifyPassword( Message msg );
	void	OnSelectServer( Message msg );
	void	OnServerList( ServerInfo[] serverInfo, int lastServer, string phone, string email );
	void	OnChannelServer( string id );
	void	OnSendFirstMsg( string ip, int port );
}
