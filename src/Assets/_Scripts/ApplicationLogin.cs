/*
 * Posts app and device details to a server when the component starts, saves the user ID the server
 * returns, and reads house-ad settings (link, image URL and frequency in minutes) from the XML
 * reply, downloading the image when its URL changes. When myNeedShowAds is set, process decides
 * whether enough minutes have passed since the last shown ad and saves that time in PlayerPrefs.
 * While an ad is showing, detect opens its link on a click. The login coroutine and these methods
 * share the public fields.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class ApplicationLogin : MonoBehaviour {
    string mySpalsUserID;
	public WWW  myWWWImage;
	public Texture2D myImageTexture;
	public bool myImageLoad;
	public bool myLoadingImage;

	public string myHouseAdsLinkURL;
	public int myHouseAdsFreq;
	public string myHouseAdsImageURL;
	public DateTime myLastShowAdsTime;
	public bool myNeedShowAds;
	public bool myShowAds;
	void Start(){
		startLogin();
	}
	public void startLogin(){
		StartCoroutine( login() );

		// The last show time is stored as a tick-count string. The default "0" gives tick zero, so
		// the first check passes once the frequency allows it.
		string temp=PlayerPrefs.GetString("KEY_LAST_HOUSE_ADS_TIME","0");
		long ticks = long.Parse(temp);
		myLastShowAdsTime= new DateTime(ticks);

	}
	public void process(){
		if(!myNeedShowAds){
			return;
		}
		// The request flag is cleared on every call, even when a later check turns the ad down, so
		// each request gets one try.
		myNeedShowAds=false;

		if(!myImageLoad){
			return;
		}
		if(myHouseAdsFreq==0){
			return;
		}
		if(myShowAds){
			return;
		}
		// Example: last shown at 10:00 with a frequency of 15 gives 10:15, and any call before
		// then returns without showing.
		DateTime showAdsTime= new DateTime(myLastShowAdsTime.Ticks);
		showAdsTime=showAdsTime.AddMinutes(myHouseAdsFreq);
		if(DateTime.Now<showAdsTime){
			return;
		}
		myShowAds=true;
		myNeedShowAds=false;
		myLastShowAdsTime=DateTime.Now;

		// Saving the ticks makes the interval last across app restarts.
		long ticks = myLastShowAdsTime.Ticks;
		PlayerPrefs.SetString("KEY_LAST_HOUSE_ADS_TIME",ticks.ToString());


	}
	public bool detect(){
		if( myShowAds == false){
			return false;
		}
		if(Input.GetMouseButtonDown(0)){
			myShowAds=false;
			Application.OpenURL("http://"+myHouseAdsLinkURL);
			return true;
		} 
		return false;
	}
	/// <summary>
	/// Returns the text of the first descendant element with this tag, or null when there is none.
	/// </summary>
	public string findNodeValue(XmlElement root,string key){
		XmlNodeList list =root.GetElementsByTagName(key);
		if(list != null && list.Count > 0 && list.ToString().Length > 0) {
			XmlElement nod=(XmlElement) list.Item(0);
			return nod.FirstChild.Value;
		}
		return null;
	}
	IEnumerator login(){
		WWWForm form = new WWWForm();
		Hashtable headers = form.headers;

		mySpalsUserID=PlayerPrefs.GetString("KEY_SPALS_ID");
		// Builds an HTTP Basic Authorization value from user:password encoded in Base64.
		string auth = "Basic " + System.Convert.ToBase64String(System.Text.ASCIIEncoding.ASCII.GetBytes("API_USER" + ":"+"API_PASSWORD"));
		form.AddField("pn", "com.example.crazyboss");
		form.AddField("pv", "1.0.0");
		form.AddField("ov", iPhoneSettings.systemVersion);
		form.AddField("model", iPhoneSettings.model);
		form.AddField("lang", LocalizationManager.getLang());
		// The id field is sent only when an ID was saved before. A first run posts without it and
		// stores the USERID from the reply.
		if(mySpalsUserID!=string.Empty){
			form.AddField("id", mySpalsUserID);
			
		}
		Debug.Log("UserID=" + mySpalsUserID);
		headers.Add("Authorization", auth);
		WWW w = new WWW("http://www.game-server.example/spals/post/post_android.php",form.data,headers);
		yield return w;
		bool needLoad=false;
		while(true){
			if(w.isDone){
				if(w.text!=string.Empty){
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					// The reply is wrapped in a ROOT element so several top-level elements parse
					// as one document. A null XmlResolver keeps external resources from being
					// resolved.
					doc.Load(new StringReader("<ROOT>" + w.text+"</ROOT>"));
					XmlNodeList rootList = doc.ChildNodes;
					
					XmlElement root=(XmlElement) rootList.Item(0);
					XmlNodeList userID= root.GetElementsByTagName("USERID");
					if(userID != null && userID.Count > 0 && userID.ToString().Length > 0) {
						XmlElement nod=(XmlElement) userID.Item(0);
						mySpalsUserID = nod.FirstChild.Value;
						PlayerPrefs.SetString("KEY_SPALS_ID",mySpalsUserID);
					}
					//HouseAds
					XmlNodeList ads= root.GetElementsByTagName("HOUSEAD");
					// House-ad settings are read only while no ad is showing. A missing tag keeps
					// the earlier value.
					if(ads != null && myShowAds==false) {
						XmlElement nod=(XmlElement) ads.Item(0);
						if(nod!=null){
							string urlLink = findNodeValue(nod,"LINK_URL");
							string imageLink = findNodeValue(nod,"IMG_URL");
							string frequency=findNodeValue(nod,"FREQUENCY");
							if(urlLink!=null){
								myHouseAdsLinkURL=urlLink;
							}
							if(frequency!=null){
								myHouseAdsFreq=int.Parse(frequency);
							}
							if(imageLink!=null){
								// The image is downloaded again only when its URL differs from the
								// current one. A first reply always differs from the still-null
								// field.
								if(imageLink.CompareTo(myHouseAdsImageURL)!=0){
									myHouseAdsImageURL=imageLink;
									needLoad=true;
								}
							}
						}
					}
				}
				break;
			}
		}
		if(needLoad){
			// Waits until no other image download is marked as running before starting this one.
			while(true){
				if(myLoadingImage==false){
					break;
				}
			}
			// myImageLoad stays false until the texture is filled, so process won't show an ad
			// whose image is only partly loaded.
			myImageLoad=false;
			myLoadingImage=true;
			myWWWImage = new WWW("http://"+myHouseAdsImageURL);
			yield return myWWWImage;
			while(true){
				if(myWWWImage.isDone){
					myImageLoad=true;
					// The texture takes the downloaded image's size and uses ARGB32 without
					// mipmaps.
					myImageTexture = new Texture2D(myWWWImage.texture.width, myWWWImage.texture.height, TextureFormat.ARGB32, false);
					myWWWImage.LoadImageIntoTexture(myImageTexture);
					break;
				}
			}
			myLoadingImage=false;
		}
		
	}

}
