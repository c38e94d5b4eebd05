/// <summary>
/// Contracts for scene objects (sync, data, selection, sender-tagged events) and for dodge, miss or
/// hit outcomes.
/// </summary>
public interface IMonoBehaviour
{
	void		MessageControl( SyncState ss );
	BaseObject	GetData();
	void		SetSelected( bool select );
	void		HandlerEvent( int event_type, IMonoBehaviour sender );
}

public interface HitEvent
{
	void	OnDooge();
	void	OnMiss();
	void	OnHit();
}
