/*
 * Holds small shared types: sound-name string constants, a boss damage ranking row, a guide
 * condition with two string parameters, and callback signatures for social selection, scene-load
 * completion and extra-info display at a Unity Rect.
 */
using UnityEngine;

public static class CommonSound
{
	public const string UI_BUTTON = "yx_ui_dianji";
	public const string UI_CLEARANCE = "yx_ui_tongguan";
	public const string UI_LOGIN_MUSIC = "yy_feijian";
}

public struct BossPlayer
{
	public short	rank;
	public string	name;
	public float	damage;
}

public struct MyGuideCondition
{
	public MyGuide.ECondition	Type;
	public string				Fir_parm;
	public string				Sec_parm;
}

public delegate void OnSelectSocialBodyCallBack( SocialBody role, SocialType type, string social_tag_name );

public delegate void SceneLoadDoneCallFunc();

public delegate void ShowExtraInfoDelegate( SocialBody role, SocialFilter filter, Rect rect );
