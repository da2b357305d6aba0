/// <summary>
/// Warning state stored by VehicleDetailControl.Init; None is its only value.
/// </summary>
public enum WarningFlag
{
    None
}
