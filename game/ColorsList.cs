/*
 * Each call returns a new array, so a caller may change its copy without affecting later calls;
 * presets index these arrays modulo their lengths.
 */
using UnityEngine;

// The paint palettes: A for the two base colours (slots 0 and 1), B for the markings.
public class ColorsList {
	
	public static Color[] GetListA(){
		// Eight colours: id 230 takes slot 0 from 230 % 8 = 6 and slot 1 from 233 % 8 = 1.
		return new Color[] {
			new Color(0.36f, 0.40f, 0.26f), new Color(0.55f, 0.60f, 0.62f),
			new Color(0.42f, 0.33f, 0.22f), new Color(0.72f, 0.75f, 0.78f),
			new Color(0.25f, 0.30f, 0.20f), new Color(0.78f, 0.68f, 0.48f),
			new Color(0.20f, 0.24f, 0.32f), new Color(0.30f, 0.30f, 0.30f)
		};
	}
	
	public static Color[] GetListB(){
		// Ten colours for slots 2 to 5: id 230 gives indices 6, 9, 2 and 5.
		return new Color[] {
			Color.white, new Color(0.1f, 0.1f, 0.1f),
			new Color(0.8f, 0.1f, 0.1f), new Color(0.95f, 0.8f, 0.1f),
			new Color(0.1f, 0.3f, 0.75f), new Color(0.15f, 0.55f, 0.2f),
			new Color(0.95f, 0.5f, 0.1f), new Color(0.5f, 0.75f, 0.95f),
			new Color(0.55f, 0.2f, 0.5f), new Color(0.6f, 0.6f, 0.6f)
		};
	}
}
