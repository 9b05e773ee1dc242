public partial class Interpreter
{
    private SlotTable slots;
    private InputReader reader;
    private unsafe void WriteDoubleBits()
    {
        long e = reader.ReadInt64();
        // Reuses the raw bits rather than converting the number.
        slots.Push(new DoubleValue(*(double*)&e));
    }
    private void WriteRatio()
    {
        // Divisor is on top, so it pops before the dividend.
        Cell f = slots.Pop();
        double c = slots.Pop().GetDouble();
        double e = f.GetDouble();
        slots.Push(new DoubleValue(c / e));
    }
}
