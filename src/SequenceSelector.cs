/// <summary>
/// includes selector logic for the sequence
/// </summary>
public class SequenceSelector : Selector {
   /// <summary>
   /// Adds nothing over Selector.
   /// </summary>
   public SequenceSelector() {}
}
