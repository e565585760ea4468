/// <summary>
/// A window opens and closes as a door does, and answers the same messages.
/// </summary>
public class WindowOpening : DoorOpening {

	public bool windowOppened {
		get {
			return doorOppened;
		}
	}

	public void OpenWindow () {
		OpenDoor();
	}
}
