// Stand-in for Unity's platform services (Application, Time, Screen, Input, PlayerPrefs, Debug, Resources, WWW):
// driven by the host; PlayerPrefs is a text file whose path the host sets, written at Save and at quit; WWW is a
// real HTTP request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

public static class Application {
	public static bool runInBackground;

	/// <summary>
	/// Always Android in this stub, where Unity reports the device it runs on.
	/// </summary>
	public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	public static SystemLanguage systemLanguage { get { return Host.myLanguage; } }
	public static int loadedLevel { get { return Host.myLoadedLevel; } }

	public static void OpenURL(string url) { Host.report("url " + url); }
	public static void LoadLevel(int level) { Host.myPendingLevel = level; }

	public static AsyncOperation LoadLevelAsync(int level) {
		Host.myPendingLevel = level;
		Host.myPendingLoad = new AsyncOperation();
		return Host.myPendingLoad;
	}
}

public class AsyncOperation {
	public bool isDone;
}

public class WaitForSeconds {
	internal float mySeconds;

	public WaitForSeconds(float seconds) { mySeconds = seconds; }
}

public static class Time {
	/// <summary>
	/// Fixed at 30 frames a second: deltaTime never varies, and time is the frame count over 30.
	/// </summary>
	public static float deltaTime { get { return 1f / 30f; } }
	public static float time { get { return Host.myFrame / 30f; } }
}

public static class Screen {
	/// <summary>
	/// Fixed at 640x960, whatever the window.
	/// </summary>
	public static int width { get { return 640; } }
	public static int height { get { return 960; } }
}

public struct Touch {
	public Vector2 position;
}

public static class Input {
	/// <summary>
	/// A held mouse counts as one touch, unlike Unity, where mouse input is not counted in
	/// touchCount.
	/// </summary>
	public static int touchCount { get { return Host.myMouseHeld ? 1 : 0; } }
	public static Vector3 mousePosition { get { return new Vector3(Host.myMousePosition.x, Screen.height - Host.myMousePosition.y, 0); } }

	public static Touch GetTouch(int index) { Touch t = new Touch(); t.position = mousePosition; return t; }
	public static bool GetMouseButtonDown(int button) { return button == 0 && Host.myMouseDown; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && Host.myMouseUp; }
	public static bool GetMouseButton(int button) { return button == 0 && Host.myMouseHeld; }
}

public static class iPhoneInput {
	public static int touchCount { get { return Input.touchCount; } }
}

public static class iPhoneSettings {
	public static string systemVersion { get { return Environment.OSVersion.Version.ToString(); } }
	public static string model { get { return "stand-in"; } }
}

public static class Debug {
	public static void Log(object message) { Host.report("log " + message); }
}

public static class Resources {
	private static Dictionary<string, GameObject> myPlaceholders = new Dictionary<string, GameObject>();

	/// <summary>
	/// An unknown path gives a new placeholder prefab, cached per path, where Unity returns null.
	/// </summary>
	public static Object Load(string path) {
		GameObject go;
		if (Host.myPrefabs.TryGetValue(path, out go) || myPlaceholders.TryGetValue(path, out go)) {
			return go;
		}
		go = Host.newPrefab(path.Substring(path.LastIndexOf('/') + 1));
		Host.addPlaceholderParts(go);
		myPlaceholders[path] = go;
		return go;
	}

	/// <summary>
	/// Empty, so nothing is freed, unlike Unity.
	/// </summary>
	public static void UnloadUnusedAssets() {
	}
}

public static class PlayerPrefs {
	private static Dictionary<string, string> myValues;

	public static int GetInt(string key) { int v; int.TryParse(GetString(key), out v); return v; }
	public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	public static string GetString(string key) { return GetString(key, string.Empty); }

	public static string GetString(string key, string defaultValue) {
		string v;
		return values().TryGetValue(key, out v) ? v : defaultValue;
	}

	public static void SetString(string key, string value) { values()[key] = value; }

	public static void Save() {
		if (Host.myPrefsPath == null) {
			return;
		}
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, string> kv in values()) {
			sb.Append(kv.Key).Append('\t').Append(kv.Value).Append('\n');
		}
		File.WriteAllText(Host.myPrefsPath, sb.ToString());
	}

	internal static void reset() { myValues = null; }

	private static Dictionary<string, string> values() {
		if (myValues == null) {
			myValues = new Dictionary<string, string>();
			if (Host.myPrefsPath != null && File.Exists(Host.myPrefsPath)) {
				foreach (string line in File.ReadAllLines(Host.myPrefsPath)) {
					int tab = line.IndexOf('\t');
					if (tab > 0) {
						myValues[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
		}
		return myValues;
	}
}

public class WWWForm {
	private StringBuilder myData = new StringBuilder();

	public Hashtable headers {
		get {
			Hashtable h = new Hashtable();
			h["Content-Type"] = "application/x-www-form-urlencoded";
			return h;
		}
	}

	public byte[] data { get { return Encoding.UTF8.GetBytes(myData.ToString()); } }

	public void AddField(string fieldName, string value) {
		if (myData.Length > 0) {
			myData.Append('&');
		}
		myData.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
	}
}

public class WWW {
	private Task<byte[]> myTask;
	private string myText;
	private Texture2D myTexture;

	public WWW(string url) : this(url, null, null) {
	}

	public WWW(string url, byte[] postData, Hashtable headers) {
		myTask = Task.Run(() => fetch(url, postData, headers));
	}

	public bool isDone { get { return myTask.IsCompleted; } }
	public string text { get { finish(); return myText; } }
	public Texture2D texture { get { finish(); return myTexture; } }

	/// <summary>
	/// Copies only the width and height read from a PNG header, where Unity also loads the pixels
	/// and accepts JPG too.
	/// </summary>
	public void LoadImageIntoTexture(Texture2D tex) {
		finish();
		if (myTexture) {
			tex.width = myTexture.width;
			tex.height = myTexture.height;
		}
	}

	internal void finish() {
		if (myText != null) {
			return;
		}
		byte[] body = null;
		try {
			body = myTask.Result;
		} catch (Exception) {
		}
		myText = body == null ? string.Empty : Encoding.UTF8.GetString(body);
		if (body != null && body.Length >= 24 && body[1] == 'P' && body[2] == 'N' && body[3] == 'G') {
			myTexture = new Texture2D(bigEndian(body, 16), bigEndian(body, 20), TextureFormat.ARGB32, false);
		}
	}

	private static int bigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

	private static async Task<byte[]> fetch(string url, byte[] postData, Hashtable headers) {
		HttpClientHandler handler = new HttpClientHandler();
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		handler.UseProxy = !string.IsNullOrEmpty(proxy);
		if (handler.UseProxy) {
			handler.Proxy = new WebProxy(proxy);
		}
		using (HttpClient client = new HttpClient(handler)) {
			client.Timeout = TimeSpan.FromSeconds(3);
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) {
				request.Content = new ByteArrayContent(postData);
			}
			if (headers != null) {
				foreach (DictionaryEntry h in headers) {
					if ((string)h.Key == "Content-Type") {
						if (request.Content != null)
						request.Content.Headers.TryAddWithoutValidation("Content-Type", (string)h.Value);
					} else {
						request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
					}
				}
			}
			HttpResponseMessage response = await client.SendAsync(request);
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsByteArrayAsync();
		}
	}
}

}
