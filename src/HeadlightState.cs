/// <summary>
/// Headlight state stored by VehicleDetailControl.Init; None is its only value.
/// </summary>
public enum HeadlightState
{
    None
}
