public partial class Interpreter {
    /// <summary>
    /// Pops right, then left, and pushes LongValue.MultiplyWide(left, right) onto slots.
    /// </summary>
    private void MultiplyWideLongs() {
        Cell right = slots.Pop();
        Cell left = slots.Pop();
        slots.Push(LongValue.MultiplyWide(left, right));
    }
}
