public partial class Interpreter {
    private void Link() {
        // The target is popped first, so it must be pushed after the value.
        Interpreter.Operand target = registers.Pop();
        Interpreter.Operand value = registers.Pop();
        target.Assign(value);
    }
}
