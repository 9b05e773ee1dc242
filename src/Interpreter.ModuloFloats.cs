public partial class Interpreter {
    /// <summary>
    /// Replaces the top two stack operands with their float remainder, which takes the dividend's
    /// sign.
    /// </summary>
    private void ModuloFloats() {
        // The divisor is on top, so it is popped first: pushing 7 then 2 gives 1.
        Interpreter.Operand divisorOperand = registers.Pop();
        float dividend = registers.Pop().AsSingle();
        float divisor = divisorOperand.AsSingle();
        registers.Push(new Interpreter.FloatValue(dividend % divisor));
    }
}
