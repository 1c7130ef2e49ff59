/// <summary>
/// Which position a Move animates: localPosition, position, or the RectTransform's anchoredPosition.
/// </summary>
public enum MoveType
{
    LOCAL,
    WORLD,
    ANCHORED
}
