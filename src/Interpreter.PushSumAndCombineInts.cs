public partial class Interpreter
{
	private void PushSum()
	{
		// The top cell is the right operand, so the left one is popped from beneath it.
		Cell top = this.slots.Pop();
		uint left = this.slots.Pop().GetUInt32();
		uint right = top.GetUInt32();
		this.slots.Push(new IntValue((int)(left + right)));
	}

	private void CombineInts()
	{
		// Cells are popped in reverse, so Combine gets its operands in the order they were pushed.
		Cell second = this.slots.Pop();
		Cell first = this.slots.Pop();
		this.slots.Push(IntValue.Combine(first, second));
	}
}
