/// <summary>
/// The store's purchase receipt as JSON; a purchase counts only when its Payload is present.
/// </summary>
[System.Serializable]
public class UnifiedReceipt
{
    public string Payload;
}
