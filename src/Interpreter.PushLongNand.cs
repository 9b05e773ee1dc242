public partial class Interpreter
{
/// <summary>
/// Pops two operands and pushes their 64-bit NAND as a long.
/// </summary>
private void PushLongNand()
{
Interpreter.Operand operand = this.registers.Pop();
ulong first = ~this.registers.Pop().AsUInt64();
ulong second = ~operand.AsUInt64();
// ~a | ~b equals ~(a & b) by De Morgan's law.
this.registers.Push(new Interpreter.LongValue((long)(first | second)));
}
}
