public partial class Interpreter
{
    /// <summary>
    /// Each method pops the right and then the left operand from the register stack, and pushes one
    /// result: a wide product or a long sum.
    /// </summary>
    private void MultiplyWideInts()
    {
        Operand right = registers.Pop();
        Operand left = registers.Pop();
        registers.Push(IntValue.MultiplyWide(left, right));
    }

    private void AddLongs()
    {
        Operand right = registers.Pop();
        ulong left = registers.Pop().AsULong();
        ulong value = right.AsULong();
        // Adds the operands as unsigned values, then casts the bits back to long.
        registers.Push(new LongValue((long)(left + value)));
    }
}
