public partial class Interpreter
{
    private void WriteTerminator()
    {
        // The popped top cell is written into slots at index -2.
        Cell top = slots.Pop();
        slots[-2] = top;
        slots.Pop();
        // After a second pop, a byte of 255 is pushed.
        slots.Push(new ByteValue(255));
    }
}
