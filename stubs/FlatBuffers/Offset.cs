// Stands for the class-based FlatBuffers runtime's offsets: typed offsets of tables (classes), strings and vectors in a builder's buffer.
namespace FlatBuffers
{
	public struct Offset<T> where T : class
	{
		public int Value;
		public Offset(int value) { Value = value; }
	}

	public struct StringOffset
	{
		public int Value;
		public StringOffset(int value) { Value = value; }
	}

	public struct VectorOffset
	{
		public int Value;
		public VectorOffset(int value) { Value = value; }
	}
}
