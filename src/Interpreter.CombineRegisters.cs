public partial class Interpreter
    {
private void CombineRegisters()
    {
// The top cell is the right operand, since it was pushed last.
Interpreter.Cell right = this.slots.Pop();
Interpreter.Cell left = this.slots.Pop();
this.slots.Push(Interpreter.Combiner.SelectQuinary(left, right));
}
}
