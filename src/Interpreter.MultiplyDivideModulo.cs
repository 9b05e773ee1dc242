public partial class Interpreter
{
    /// <summary>
    /// The right operand comes off the stack first because it was pushed last; both values become
    /// single-precision floats before multiplying.
    /// </summary>
    private void MultiplyFloats()
    {
        Operand right = registers.Pop();
        float left = registers.Pop().AsSingle();
        float rightValue = right.AsSingle();
        registers.Push(new FloatValue(left * rightValue));
    }

    private void DivideLongs()
    {
        // The divisor sits on top of the stack, above the dividend, so it is popped first.
        Operand divisor = registers.Pop();
        Operand dividend = registers.Pop();
        registers.Push(LongValue.Divide(dividend, divisor));
    }

    private void ModuloInts()
    {
        // Pops in the same order as division: the top of the stack is the divisor.
        Operand divisor = registers.Pop();
        Operand dividend = registers.Pop();
        registers.Push(IntValue.Modulo(dividend, divisor));
    }
}
