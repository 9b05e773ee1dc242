public partial class Interpreter
{
    private void EmitPairs2()
    {
        // The right operand is on top of the stack, so it is popped first.
        Interpreter.Operand right = registers.Pop();
        Interpreter.Operand left = registers.Pop();
        short f = unchecked((short)1108162673);
        do
        {
            // The do-while body runs at least once before its condition is tested.
            registers.Push(Interpreter.IntValue.EB862829(left, right));
        } while ((uint)(f * -1264600812) <= (uint)((-618460493 * f | f % (f * -231181432)) / (f + -1818956151 << f)));
    }

    private void ShiftRightUnsignedInt64()
    {
        Interpreter.Operand shiftOperand = registers.Pop();
        ulong value = registers.Pop().AsUInt64();
        int shift = shiftOperand.AsInt32();
        // >>> fills the high bits with zeros, and C# masks the count to six bits, so a shift of 65
        // shifts by 1.
        registers.Push(new Interpreter.LongValue((long)value >>> shift));
    }
}
