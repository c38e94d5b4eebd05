// Stands for the class-based FlatBuffers runtime's Struct: the base class of generated structs, read in place at bb_pos.
namespace FlatBuffers
{
	public abstract class Struct
	{
		protected int bb_pos;
		protected ByteBuffer bb;
	}
}
