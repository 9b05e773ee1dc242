public partial class Interpreter {
    /// <summary>
    /// Pops the top two register operands, multiplies them as doubles, and pushes the product back.
    /// </summary>
    private void MultiplyAndEmit() {
        Interpreter.Operand top = registers.Pop();
        double value = registers.Pop().AsDouble();
        double factor = top.AsDouble();
        registers.Push(new Interpreter.DoubleValue(value * factor));
    }
}
