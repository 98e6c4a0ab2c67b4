/*
 * Boots the app as the root strange context view. It publishes the navigation camera and
 * initializes the service libraries. It then loads the translation file for the device locale, and
 * only after that builds MainContext. It also forwards tracking JSON to the insights service and
 * saves notifications when the app pauses.
 */
using UnityEngine;
using Boomlagoon.JSON;

using Branono;

public class Main : strange.extensions.context.impl.ContextView 
{	
	public static string Language;

	public Camera NavigationCamera;
	public static Camera NAV_CAM;
	
	private void Awake() 
	{
		NAV_CAM = NavigationCamera;
		NavigationCamera.backgroundColor = NavigationConfig.Instance.CameraColor;
		
		AppCenterService.privateKey = "YOUR_APP_CENTER_PRIVATE_KEY";
		BranonoLibraryUnity.Init();
		
		// Configure Language
		SetLanguage(LocalizationService.GetLocale());
		
		context = new MainContext(this);
	}

	/// <summary>
	/// Builds a path such as "Localizations/fr.mo" for locale "fr"; Language is set only after Load
	/// returns.
	/// </summary>
	private void SetLanguage(string language)
	{		
		string path = "Localizations";
		LocalizationService localizationService = ServiceLocator.Instance.Localization;	
		localizationService.Load(path + "/" + language + ".mo");	
		Language = language;
	}
	
	private void OnTrackingRetrieved(string jsonScheme) 
	{		
		Debug.Log("===> Retrieved Tracking <===");
		Debug.Log(jsonScheme);
		
		var json = JSONObject.Parse(jsonScheme);
		var obj = json.GetString("query");
		var data = InsightsSourceDatasBuilder.Build(obj);
		
		ServiceLocator.Instance.Insights.TrackEvent(11000, data, -1);
	}
	
	private void OnApplicationPause(bool pauseStatus) 
	{
		if (pauseStatus) {
			ServiceLocator.Instance.Notification.Save();
		}
	}
}
