/*
 * Keeps one GameManager object alive across scene loads and hands out the service components
 * attached to it. The first instance to wake marks itself persistent. Any later copy, such as one
 * in a newly loaded scene, destroys its own object.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	private static GameManager instance = null;
	
	void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Each getter calls GetComponent on every use instead of caching, and returns null if that
	/// component is absent.
	/// </summary>
	public UserPlayerPrefs GetUserPlayerPrefs() {
		return GetComponent<UserPlayerPrefs>();
	}
	
	public GameServicesManager GetGameServicesManager() {
		return GetComponent<GameServicesManager>();
	}
	
	public AdmobManager GetAdmobManager() {
		return GetComponent<AdmobManager>();
	}
	
	public Purchaser GetPurchaser() {
		return GetComponent<Purchaser>();
	}
	
	public UnityCustomEvents GetUnityCustomEvents() {
		return GetComponent<UnityCustomEvents>();
	}
	
	public OpenURLManager GetOpenUrlManager() {
		return GetComponent<OpenURLManager>();
	}
	
	public UnityAds GetUnityAds() {
		return GetComponent<UnityAds>();
	}
	
	public LocalisationTexts GetLocalisationTexts() {
		return GetComponent<LocalisationTexts>();
	}
	
	public AudioSource GetGameplaySoundTrack() {
		return GetComponent<AudioSource>();
	}
	
	public ConfigPlayerPrefs GetConfigPlayerPrefs() {
		return GetComponent<ConfigPlayerPrefs>();
	}
	
	public MyCrossPromotion GetMyCrossPromotion() {
		return GetComponent<MyCrossPromotion>();
	}
}
