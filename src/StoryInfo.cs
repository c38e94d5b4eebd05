using UnityEngine;

/// <summary>
/// 剧情: words, pictures with words, or a dialogue, as storyType says.
/// </summary>
public class StoryInfo
{
	public EnumStoryType storyType;
	public string[] wordsInfos;
	public PicAndWordsInfo[] picAndWordsInfos;
	public DialogInfo[] dialogInfos;
}

/// <summary>
/// 剧情图片: one picture and its line; iTime is how long it shows, -1 until the player goes on.
/// </summary>
public class PicAndWordsInfo
{
	public string strPic;
	public Texture2D texPic;
	public string strWords;
	public int iTime;
	public Color cPicColor;
	public bool isPicShow;
	public bool isModifyAlpha;
}

/// <summary>
/// 对白: one line; iPosition 0 draws the face on the left, 1 on the right.
/// </summary>
public class DialogInfo
{
	public int iPosition;
	public string strFace;
	public Texture2D texFace;
	public string strName;
	public string strWords;
}
