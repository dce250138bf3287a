/*
 * Fetches a line-based list of banners, picks one at random, downloads its image and grows the
 * object to show it; a tap opens the link for the current platform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Banner : MonoBehaviour
{
	public string jsonUrl = "https://banner-host.example/banner.json";
	private UITexture uiTexture;
	private string bannerUrl = string.Empty;
	private string iOSLink = string.Empty;
	private string AndroidLink = string.Empty;

	public static int score = 0;

	void Awake()
	{
		uiTexture = GetComponent<UITexture>();
	}

	IEnumerator LoadJson()
	{
		// The query adds the current millisecond, which varies the URL between requests, plus the
		// static score.
		string time = "?t=" + System.DateTime.Now.Millisecond.ToString () +"&s="+score.ToString();

		WWW www = new WWW(jsonUrl + time);
		yield return www;
		
		if(string.IsNullOrEmpty(www.error))
		{
			List<string> bannerParams = www.text.Split('\n').ToList();
			for(int i=0;i<bannerParams.Count;i++){
				// Keeps only lines with exactly three comma-separated fields (image URL, iOS link,
				// Android link); decrementing i rechecks the line that shifts into this slot.
				if(bannerParams[i].Split(',').Length!=3){
					bannerParams.RemoveAt(i--);
				}
			}
			if(bannerParams.Count==0){
				yield break;
			}
			int no = Random.Range(0,bannerParams.Count);
			string[] stArrayData = bannerParams[no].Split(',');
			bannerUrl = stArrayData[0];
			iOSLink = stArrayData[1];
			AndroidLink = stArrayData[2];	
			
			StartCoroutine(LoadTexture());
		}
	}

	IEnumerator LoadTexture()
	{
		string time = "?t=" + System.DateTime.Now.Millisecond.ToString ();
		WWW www = new WWW(bannerUrl + time);
		yield return www;
		
		if(string.IsNullOrEmpty(www.error))
		{
			uiTexture.mainTexture = www.texture;
			iTween.ScaleTo(gameObject,iTween.Hash("x",500f,"y",100f,"time",0.3f));
		}
	}

	void OnEnable () {
		// A scale of (0,0,1) hides the banner until its texture loads and ScaleTo enlarges it.
		transform.localScale = Vector3.forward;
		StartCoroutine(LoadJson());
	}

	void Click () {
		// Other platforms open nothing, and both links stay empty until a banner has loaded.
		if(Application.platform==RuntimePlatform.Android){
			Application.OpenURL(AndroidLink);
		}
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			Application.OpenURL(iOSLink);
		}
	}



}
