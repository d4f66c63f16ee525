using UnityEngine;

/* This is an example for how to use the ArabicFixer function in general.

Simply add this script as a component to any game object that has a GUIText.
In case of the GUI Text, the first sentence will appear wrong since it has not been
fixed wiht our script but just set, while the second sentence looks correct since it
uses our function "ArabicFixer.Fix" inside of the script.

*/

public class SetArabicTextExample : MonoBehaviour {
    // specify your ARABIC text to show up here:
    public string text;

	// Use this for initialization
	void Start () {
        // fix and set the text with following function:
        // (first parameter=text to set) (second parameter=TASHKEEL) (third parameter=HINDU NUMBERS)
        gameObject.GetComponent<GUIText>().text = "This sentence (wrong display):\n" + text+ "\n\nWill appear correctly as:\n" + ArabicSupport.ArabicFixer.Fix(text, false, false);
	}
}
