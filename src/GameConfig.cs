/*
 * Holds the constants for the server, sharing, analytics, ads and store keys, and picks the API
 * host by build type: debug builds use plain HTTP on port 4445, and other builds use a fixed HTTPS
 * endpoint.
 */
using UnityEngine;
using SimpleJSON;

public class GameConfig {
	/// <summary>
	/// Read on each get; in a debug build, a null server URL falls back to localhost.
	/// </summary>
	public static string Host {
		get {
			if(Debug.isDebugBuild){
				string ls=LocalServer.getServerUrl();
				if (ls==null) {
					ls="localhost";
				}
				return "http://"+ls+":4445";
			} else {
				return "https://cdn-api.example/m3/candy/api";
			}
		}
	}

	public static string ApiPath {
		get {
			if (Debug.isDebugBuild) {
				return "/g/madagascar2";
			} else {
				return "/g/madagascar2";
			}
		}
	}


	/// <summary>
	/// Static field, so it is built once when the class is first used and keeps the Host value of
	/// that moment.
	/// </summary>
	public static string ApiUrl=Host+ApiPath;

	public const string Platform="android";

	public const string GameId="madagascar-circus";
	public const string FacebookAppPrefix="madagascar-circus";
	public const string IronSourceId="YOUR_IRONSOURCE_APP_KEY";
	public const string FacebookGroupId="YOUR_FACEBOOK_GROUP_ID";
	// invite to app
	public const string InviteImage="https://cdn-api.example/m3/seapirate/web/res/Share/madagascar.png";
	public const string ShareCaption="Madagascar Circus";
	public const string ShareImageUrlPrefix="https://cdn-api.example/m3/madagascar/web/res/Share/";
	/// <summary>
	/// Uses the fixed release host rather than Host, so share links do not change in debug builds.
	/// </summary>
	public static string BackendShareUrl{ get {return "https://cdn-api.example/m3/candy/api"+ApiPath+"/fbshare/?q=";} } 
	public static string InviteUrl{ get {return BackendShareUrl+"e30=";} } 

	public static ApplicationPackage PackageId {
		get {
			ApplicationPackage pkg=new ApplicationPackage ();
			pkg.androidPackage = "madagascar.circus";
			pkg.iosAppStoreId = "YOUR_IOS_APP_STORE_ID";
			return pkg;
		}
	}

	public const string DevToDev_AppId="YOUR_DEVTODEV_APP_ID";

	public const string DevToDev_Key="YOUR_DEVTODEV_SECRET_KEY";

	public const string FacebookAdPlacement_DiscoveryBadge="YOUR_FACEBOOK_AD_PLACEMENT_ID";

	public const string GooglePlayPublicKey="YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public const string StorePrefix="";

    

}
