/// <summary>
/// Named slots from head to bag, declared in this order.
/// </summary>
public enum Slot
{
    head,
    body,
    hand,
    lags,
    steps,
    bag
}
