public partial class Interpreter {
    /// <summary>
    /// Reads a 64-bit integer operand and pushes it, wrapped as LongValue, onto registers.
    /// </summary>
    private void PushInt64() {
        long value = this.reader.ReadInt64();

        this.registers.Push(new LongValue(value));
    }
}
