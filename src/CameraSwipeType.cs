/// <summary>
/// The two ways a camera swipe can move the view.
/// </summary>
public enum CameraSwipeType
{
	Pan,
	Rotate
}
