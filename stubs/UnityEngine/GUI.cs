// Stand-in for the Unity engine, not Unity itself: immediate-mode GUI without drawing. Each label
// and button of a pass becomes a line, written out when a frame draws other lines than the one before.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum FontStyle { Normal, Bold }

public class GUIStyle {
	public int fontSize;
	public FontStyle fontStyle;
	public GUIStyleState normal = new GUIStyleState();
	public Font font;
}

public class GUIStyleState {
	public Color textColor;
}

public class GUILayoutOption {
}

public static class GUI {
	static List<string> drawn = new List<string>();
	static List<string> drawnBefore = new List<string>();
	
	public static void Label(Rect position, string text, GUIStyle style) {
		Draw("label " + text);
	}
	
	internal static void Draw(string line) {
		drawn.Add(line.Replace('\n', ' '));
	}
	
	internal static void EndPass() {
		if(!drawn.SequenceEqual(drawnBefore)) drawn.ForEach(Console.WriteLine);
		drawnBefore = drawn;
		drawn = new List<string>();
		Engine.click = null;
	}
}

public static class GUILayout {
	public static void BeginArea(Rect screenRect) {
	}
	
	public static void EndArea() {
	}
	
	public static void Label(Texture image) {
		GUI.Draw("label " + image.name);
	}
	
	public static void Label(string text, GUIStyle style) {
		GUI.Draw("label " + text);
	}
	
	/// <summary>True once, for the click that the host queued on this texture's name.</summary>
	public static bool Button(Texture image) {
		GUI.Draw("button " + image.name);
		if(image.name != Engine.click) return false;
		Engine.click = null;
		return true;
	}
	
	public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) {
		return scrollPosition;
	}
	
	public static void EndScrollView() {
	}
	
	public static GUILayoutOption Width(float width) {
		return new GUILayoutOption();
	}
	
	public static GUILayoutOption Height(float height) {
		return new GUILayoutOption();
	}
}
