/// <summary>
/// Shared enums used by other scripts; order sets the underlying values.
/// </summary>
public enum ConstraintAxis
{
    X,
    Y,
    Z
}

public enum ControlState
{
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers
}
