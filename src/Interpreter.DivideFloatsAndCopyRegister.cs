public partial class Interpreter
{
    /// <summary>
    /// The divisor is on top of the stack, so it is popped first: pushing 6 and then 3 yields 2.
    /// </summary>
    private void DivideFloats()
    {
        Operand divisorOperand = registers.Pop();
        float dividend = registers.Pop().AsSingle();
        float divisor = divisorOperand.AsSingle();
        registers.Push(new FloatValue(dividend / divisor));
    }

    private void AddAndCopyRegister()
    {
        Operand rightOperand = registers.Pop();
        uint left = registers.Pop().AsUInt32();
        uint right = rightOperand.AsUInt32();
        // Unsigned addition wraps on overflow before the result is cast back to int.
        registers.Push(new IntValue((int)(left + right)));

        short index = reader.ReadShort();
        // This index applies to the stack after the sum is pushed.
        Operand value = registers[index];
        registers.Push(value.Clone());
    }
}
