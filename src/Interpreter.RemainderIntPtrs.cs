public partial class Interpreter
{
    private void RemainderIntPtrs()
    {
        // Divisor is popped first because it was pushed last, above the dividend.
        Operand divisor = registers.Pop();
        Operand dividend = registers.Pop();
        registers.Push(BinaryOps.Remainder(dividend, divisor));
    }
}
