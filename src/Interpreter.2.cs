using System.Windows.Forms;

public partial class Interpreter
{
    private void StoreComputedValue()
    {
        int shift;
        uint value;
        ushort mask = unchecked((ushort)(-433941068));
        // The top of the stack is the shift count; the value to shift lies beneath it, so the pop
        // order matters.
        Interpreter.Operand operand = registers.Reserve();
        value = registers.Reserve().AsUInt32();
        shift = operand.AsInt32();
        // The uint shift fills with zeros, and the result is cast back to int.
        registers.AddSlot(new Interpreter.IntValue((int)(value >> (shift & mask - 38293))));
    }
    private void StoreNegatedValue()
    {
        Interpreter.Operand operand = registers.Reserve();
        registers.AddSlot(new Interpreter.DoubleValue(-operand.AsDouble()));
    }
}
