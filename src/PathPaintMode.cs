/// <summary>
/// Eight paint modes in which values 4 to 7 repeat 0 to 3 with clipping added.
/// </summary>
internal enum PathPaintMode
{
	Fill,
	Stroke,
	FillThenStroke,
	Neither,
	FillClip,
	StrokeClip,
	FillThenStrokeClip,
	NeitherClip
}
