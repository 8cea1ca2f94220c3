/*
 * Slides screenTransform along its local x axis at accelFactor units per second. Init with
 * START_FADE_IN puts it at 1 + xPos and Update moves it left to 0, while Init with START_FADE_OUT
 * moves it from 0 right to 1.1. A finished fade-in disables the component; a finished fade-out
 * stays enabled in DONE, where Update does nothing, until Clear is called.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenTransition : MonoBehaviour
{
	public Transform screenTransform;

	private Transform camTransform;

	[HideInInspector]
	public int state;

	private float startXPos;

	private float acceleration;

	private float accelFactor;

	[NonSerialized]
	public static int START_FADE_IN;

	[NonSerialized]
	public static int NONE = -1;

	[NonSerialized]
	public static int COMPLETE_FADE_IN = 1;

	[NonSerialized]
	public static int START_FADE_OUT = 2;

	[NonSerialized]
	public static int COMPLETE_FADE_OUT = 3;

	[NonSerialized]
	public static int DONE = 4;

	public ScreenTransition()
	{
		state = NONE;
	}

	public virtual void Awake()
	{
		camTransform = Camera.main.transform;
	}

	public virtual void SetStartPos(float xPos)
	{
		startXPos = xPos;
		Vector3 localPosition = screenTransform.localPosition;
		// Vector3.right.x is 1, so the panel sits one unit plus xPos to the right of its resting x
		// of 0.
		localPosition.x = Vector3.right.x + startXPos;
		screenTransform.localPosition = localPosition;
	}

	public virtual void Init(int fadeState, float accFact, float xPos)
	{
		enabled = true;
		state = fadeState;
		if (state == START_FADE_IN)
		{
			startXPos = xPos;
			Vector3 localPosition = screenTransform.localPosition;
			localPosition.x = Vector3.right.x + startXPos;
			screenTransform.localPosition = localPosition;
			// acceleration holds the current x rather than a rate, and it changes linearly by
			// accelFactor per second.
			acceleration = Vector3.right.x + startXPos;
		}
		else
		{
			// A fade-out always starts from x 0, whatever the panel's current position.
			acceleration = 0;
		}
		accelFactor = accFact;
	}

	public virtual void Update()
	{
		float frameDelta = Time.deltaTime;
		if (!(frameDelta <= 0.0625f))
		{
			frameDelta = 0.0625f;
		}
		if (state == START_FADE_IN)
		{
			// With xPos 0 and accFact 4, for example, the panel goes from x 1 to 0 in 0.25 s and
			// is then snapped to exactly 0.
			acceleration -= frameDelta * accelFactor;
			Vector3 localPosition = screenTransform.localPosition;
			localPosition.x = acceleration;
			screenTransform.localPosition = localPosition;
			if (!(screenTransform.localPosition.x > 0))
			{
				state = COMPLETE_FADE_IN;
				Vector3 endPosition = screenTransform.localPosition;
				endPosition.x = 0;
				screenTransform.localPosition = endPosition;
				acceleration = 0;
			}
		}
		else if (state == START_FADE_OUT)
		{
			acceleration += frameDelta * accelFactor;
			Vector3 localPosition = screenTransform.localPosition;
			localPosition.x = acceleration;
			screenTransform.localPosition = localPosition;
			// The fade-out finishes at x 1.1; at accFact 4 the trip from 0 takes 0.275 s.
			if (!(screenTransform.localPosition.x < Vector3.right.x + 0.1f))
			{
				state = COMPLETE_FADE_OUT;
				Vector3 endPosition = screenTransform.localPosition;
				endPosition.x = Vector3.right.x + 0.1f;
				screenTransform.localPosition = endPosition;
			}
		}
		else if (state == COMPLETE_FADE_IN || state == COMPLETE_FADE_OUT)
		{
			// Each completion state lasts one frame: a fade-in resets to NONE, while a fade-out
			// becomes DONE and stays there for a caller to read.
			if (state == COMPLETE_FADE_IN)
			{
				Clear();
			}
			else
			{
				state = DONE;
			}
		}
	}

	public virtual void Clear()
	{
		enabled = false;
		state = NONE;
	}

	public virtual void OnDisable()
	{
		Clear();
	}
}
