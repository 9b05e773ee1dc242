public partial class Interpreter
{
    private void ShiftRightUnsignedInt32()
    {
        ushort mask = unchecked((ushort)(-433941068));
        // The shift count sits on top of the stack, so it is popped before the value it shifts.
        Interpreter.Operand operand = registers.Pop();
        uint value = registers.Pop().AsUInt32();
        int shift = operand.AsInt32();
        // Shifting a uint fills with zero bits, and the cast back to int turns results above
        // int.MaxValue negative.
        registers.Push(new Interpreter.IntValue((int)(value >> (shift & mask - 38293))));
    }
    private void StoreNegatedValue()
    {
        Interpreter.Operand operand = registers.Pop();
        // Integer operands are also pushed back as a negated double.
        registers.Push(new Interpreter.DoubleValue(-operand.AsDouble()));
    }
}
