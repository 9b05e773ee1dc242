public partial class Interpreter
{
	private void CompareAndPush()
	{
		int num = 0;
		Operand obj = registers.Pop();
		object obj2 = registers.Pop().GetObject();
		// Second reserved operand is the one checked for null below; reversing order swaps roles.
		object obj3 = obj.GetObject();
		if (obj2 == obj3)
		{
			// Same-object result code; also taken when both operands are null.
			num = 162639382;
		}
		else if (obj2 == null)
		{
			num = 1224973738;
		}
		registers.Push(new IntValue(num));
	}
}
