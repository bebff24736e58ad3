/// <summary>
/// Store ids of an application.
/// </summary>
public class ApplicationPackage {
	public string androidPackage;
	public string iosAppStoreId;
}
