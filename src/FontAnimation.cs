using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FontAnimation : MonoBehaviour {
	public TextAsset openingLines;

	public float fontDisplaySpeed;
	public float timeBeforeNextLine;
	public string sceneToLoad;

	bool skipAnimation;

	Text textObject;
	string[] dialogueLines;
	
	int lineIndex;

	string currentLine;
	string printLetter = string.Empty;

	void Start () {
		textObject = GetComponent<Text> ();
		// Lines are split on '\n' only. A '\r' left over from CRLF files remains in each line and
		// is typed out as a character.
		dialogueLines = openingLines.text.Split ('\n');

		StartCoroutine (DisplayChar ());
	}

    // function to handle skipping of the animation
    void Update () {
		// GetButtonDown is true only on the frame Submit goes down, so a held button acts once.
		if (Input.GetButtonDown ("Submit")) {
			if(!skipAnimation) {
				textObject.text = currentLine;
				// Making printLetter the full line ends the typing loop, which then waits
				// timeBeforeNextLine.
				printLetter = textObject.text;

				skipAnimation = true;
			} else {
				// The wait for the next line is cut short: typing starts again on the next line.
				StopAllCoroutines ();
				textObject.text = string.Empty;
				printLetter = string.Empty;
				lineIndex++;
				skipAnimation = false;
				StartCoroutine (DisplayChar ());
			}
		}
	}

    // function to cycle through the textasset and display the text one by one
    IEnumerator DisplayChar ()
	{
		while(lineIndex < dialogueLines.Length)
		{
			currentLine = dialogueLines[lineIndex];

			int letterCount = 0;
			
			// The loop stops once the printed text is as long as the line. letterCount indexes the
			// next character from 0.
			while(printLetter.Length < currentLine.Length) {
				printLetter += currentLine[letterCount];
				textObject.text = printLetter;
				letterCount++;

				yield return new WaitForSeconds(fontDisplaySpeed);
			}

			yield return new WaitForSeconds(timeBeforeNextLine);
			

			textObject.text = string.Empty;
			printLetter = string.Empty;
			
			lineIndex++;
			skipAnimation = false;
		}

		// The next scene loads only after the last line has been shown.
		SceneManager.LoadScene (sceneToLoad);
	}
}
