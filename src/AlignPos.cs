// Where AdjustPos places a control on the UI camera's viewport.
public enum AlignPos {
	None,
	Manual,
	upperLeft,
	upperCenter,
	upperRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	DownLeft,
	DownCenter,
	DownRight,
	Left
}
