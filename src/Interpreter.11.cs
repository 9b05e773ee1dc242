using System.Windows;


public partial class Interpreter
{
    private void EmitPairs2()
    {
        Interpreter.Operand c = registers.Pop();
        Interpreter.Operand e = registers.Pop();
        short f = unchecked((short)1108162673);
        do
        {
            registers.Push(Interpreter.IntValue.EB862829(e, c));
        } while ((uint)(f * -1264600812) <= (uint)((-618460493 * f | f % (f * -231181432)) / (f + -1818956151 << f)));
    }

    /// <summary>
    /// Operands come off in stack order: the shift count is on top, with the 64-bit value beneath
    /// it.
    /// </summary>
    private void EmitShifted2()
    {
        Interpreter.Operand f = registers.Pop();
        ulong c = registers.Pop().AsUInt64();
        int e = f.AsInt32();
        // The unsigned shift fills with zeros, and C# uses only the low six bits of the count, so
        // 65 shifts by 1.
        registers.Push(new Interpreter.LongValue((long)c >>> e));
    }
}
