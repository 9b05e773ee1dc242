public partial class Interpreter {
    /// <summary>
    /// Pops target first, then value; swapping the two calls reverses the assignment.
    /// </summary>
    private void Link() {
        Interpreter.Operand target = registers.Reserve();
        Interpreter.Operand value = registers.Reserve();
        target.Assign(value);
    }
}
