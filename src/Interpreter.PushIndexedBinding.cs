public partial class Interpreter {
  /// <summary>
  /// Replaces the top index and the value beneath it with one Binding.
  /// </summary>
  void PushIndexedBinding()
  {
    // The index is on top, so it must pop before the value.
    Cell first = this.slots.Pop();
    Cell second = this.slots.Pop();
    this.slots.Push(new Binding(second.GetBoxedValue(), first.GetInt32()));
  }
}
