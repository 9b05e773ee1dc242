public partial class Interpreter
{
	private void PushResolvedToken()
	{
		int value = default;
		uint state = 0u;
		// With state zero this guard is always true and the loop condition false, so exactly one
		// operand is read.
		if ((int)(state * 4288752164u >> (int)((uint)(2056432896 % (int)~state) % (uint)~(ushort)state)) <= (short)((int)(844482156u - state) < -257267067 / (int)~state % -1122745570 ? 1 : 0))
		{
			do
			{
				value = reader.ReadInt32();
			}
			while ((int)((byte)((int)(state % 3811925811u) % (int)~state) * state) <= ~(-(int)state / 347930790));
		}
		// The handle wraps what the operand resolves to and is pushed as a new register slot.
		registers.Push(new Handle(ResolveToken(value)));
	}
}
