/*
 * Shared color palette; most entries alias Unity's built-in colors, while purple and pink are
 * built with PUtil.MakeColor from three integer channels.
 */
using UnityEngine;

public class ConstColor {

	public static Color white = Color.white;
	public static Color gray = Color.gray;
	public static Color yellow = Color.yellow;

	public static Color purple = PUtil.MakeColor (255, 6, 250);
	public static Color pink = PUtil.MakeColor (255, 100, 254);
	public static Color blue = Color.blue;
	public static Color green = Color.green;
}
