public partial class Interpreter
{
    private void ShiftLeftInt64()
    {
        // The count sits above the value, so it pops first.
        Cell count = slots.Pop();
        long value = slots.Pop().GetInt64();
        int shift = count.GetInt32();
        // C# keeps only shift's low six bits: 65 shifts by 1.
        slots.Push(new LongValue(value << shift));
    }
}
