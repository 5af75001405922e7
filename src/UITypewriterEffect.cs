/*
 * Reveals a UI Text one character at a time. Start launches a coroutine that clears the text,
 * waits startDelay, then appends each character of sentence in turn. StopTypeWriter cuts this
 * short by showing the whole sentence at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;

public class UITypewriterEffect : MonoBehaviour
{
	public	float	startDelay;
	public float typeDelay			= 0.5F;
	private	bool	startTyping		= false;

	private Text 	mText;

	internal string sentence		= "Please use this code to reset the password for the Microsoft account...";

	void Awake()
	{
		mText						= GetComponent<Text>();
		mText.horizontalOverflow	= HorizontalWrapMode.Wrap;
		mText.verticalOverflow		= VerticalWrapMode.Overflow;
	}
	
	void Start ()
	{
		StartTypeWriter();
	}
	
	IEnumerator SimulateEffect()
	{
		var sb = new StringBuilder();
		mText.text = sb.ToString();
		// Set before the delay, so stopping during the initial wait also shows the complete
		// sentence.
		startTyping	= true;

		yield return new WaitForSeconds(startDelay);

		// The per-character wait is 1/length, so the whole sentence takes about one second
		// regardless of its length; for example, 50 characters wait 0.02 s each. An empty sentence
		// gives infinity here, but the loop then never runs.
		var mDelay = 1f / sentence.Length;

		for (var i = 0; i < sentence.Length; i++) {
			sb.Append(sentence[i]);

			mText.text = sb.ToString();
		
			yield return new WaitForSeconds(mDelay);
		}

		startTyping		= false;
	}
	
	internal void StopTypeWriter()
	{
		if (startTyping) {
			// This stops every coroutine on this behaviour, not only the typing one.
			StopAllCoroutines();
			mText.text	= sentence;
			startTyping = false;
		}
	}
	
	internal void StartTypeWriter()
	{
		StartCoroutine(SimulateEffect());
	}

	internal void DisplayText(string mMessage)
	{
		// A running typing coroutine is not stopped, so its next character overwrites this
		// message.
		mText.text = mMessage;
	}
}
