/// <summary>
/// A door inside the house. DoorManager never locks it, so the monster always opens it.
/// </summary>
public class DoorOpeningInterior : DoorOpening {
}
