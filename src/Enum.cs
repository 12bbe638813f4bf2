/// <summary>
/// Control and constraint states; no script here uses them, and their order sets the underlying values.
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
