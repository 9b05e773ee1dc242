public partial class Interpreter
{
	/// <summary>
	/// Reads a signed 16-bit value and pushes it onto registers as a ShortValue.
	/// </summary>
	private void PushInt16()
	{
		short value = this.reader.ReadInt16();
		this.registers.Push(new Interpreter.ShortValue(value));
	}
}
