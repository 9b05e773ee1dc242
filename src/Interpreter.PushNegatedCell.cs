public partial class Interpreter
{
    /// <summary>
    /// Replaces the top slot with its negated value, always pushed as a DoubleValue.
    /// </summary>
    private void PushNegatedCell()
    {
        Interpreter.Cell cell = this.slots.Pop();
        this.slots.Push(new DoubleValue(-cell.GetDouble()));
    }
}
