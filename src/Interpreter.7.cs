public partial class Interpreter
{
    private void DivideFloats()
    {
        // The first value taken is the top of the stack, which is the divisor; reading it before
        // the dividend keeps the operand order right.
        Operand divisorOperand = registers.Reserve();
        float dividend = registers.Reserve().AsSingle();
        float divisor = divisorOperand.AsSingle();
        registers.AddSlot(new FloatValue(dividend / divisor));
    }

    private void RunDispatchLoop()
    {
        Operand rightOperand = registers.Reserve();
        uint left = registers.Reserve().AsUInt32();
        uint right = rightOperand.AsUInt32();
        // Adding as uint then casting wraps on overflow.
        registers.AddSlot(new IntValue((int)(left + right)));

        short index = reader.ReadShort();
        Operand value = registers[index];
        registers.AddSlot(value.Clone());
    }
}
