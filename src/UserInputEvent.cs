/// Events that a UserInput can send.
public enum UserInputEvent {
	/// No event.
	None,
	/// The UserInput is disabled.
	Disable,
	/// The UserInput is initialized.
	Init,
	/// The UserInput is paused.
	Pause,
	///  The UserInput is resumed after pause.
	Resume,
	/// The event of finger down on screen. This is not used by VirtualJoystick.
	Down,
	/// The UserInput is pressed.
	Press,
	/// The UserInput is released.
	Up,
	/// Auto move starts (auto jump).
	InitAuto,
	/// Auto move stops.
	StopAuto
}
