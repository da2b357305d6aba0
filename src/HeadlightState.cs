public enum HeadlightState
{
    None,
    Low,
    High
}
