public partial class Interpreter
{
    /// <summary>
    /// Pops two operands and pushes their bitwise NOR as a long.
    /// </summary>
    private void PushLongNor()
    {
        Operand right = registers.Pop();
        ulong left = ~registers.Pop().AsULong();
        ulong rightBits = ~right.AsULong();
        // By De Morgan, ~a & ~b equals ~(a | b); for example, 1 and 2 give ~3.
        registers.Push(new LongValue((long)(left & rightBits)));
    }
}
