using UnityEngine;

/* This is an example for how to use the ArabicFixer function on GUIText objects.

Simply add this script as a component to any game object that has a GUIText.

*/

public class FixGUITextCS : MonoBehaviour {
    public string text; // contains (Arabic) text that gets fixed using the function below
    public bool tashkeel = true;
    public bool hinduNumbers = true;

	void Start () {
        // Needs a GUIText on the same object; the fixed string replaces whatever text it held
        // before.
        gameObject.GetComponent<GUIText>().text = ArabicSupport.ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}

}
