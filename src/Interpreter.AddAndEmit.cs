public partial class Interpreter
{
    private void AddAndEmit()
    {
        // The top of the stack is the right operand and the value beneath it is the left.
        Operand operand = registers.Pop();
        double x = registers.Pop().AsDouble();
        double y = operand.AsDouble();
        registers.Push(new DoubleValue(x + y));
    }
}
