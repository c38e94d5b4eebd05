using UnityEngine;

/// <summary>
/// 聊天超链接: one link of a chat line, its fields as ChatSystemGUI.AnalyseHyperlink parsed them,
/// its place on screen, and the event that draws and answers it.
/// </summary>
public class ChatHyperlink
{
	public Rect rect;
	public long lFirst;			//id
	public string sSecond;		//显示文字
	public int iThird;
	public int iFourth;
	public int iFifth;
	public int iSixth;
	public object extern_data;	//event 自己解析出的数据
	public ChatHyperlinkEvent chat_hyperlink_event;

	public ChatHyperlink(float x, float y, float height, long first, string second, int third, int fourth, int fifth, int sixth, ChatHyperlinkEvent chat_hyperlink_event)
	{
		rect = new Rect(x, y, 0f, height);
		this.chat_hyperlink_event = chat_hyperlink_event;
		SetData(first, second, third, fourth, fifth, sixth);
	}

	/// <summary>
	/// Sets the fields and lets the event turn them into what it shows (OnSetData).
	/// </summary>
	public void SetData(long first, string second, int third = -1, int fourth = 0, int fifth = -1, int sixth = -1)
	{
		lFirst = first;
		sSecond = second;
		iThird = third;
		iFourth = fourth;
		iFifth = fifth;
		iSixth = sixth;
		if (chat_hyperlink_event != null)
		{
			chat_hyperlink_event.OnSetData(this);
		}
	}
}
