public partial class Interpreter
{
    private void PushShiftedValue()
    {
        // The shift count sits on top of the stack, above the value being shifted.
        Operand shiftOperand = registers.Pop();
        ulong value = registers.Pop().AsULong();
        int shift = shiftOperand.AsInt();
        // The unsigned shift fills with zeros, and a count of 65 masks to 1.
        registers.Push(new LongValue((long)(value >> (shift & 63))));
    }
}
