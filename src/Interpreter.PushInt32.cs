public partial class Interpreter
{
	/// <summary>
	/// Reads a 32-bit integer from reader and pushes it onto slots as an IntValue.
	/// </summary>
	private void PushInt32()
	{
		int value = reader.ReadInt32();
		slots.Push(new IntValue(value));
	}
}
