using UnityEngine;

/* This is an example for how to use the ArabicFixer function on 3D TextMesh objects.

Simply add this script as a component to any game object that has a TextMesh.

*/

public class Fix3dTextCS : MonoBehaviour {
    /// <summary>
    /// Fixed once in Start; later changes to this field are not shown.
    /// </summary>
    public string text; // contains (Arabic) text that gets fixed using the function below
    public bool tashkeel = true;
    public bool hinduNumbers = true;

	void Start () {
        // Needs a TextMesh on the same object, otherwise GetComponent returns null and this line
        // throws.
        gameObject.GetComponent<TextMesh>().text = ArabicSupport.ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}

}
