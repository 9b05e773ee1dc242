public partial class Interpreter
{
private void SendCombinedLong()
{
Interpreter.Operand operand = this.registers.Reserve();
ulong first = ~this.registers.Reserve().AsUInt64();
ulong second = ~operand.AsUInt64();
// Equals ~(a & b), so this pushes the NAND of both values.
this.registers.AddSlot(new Interpreter.LongValue((long)(first | second)));
}
}
