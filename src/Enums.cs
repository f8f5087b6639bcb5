/*
 * Declares serializable enums for probability levels, pickup kinds and event kinds; Probability
 * and Prb list the same six levels in order.
 */
using UnityEngine;

using System;

[Serializable]
public enum Probability{
	HardlyEver,
	Rare,
	SomeTimes,
	Often,
	Usually,
	Always
}

[Serializable]
public enum Prb{
	HardlyEver,
	Rare,
	SomeTimes,
	Often,
	Usually,
	Always
}

[Serializable]
public enum Pickups{
	AMP,
	Magnet,
	BigEU,
	Spin,
	Nuke,
	BigNuke,
	Shield
}

[Serializable]
public enum MyEvents{CHANGE_COLOR, JUMP, LENGTH};
