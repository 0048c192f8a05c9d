using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a label; element is the label's index into Main's localiz table.
/// </summary>
public class Localization : MonoBehaviour {
    public int element;

    public void changeText(string text) {
        GetComponent<Text>().text = text;
    }
}
