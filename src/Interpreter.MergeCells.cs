public partial class Interpreter
{
    private void MergeCells()
    {
        // The top cell is the right operand, so it pops first.
        Cell right = slots.Pop();
        Cell left = slots.Pop();
        // Net stack depth drops by one.
        slots.Push(Combiner.B39FEABA(left, right));
    }
}
