public partial class Interpreter
{
	private void CompareAndPush()
	{
		int result = 0;
		Operand first = registers.Pop();
		object second = registers.Pop().GetObject();
		// Second popped operand is the one checked for null below; reversing order swaps roles.
		object firstValue = first.GetObject();
		if (second == firstValue)
		{
			// Same-object result code; also taken when both operands are null.
			result = 162639382;
		}
		else if (second == null)
		{
			result = 1224973738;
		}
		registers.Push(new IntValue(result));
	}
}
