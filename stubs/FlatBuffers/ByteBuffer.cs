// Stands for the class-based FlatBuffers runtime's ByteBuffer: Google.FlatBuffers' little-endian buffer under the name the generated code uses.
namespace FlatBuffers
{
	public class ByteBuffer : Google.FlatBuffers.ByteBuffer
	{
		public ByteBuffer(byte[] buffer) : base(buffer) { }
	}
}
