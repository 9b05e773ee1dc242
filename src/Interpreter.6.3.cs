public partial class Interpreter {
    private void DivideFloats2() {
        // Top of stack is the divisor, so it is popped first.
        Interpreter.Operand f = registers.Pop();
        float c;
        float e = registers.Pop().AsSingle();
        c = f.AsSingle();
        // A zero divisor yields NaN here, not an exception.
        registers.Push(new Interpreter.FloatValue(e % c));
    }
}
