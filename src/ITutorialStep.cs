/*
 * Declares tutorial stages, letter-view callback signatures, and the step contract: a stage, a
 * start call, letter event handlers, and a completion event.
 */
using System;
using UnityEngine;

public enum TutorStages
{
	SampleWord,
	AddLetter,
	RemoveLetter,
	Errors,
	Final,
	Invalid	
};

public delegate void OnLetterTouchDelegate(LetterView cw);
public delegate void OnLetterCollideDelegate(LetterView cw);

public interface ITutorialStep
{
	TutorStages Stage { get; set; }
	void Start();
	void OnLetterEndAppearance(LetterView lv);
	void OnLetterEndMove(LetterView lv);
	void OnAddLetterToComplete();
	void OnCatchLetter(LetterView lv);
	void OnRemoveLetter();
	event Action OnComplete;
}
