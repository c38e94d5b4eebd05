// Stands for the class-based FlatBuffers runtime's builder: Google.FlatBuffers' builder with the old names (StartObject/EndObject) and this runtime's offset types.
namespace FlatBuffers
{
	public class FlatBufferBuilder : Google.FlatBuffers.FlatBufferBuilder
	{
		public FlatBufferBuilder(int initialSize) : base(initialSize) { }

		public void StartObject(int numfields) { StartTable(numfields); }

		public int EndObject() { return EndTable(); }

		public new VectorOffset EndVector() { return new VectorOffset(base.EndVector().Value); }

		public new StringOffset CreateString(string s) { return new StringOffset(base.CreateString(s).Value); }
	}
}
