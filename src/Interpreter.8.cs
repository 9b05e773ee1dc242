public partial class Interpreter {
    private void MultiplyAndEmit() {
        double factor;
        // Pops the top operand first; the second pop is the one beneath.
        Interpreter.Operand top = registers.Reserve();
        double value = registers.Reserve().AsDouble();
        factor = top.AsDouble();
        registers.AddSlot(new Interpreter.DoubleValue(value * factor));
    }
}
