public partial class Interpreter
{
    private void NotifyCell()
    {
        Operand operand = registers.Pop();
        // Binds the popped operand's object to this interpreter.
        registers.Push(new Binding(operand.GetObject(), this));
        return;
    }

    private void EmitCell()
    {
        Operand operand = registers.Pop();
        // Pop then push keeps register stack depth unchanged.
        registers.Push(operand.ToDefault());
        return;
    }
}
