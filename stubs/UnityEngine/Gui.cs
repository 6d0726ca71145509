// Stand-in for Unity's immediate GUI: nothing is drawn; each call is recorded for the host, and Button answers
// the host's clicks (press and release both inside its rect, the first button of the frame takes the click).
// OnGUI runs once a frame, as the frame's repaint: Event.current is always a Repaint event.
using System.Collections.Generic;

namespace UnityEngine {

public class Drawn {
	public string myKind;
	public string myName;
	public Rect myRect;
	public string myText;

	public override string ToString() {
		return myKind + " " + myName + " " + myRect + (string.IsNullOrEmpty(myText) ? string.Empty : " \"" + myText + "\"");
	}
}

public enum EventType { Repaint }

public class Event {
	public static Event current = new Event();
	public EventType type = EventType.Repaint;
}

public static class GUI {
	public static int depth;
	private static List<Rect> myGroups = new List<Rect>();

	public static void DrawTexture(Rect position, Texture image) { record("texture", image ? image.name : "(none)", position, null); }
	/// <summary>
	/// texCoords is ignored and the whole texture is recorded; Unity draws only the given part.
	/// </summary>
	public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }
	public static void Label(Rect position, string text, GUIStyle style) { record("label", style != null ? style.name : "(none)", position, text); }

	public static bool Button(Rect position, string text, GUIStyle style) {
		Rect r = record("button", style != null ? style.name : "(none)", position, text);
		if (!Host.myMouseUp || Host.myClickUsed) {
			return false;
		}
		if (!r.Contains(Host.myPressPosition) || !r.Contains(Host.myMousePosition)) {
			return false;
		}
		Host.myClickUsed = true;
		return true;
	}

	public static void BeginGroup(Rect position) { myGroups.Add(offset(position)); }
	public static void EndGroup() { myGroups.RemoveAt(myGroups.Count - 1); }

	internal static void reset() { myGroups.Clear(); }

	private static Rect offset(Rect r) {
		if (myGroups.Count > 0) {
			Rect g = myGroups[myGroups.Count - 1];
			r.x += g.x;
			r.y += g.y;
		}
		return r;
	}

	private static Rect record(string kind, string name, Rect position, string text) {
		Drawn d = new Drawn();
		d.myKind = kind;
		d.myName = name;
		d.myRect = offset(position);
		d.myText = text;
		Host.myDrawing.Add(d);
		return d.myRect;
	}
}

}
