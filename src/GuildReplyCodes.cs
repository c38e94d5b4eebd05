// Failure results of the guild replies GuildManager reads, under the guild windows' names; like
// the codes in MessageCode they count on from -3, below stExceptionFailure.

public static class CreateGuildGUI
{
	/// <summary>
	/// Results -3 to -8 of the create-guild reply. The same numbers mean other things in the
	/// classes below, so a code has to be matched against the class for the request it answers.
	/// </summary>
	public const short CREATEGUILD_HASGUILD = -3;
	public const short CREATEGUILD_LIMITMAX = -4;
	public const short CREATEGUILD_BADNAME = -5;
	public const short CREATEGUILD_NOVALUE = -6;
	public const short CREATEGUILD_LOWLEVEL = -7;
	public const short CREATEGUILD_DUPLICATENAME = -8;
}

/// <summary>
/// Response failures run -3 to -7. Here HASGUILD is -3, the same value as CREATEGUILD_HASGUILD
/// above.
/// </summary>
public static class ResponseGuildCreateEventGUI
{
	public const short RESPONSE_HASGUILD = -3;
	public const short RESPONSE_NOFIND = -4;
	public const short RESPONSE_CAMP = -5;
	public const short RESPONSE_HASMAX = -6;
	public const short RESPONSE_LOWLEVEL = -7;
}

public static class QuitGuildGUI
{
	public const short QUIT_NOEMPTY = -3;
}

/// <summary>
/// Apply failures fill -3 to -10 without gaps.
/// </summary>
public static class AddMemberGUI
{
	public const short APPLY_NOSPACE = -3;
	public const short APPLY_NOTVOID = -4;
	public const short APPLY_NOTEXIST = -5;
	public const short APPLY_NOTESPACE = -6;
	public const short APPLY_LOWLV = -7;
	public const short APPLY_NOCAMP = -8;
	public const short APPLY_HASAPPLY = -9;
	public const short APPLY_CREATING = -10;
}

public static class GuildMemberManageGUI
{
	/// <summary>
	/// GETGUILDAPPLYS_NORIGHT and INVITE_NORIGHT are both -3, but they answer two different
	/// requests, so they never meet in one reply.
	/// </summary>
	public const short GETGUILDAPPLYS_NORIGHT = -3;
	public const short INVITE_NORIGHT = -3;
	public const short INVITE_NOROOM = -4;
	public const short INVITE_NOFREE = -5;
	public const short INVITE_NOONLINE = -6;
	public const short INVITE_NOLEVEL = -7;
	public const short INVITE_NOCAMP = -8;
}

public static class InviteJoinGuildGUI
{
	public const short TOANWSER_NOROOM = -3;
	public const short TOANWSER_HAVEGUILD = -4;
	public const short TOANWSER_CAMP = -5;
	public const short TOANWSER_LOWLEVEL = -6;
}

public static class GuildMatchGUI
{
	/// <summary>
	/// The only failure listed for the match reply.
	/// </summary>
	public const short NO_MATCH_EVENT = -3;
}
