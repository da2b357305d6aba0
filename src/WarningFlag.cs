public enum WarningFlag
{
    None,
    Left,
    Right,
    Both
}
