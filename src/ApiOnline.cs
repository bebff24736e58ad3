/// <summary>
/// Whether the last call reached the backend.
/// </summary>
public static class ApiOnline {
	public static bool isOnline { get; set; }
}
