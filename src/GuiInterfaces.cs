/*
 * Declares callback contracts for GUI windows: init, open, close and per-frame drawing, hint boxes
 * and focus, OK and cancel handlers, text input, Message exchange keyed by an int type, menu item
 * calls, and clicks on two-level buttons that pass the parent button's ID too.
 */
using UnityEngine;

public interface IGUI
{
	void	Init();
	void	Open();
	void	Close();
	void	Action();
	void	Draw();
	int		CurrentClickButton();
	void	DrawHintBox( Rect targetposition, bool showme, HintType type );
	GuiData	GetGUIData();
	void	GUIEvent( int eventType );
	void	SetFoucs( bool ok );
	void	SetGUIResourceList();
}

public interface IGUIEvent
{
	void	ProcessOK();
	void	ProcessCancel();
}

public interface IGUIInputEvent
{
	void	ProcessInput( string str );
}

public interface IGUIMessage
{
	Message	SendMessage( int type );
	void	ReadMessage( int type, Message msg );
}

public interface IMenuItem
{
	void	Call( int type );
}

public interface ITwoLevelBtnEvent
{
	void	ClickFirstLevelBtn( int iFirstLevelBtnID );
	void	ClickSecondLevelBtn( int iFirstLevelBtnID, int iSecondLevelBtnID );
}
