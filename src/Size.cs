/// <summary>
/// A width and a height in pixels.
/// </summary>
public struct Size {
	public float width;
	public float height;

	public Size(float width, float height) {
		this.width = width;
		this.height = height;
	}
}
