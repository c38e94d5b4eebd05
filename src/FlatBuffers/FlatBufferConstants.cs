/*
 * Holds the FlatBuffers file identifier length, which the format fixes at four bytes.
 */
namespace FlatBuffers
{
	public static class FlatBufferConstants
	{
		public const int FileIdentifierLength = 4;
	}
}
