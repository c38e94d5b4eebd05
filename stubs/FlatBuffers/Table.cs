// Stands for the class-based FlatBuffers runtime's Table: the base class of generated tables; reads go through Google.FlatBuffers' Table struct.
namespace FlatBuffers
{
	public abstract class Table
	{
		protected int bb_pos;
		protected ByteBuffer bb;

		Google.FlatBuffers.Table Read { get { return new Google.FlatBuffers.Table(bb_pos, bb); } }

		// The field's offset from bb_pos as the vtable gives it, 0 when the field is absent.
		protected int __offset(int vtableOffset) { return Read.__offset(vtableOffset); }

		protected int __indirect(int offset) { return Read.__indirect(offset); }

		protected string __string(int offset) { return Read.__string(offset); }

		protected int __vector_len(int offset) { return Read.__vector_len(offset); }

		protected int __vector(int offset) { return Read.__vector(offset); }

		// Points t at the table the union field (offset from bb_pos) refers to.
		protected TTable __union<TTable>(TTable t, int offset) where TTable : Table
		{
			t.bb_pos = __indirect(offset + bb_pos);
			t.bb = bb;
			return t;
		}
	}
}
