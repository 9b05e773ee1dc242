public partial class Interpreter
{
    /// <summary>
    /// Pops two operands, pushes their 32-bit NAND (~a | ~b equals ~(a &amp; b)) as an int, then
    /// pushes the next byte read.
    /// </summary>
    private void PushBitwiseResult()
    {
        Operand right = registers.Pop();
        uint left = ~registers.Pop().AsUInt32();
        uint rightBits = ~right.AsUInt32();
        registers.Push(new IntValue((int)(left | rightBits)));
        byte value = reader.ReadByte();
        registers.Push(new ByteValue(value));
    }
}
