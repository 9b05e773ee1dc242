public partial class Interpreter
{
    private void PushPair()
    {
        Operand first = registers.Pop();
        Operand second = registers.Pop();
        // Binds the top operand's value to the operand beneath it, which is kept as an operand
        // rather than a value.
        registers.Push(new Binding(first.GetValue(), second));
    }

    private void PushDoubleSum()
    {
        // The top of the stack is the right addend; the left addend sits beneath it and converts
        // to double first.
        Operand right = registers.Pop();
        double left = registers.Pop().AsDouble();
        double rightValue = right.AsDouble();
        registers.Push(new DoubleValue(left + rightValue));
    }
}
