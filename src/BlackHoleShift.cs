/*
 * Serializable shift variant with an editor-labelled intake speed; the copy constructor and Clone
 * carry speed over after the base copy.
 */
using UnityEngine;
using System;
[Serializable]
[Name("黑洞",0)]
public sealed class BlackHoleShift : BaseShift {
	[Name("吸入速度",1)]
	public float speed = 1;
	public BlackHoleShift(){}
	public BlackHoleShift(BlackHoleShift source):base(source)
	{ 
		speed = source.speed;
	}
	public override BaseShift Clone()
	{
		return new BlackHoleShift(this);
	}
}
