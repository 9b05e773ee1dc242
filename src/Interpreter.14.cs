public partial class Interpreter
{
	private void EmitShortPair()
	{
		// The signed 16-bit operand comes next in the instruction stream.
		short num4 = this.reader.ReadInt16();
		this.registers.Push(new Interpreter.ShortValue(num4));
	}
}
