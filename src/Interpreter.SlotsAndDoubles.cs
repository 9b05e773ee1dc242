public partial class Interpreter
{
    private SlotTable slots;
    private InputReader reader;
    private unsafe void PushDoubleBits()
    {
        long bits = reader.ReadInt64();
        // Reinterprets the raw 64 bits as a double without numeric conversion.
        slots.Push(new DoubleValue(*(double*)&bits));
    }
    private void DivideDoubles()
    {
        // The divisor is on top, so it pops first; the dividend was pushed before it.
        Cell divisorCell = slots.Pop();
        double dividend = slots.Pop().GetDouble();
        double divisor = divisorCell.GetDouble();
        slots.Push(new DoubleValue(dividend / divisor));
    }
}
