/// Default values of its fields are `None`.
///
/// Specify available types of Input Unit that allows to
/// send any of values in `enum UserInputEvent`.
public enum UserInputType {
	/// Is null
	None,
	/// Default style Virtual Touch Screen.
	Touch,
	/// Default style local Virtual Joystick.
	LeftJoystick,
	/// Default style locked Virtual Joystick.
	RightJoystick
}
