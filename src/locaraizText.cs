/*
 * Outside a Japanese system language, replaces this object's UILabel text with enText at start.
 */
using UnityEngine;

public class locaraizText : MonoBehaviour {

		public string enText;
	
        // Use this for initialization
        void Start()
        {
        if(Application.systemLanguage.ToString() != "Japanese")
        {
                    GetComponent<UILabel>().text = enText;
        }
    }
}
