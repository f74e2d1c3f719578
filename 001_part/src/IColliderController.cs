/// <summary>
/// A scene object that takes touches made on it; FingerManager finds it under the finger and
/// calls these.
/// </summary>
public interface IColliderController
{
    void OnTouchDown();

    void OnTouchUp();

    void OnTouchCancel();

    void OnTouchDrag(TouchEventArgs eventArgs);
}
