/*
 * Checks the UI effect scripts by reading positions, scales, rotations, alpha and text frame by
 * frame inside a fresh TestGame. The settings frame is tested in the launched scene, opened and
 * closed with menu clicks. Every other effect is added to a bare object inside EngineLoop.Build,
 * set up there, and driven by frames and wait commands. Sample collects sixty one-frame readings,
 * and Min and Max reduce them to the extremes that the range asserts check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// The UI effect scripts: the settings frame where the scene uses it, the others in a small scene
// built inside a TestGame.
public class UIEffectsTests {
	[Fact]
	public void SettingsFrameSlidesInAndOutAndFiresItsEvents () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30");
			UITweenPosition frame = TestGame.Find<SettingsScreen> ("SettingsScreen").frame;
			int finished = 0;
			// Counts onFinished calls to show the event fires once on opening and not again on
			// closing.
			frame.onFinished.AddListener (() => finished++);
			RectTransform rt = frame.GetComponent<RectTransform> ();
			game.Run ("click MenuScreenScript BtnSettingScreen", "frames 1");
			// One frame after the click the frame still sits at its start, 320 below.
			Assert.Equal (new Vector2 (0, -320), rt.anchoredPosition);
			game.Run ("frames 9");				// past the 0.1 s delay, part way
			// A value strictly between the ends shows a tween in progress, not a jump.
			Assert.InRange (rt.anchoredPosition.y, -319f, -1f);
			Assert.Equal (0, finished);
			game.Run ("wait 0.5");
			Assert.Equal (new Vector2 (0, 0), rt.anchoredPosition);
			Assert.Equal (1, finished);
			// Closing plays the slide backwards from 0 toward -320.
			game.Run ("click SettingsScreen BtnDisableSettingsScreen", "frames 5");
			Assert.InRange (rt.anchoredPosition.y, -319f, -1f);
			game.Run ("wait 0.5");
			Assert.Equal (new Vector2 (0, -320), rt.anchoredPosition);
			Assert.Equal (1, finished);
			// onReverseFinish: the settings close and the menu is back.
			Assert.False (TestGame.Active ("SettingsScreen"));
			Assert.True (TestGame.Active ("MenuScreenScript"));
		}
	}

	[Fact]
	public void TweenScaleGrowsToItsScaleAndShrinksBackOnReverse () {
		using (TestGame game = new TestGame ()) {
			UITweenScale tween = null;
			int finished = 0, reversed = 0;
			EngineLoop.Build (() => {
				tween = new GameObject ("Pop", typeof (RectTransform)).AddComponent<UITweenScale> ();
				tween.toScale = Vector3.one;
				tween.duration = 0.5f;
				// A linear curve makes scale follow elapsed time directly.
				tween.curve = AnimationCurve.Linear (0, 0, 1, 1);
				tween.onFinished = new UnityEvent ();
				tween.onFinished.AddListener (() => finished++);
				tween.onReverseFinish = new UnityEvent ();
				tween.onReverseFinish.AddListener (() => reversed++);
			});
			// The scale starts at zero before any frame has run.
			Assert.Equal (Vector3.zero, tween.transform.localScale);
			game.Run ("frames 6");
			// At 30 frames a second, six frames are 0.2 s of a 0.5 s tween, a scale near 0.4.
			Assert.InRange (tween.transform.localScale.x, 0.1f, 0.9f);
			game.Run ("wait 0.5");
			Assert.Equal (Vector3.one, tween.transform.localScale);
			Assert.Equal (1, finished);
			// PlayReverse is sent as a message; it must reach zero within 0.6 s and fire
			// onReverseFinish once without firing onFinished again.
			tween.SendMessage ("PlayReverse");
			game.Run ("wait 0.6");
			Assert.Equal (Vector3.zero, tween.transform.localScale);
			Assert.Equal (1, reversed);
			Assert.Equal (1, finished);
		}
	}

	[Fact]
	public void FaderFadesItsGroupAfterTheDelayAndTurnsItselfOff () {
		using (TestGame game = new TestGame ()) {
			UIFaderScript fader = null;
			EngineLoop.Build (() => {
				GameObject go = new GameObject ("Fader", typeof (RectTransform));
				go.AddComponent<CanvasGroup> ();
				fader = go.AddComponent<UIFaderScript> ();
			});
			Assert.False (fader.gameObject.activeSelf);		// off until shown
			CanvasGroup cg = fader.GetComponent<CanvasGroup> ();
			fader.gameObject.SetActive (true);
			fader.StartFading ();
			game.Run ("wait 0.9");
			// Alpha stays at 1 through the first 0.9 s of delay.
			Assert.Equal (1f, cg.alpha);
			game.Run ("wait 0.5");
			Assert.True (fader.gameObject.activeSelf);
			// Half a second later the group is partly faded and the object is still on.
			Assert.InRange (cg.alpha, 0.1f, 0.99f);
			game.Run ("wait 4");
			Assert.False (fader.gameObject.activeSelf);
			Assert.Equal (1f, cg.alpha);			// ready to show again
		}
	}

	[Fact]
	public void TypewriterWritesItsSentenceOneCharacterAtATime () {
		using (TestGame game = new TestGame ()) {
			Text text = null;
			EngineLoop.Build (() => {
				text = new GameObject ("Typed").AddComponent<Text> ();
				text.gameObject.AddComponent<UITypewriterEffect> ();
			});
			List<string> seen = new List<string> ();
			for (int i = 0; i < 120; i++) {
				game.Run ("frames 1");
				seen.Add (text.text);
			}
			// The last reading is taken as the full sentence.
			string sentence = seen [seen.Count - 1];
			Assert.StartsWith ("Please use this code", sentence);
			for (int i = 1; i < seen.Count; i++) {
				Assert.StartsWith (seen [i], sentence);
				// Each frame adds at most one character and never removes any, and every reading
				// is a prefix of the sentence.
				Assert.InRange (seen [i].Length - seen [i - 1].Length, 0, 1);
			}
		}
	}

	[Fact]
	public void ScaleEffectPulsesBetweenMinAndMax () {
		using (TestGame game = new TestGame ()) {
			UIScaleEffect effect = null;
			EngineLoop.Build (() => effect = new GameObject ("Pulse").AddComponent<UIScaleEffect> ());
			List<float> seen = Sample (game, () => effect.transform.localScale.x);
			// The pulse must bottom out near 0.9 and peak near 1.2 within two seconds.
			Assert.InRange (Min (seen), 0.9f, 0.92f);
			Assert.InRange (Max (seen), 1.18f, 1.2f);
		}
	}

	[Fact]
	public void PingPongEffectSwingsBetweenMinAndMaxFromItsPlace () {
		using (TestGame game = new TestGame ()) {
			UIPingPongEffect effect = null;
			EngineLoop.Build (() => {
				effect = new GameObject ("Swing").AddComponent<UIPingPongEffect> ();
				effect.transform.localPosition = new Vector3 (10, 1, 0);
				effect.speed = 6;		// one swing a second
			});
			// The starting x of 10 is subtracted, so the swing is read relative to its place.
			List<float> seen = Sample (game, () => effect.transform.localPosition.x - 10);
			Assert.InRange (Min (seen), 2f, 2.3f);
			Assert.InRange (Max (seen), 4.7f, 5f);
			// Only x swings; y keeps its starting value of 1.
			Assert.Equal (1f, effect.transform.localPosition.y);
		}
	}

	[Fact]
	public void TweenRotationSwingsBetweenMinAndMaxAngle () {
		using (TestGame game = new TestGame ()) {
			UITweenRotation effect = null;
			EngineLoop.Build (() => {
				effect = new GameObject ("Wobble").AddComponent<UITweenRotation> ();
				effect.speed = 8;		// there and back in two seconds
			});
			// DeltaAngle turns readings such as 356 into -4, so swings below zero show as
			// negative.
			List<float> seen = Sample (game, () => Mathf.DeltaAngle (0, effect.transform.localEulerAngles.y));
			Assert.InRange (Min (seen), -4f, -3.7f);
			Assert.InRange (Max (seen), 3.7f, 4f);
		}
	}

	// Two seconds of frames, one value a frame.
	static List<float> Sample (TestGame game, System.Func<float> value) {
		List<float> seen = new List<float> ();
		for (int i = 0; i < 60; i++) {
			game.Run ("frames 1");
			seen.Add (value ());
		}
		return seen;
	}

	static float Min (List<float> values) {
		// Starts at float.MaxValue so the first reading replaces it; an empty list returns it
		// unchanged.
		float m = float.MaxValue;
		foreach (float v in values)
			m = Mathf.Min (m, v);
		return m;
	}

	static float Max (List<float> values) {
		// Starts at float.MinValue so the first reading replaces it; an empty list returns it
		// unchanged.
		float m = float.MinValue;
		foreach (float v in values)
			m = Mathf.Max (m, v);
		return m;
	}
}
