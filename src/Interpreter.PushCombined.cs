public partial class Interpreter
{
    private void PushCombined()
    {
        Cell first = slots.Pop();
        Cell second = slots.Pop();
        // The earlier-pushed cell is passed first and the former top second, so push order is
        // kept.
        slots.Push(IntValue.CF935D93(second, first));
    }
}
